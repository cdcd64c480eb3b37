/*
 * Lists wardrobe suits in a scrolling grid, with the suits returned by ClosetMode.GetActiveSuit
 * first and then the other configured suits for the player's job. ShowGrid hides every existing
 * row and then fills rows by index through setGridItem. setGridItem reuses a child at that index
 * or clones the template row, so the grid grows across opens but never loses rows. Each row shows
 * the suit name with its status, its effect text coloured by state, and its pieces. On inactive
 * suits, pieces the player lacks are greyed.
 */
namespace Com.Game.Module.Closet
{
    using Assets.Scripts.com.game.consts;
    using Com.Game.Module.Manager;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.UICommon;
    using com.game.vo;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class ClosetSuitView : BaseView<ClosetSuitView>
    {
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;

        protected override void Init()
        {
            base.FindInChild<Button>("window/btn_close").onClick = delegate (GameObject e) {
                this.CloseView();
            };
            this.scrollView = base.FindInChild<UIScrollView>("window/ScrollView");
            this.grid = base.FindInChild<UIGrid>("window/ScrollView/Grid");
            // The template is found once here by its name, because setGridItem later renames rows
            // to suit ids. It is also reused as row 0, so later clones copy whatever that row
            // currently shows.
            this.gridItemTemplate = this.grid.transform.Find("1").gameObject;
        }

        protected override void HandleAfterOpenView()
        {
            this.ShowGrid(true);
        }

        private void ShowGrid(bool resetScrollView = true)
        {
            List<SysWardrobeSuit> list = Singleton<ClosetMode>.Instance.GetActiveSuit();
            int rowIndex = 0;
            // Hiding every row first keeps leftover rows from an earlier open hidden when fewer
            // suits are listed now.
            for (rowIndex = 0; rowIndex < this.grid.transform.childCount; rowIndex++)
            {
                this.grid.transform.GetChild(rowIndex).gameObject.SetActive(false);
            }
            for (rowIndex = 0; rowIndex < list.Count; rowIndex++)
            {
                this.setGridItem(rowIndex, list[rowIndex], true);
            }
            // rowIndex continues from the last active row, so inactive sets follow after the active
            // ones.
            using (Dictionary<uint, object>.ValueCollection.Enumerator enumerator = BaseDataMgr.instance.GetDicByType<SysWardrobeSuit>().Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SysWardrobeSuit sysSuit = (SysWardrobeSuit) enumerator.Current;
                    // Skips suits for other jobs and suits already listed as active, matched by
                    // id.
                    if ((sysSuit.job != MeVo.instance.job) || (list.Find(y => y.id == sysSuit.id) != null))
                    {
                        continue;
                    }
                    this.setGridItem(rowIndex++, sysSuit, false);
                }
            }
            // Reposition runs after rows are toggled. The resetScrollView argument, true from
            // HandleAfterOpenView, scrolls the list back to its start.
            this.grid.Reposition();
            if (resetScrollView)
            {
                this.scrollView.ResetPosition();
            }
        }

        private void setGridItem(int index, SysWardrobeSuit sysSuit, bool active = false)
        {
            // An index inside the child count reuses that row. One past the end adds a clone of
            // the template.
            GameObject row = (index < this.grid.transform.childCount) ? this.grid.transform.GetChild(index).gameObject : NGUITools.AddChild(this.grid.gameObject, this.gridItemTemplate);
            row.SetActive(true);
            row.name = sysSuit.id.ToString();
            NGUITools.FindInChild<UILabel>(row, "name").text = Singleton<ClosetMode>.Instance.GetClosetName(sysSuit.name) + (active ? string.Format("[1aba00]{0}[-]", LanguageManager.GetWord("ClosetSuitView_100")) : string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("ClosetSuitView_200")));
            NGUITools.FindInChild<UILabel>(row, "effect").text = string.Format(active ? "[f96900]{0}[-]" : "[7c7c7c]{0}[-]", Singleton<ClosetMode>.Instance.GetSuitEffectDesc(sysSuit));
            // Piece slots are looked up as items/1, items/2 and so on, one per entry in form.
            for (var i = 0; i < sysSuit.form.Length; i++)
            {
                GameObject goForm = NGUITools.FindChild(row, "items/" + (i + 1));
                Singleton<ItemManager>.Instance.InitItem(goForm, sysSuit.form[i], ItemType.Wardrobe, null, true);
                var sprite = NGUITools.FindInChild<UISprite>(goForm, "icon");
                // Active suits show every piece in colour. Inactive suits grey only the pieces for
                // which getMyWardrobe finds no record.
                if (!active && (Singleton<ClosetMode>.Instance.getMyWardrobe(sysSuit.form[i]) == null))
                {
                    sprite.IsGray = true;
                }
                else
                {
                    sprite.IsGray = false;
                }
            }
            // The bg2 highlight shows only on active rows.
            NGUITools.FindChild(row, "bg2").SetActive(active);
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
    }
}
