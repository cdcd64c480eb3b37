/*
 * Shows a paged, tab-filtered exchange where entries from the SysSoulExchange table are bought
 * with the player's soul chips. Init wires the close, page and tab buttons and loads the whole
 * table once. Selecting a tab filters that table by type into list and resets to page one.
 * updatePage then slices out up to six entries and fills the grid by reusing or cloning its first
 * cell. Each cell is renamed to its entry id, which the click handler parses back to look up the
 * cost and soul, confirm, and send the request. The chip count label refreshes on open and
 * whenever SoulMode raises UPDATE_9.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using PropertyConst = Assets.Scripts.com.game.consts.PropertyConst;

namespace Com.Game.Module.Soul
{
    public class SoulExchangeView : BaseView<SoulExchangeView>
    {
        private UIGrid grid;

        private UILabel txtCount;

        private UILabel txtPage;

        private Button btnPrevPage;

        private Button btnNextPage;

        private const int OnePageCount = 6;

        /// <summary>
        /// One-based; both the page label and the slice offset in updatePage rely on that.
        /// </summary>
        private int curPage = 1;

        /// <summary>
        /// For example, 13 entries give ceil(13 / 6) = 3 pages; an empty tab gives 0, so the label
        /// reads "1/0".
        /// </summary>
        private int totalPage = 1;

        private uint curType;

        private List<SysSoulExchange> listSource;

        /// <summary>
        /// Holds only the entries of the current tab type and stays null until a tab becomes
        /// active.
        /// </summary>
        private List<SysSoulExchange> list;

        public override string url => "UI/Soul/SoulExchangeView.assetbundle";

        public override ViewLayer layerType => ViewLayer.TopLayer;

        public override ViewType viewType => ViewType.CityView;

        public override bool IsShowMoney => true;

        public override bool isDestroy => true;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate
            {
                CloseView();
            };
            txtCount = FindInChild<UILabel>("count");
            txtPage = FindInChild<UILabel>("page/page");
            btnPrevPage = FindInChild<Button>("page/btnLeft");
            btnNextPage = FindInChild<Button>("page/btnRight");
            btnPrevPage.onClick = onPrevPageClick;
            btnNextPage.onClick = onNextPageClick;
            grid = FindInChild<UIGrid>("right/ScrollView/grid");
            GameObject tab = FindChild("tab/Grid");
            for (int i = 0; i < tab.transform.childCount; i++)
            {
                // Tabs are looked up by child names "1", "2" and so on, and onTogChange parses
                // that same name as the exchange type, so tab children must be named with
                // consecutive integers.
                UIToggle component = tab.transform.Find((i + 1).ToString()).GetComponent<UIToggle>();
                component.onStateChange = onTogChange;
                component.startsActive = (i == 0);
            }
            listSource = BaseDataMgr.instance.GetDataListByType<SysSoulExchange>();
        }

        protected override void HandleAfterOpenView()
        {
            updateBreakSoulCount();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SoulMode>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SoulMode>.Instance.dataUpdated -= ModeUpdate;
        }

        private void ModeUpdate(object sender, int code)
        {
            // Only SoulMode's UPDATE_9 notification refreshes the chip count; other codes and
            // senders are ignored.
            if (sender == Singleton<SoulMode>.Instance && code == Singleton<SoulMode>.Instance.UPDATE_9)
            {
                updateBreakSoulCount();
            }
        }

        private void updateBreakSoulCount()
        {
            txtCount.text = ColorUtils.SetTextColor(LanguageManager.GetWord("SoulExchangeView_100"), Singleton<SoulMode>.Instance.m_SoulChip.ToString(), string.Empty, string.Empty);
        }

        private void onTogChange(bool state)
        {
            // The callback also fires for the toggle being switched off, so only the newly active
            // one rebuilds the list; UIToggle.current is the toggle whose state changed.
            if (state)
            {
                curType = uint.Parse(UIToggle.current.gameObject.name);
                list = (from i in listSource
                        where i.type == curType
                        select i).ToList();
                curPage = 1;
                totalPage = Mathf.CeilToInt(list.Count * 1f / 6f);
                updatePage();
            }
        }

        private void updatePage()
        {
            txtPage.text = $"{curPage}/{totalPage}";
            // With 13 entries on page 3, start is 12 and 12 + 6 > 13, so count is 1 and
            // GetRange(12, 1) returns the last entry. An empty list gives start 0 and count 0,
            // which is an empty range.
            int start = (curPage - 1) * 6;
            int count = (start + 6 > list.Count) ? (list.Count - start) : 6;
            updateSoulList(grid.transform, list.GetRange(start, count));
        }

        private void updateSoulList(Transform parent, List<SysSoulExchange> data)
        {
            // Hiding every cell first keeps leftover cells from a longer page from staying
            // visible.
            for (int i = 0; i < parent.childCount; i++)
            {
                parent.GetChild(i).gameObject.SetActive(value: false);
            }
            Transform transform = null;
            // The first child serves as the template for clones, so the grid must hold at least
            // one cell.
            Transform child = parent.transform.GetChild(0);
            for (int j = 0; j < data.Count; j++)
            {
                if (j < parent.transform.childCount)
                {
                    transform = parent.transform.GetChild(j);
                }
                else
                {
                    // A clone is made only when the page has more entries than the grid has cells;
                    // it copies the template's scale.
                    transform = NGUITools.AddChild(parent.gameObject, child.gameObject).transform;
                    transform.localScale = child.localScale;
                }
                transform.gameObject.SetActive(value: true);
                transform.GetComponent<Button>().onClick = onGirdItemClick;
                setGridItemInfo(transform.gameObject, data[j]);
            }
            // Reposition lays out the cells again after their visibility changed.
            grid.Reposition();
        }

        private void setGridItemInfo(GameObject go, SysSoulExchange data)
        {
            // The entry id is stored in the cell name so onGirdItemClick can recover it; the
            // SysSoul record is fetched with the same id.
            go.name = data.id + string.Empty;
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel attrLabel = NGUITools.FindInChild<UILabel>(go, "attr");
            UILabel priceLabel = NGUITools.FindInChild<UILabel>(go, "price");
            SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(data.id);
            nameLabel.text = ColorUtils.GetEquipColor((int)dataById.color, dataById.name);
            // The price is shown in green when the current chips cover it and in red otherwise;
            // the colour is set only when the page is drawn, since ModeUpdate refreshes just the
            // count label.
            priceLabel.text = string.Format(ColorConst.Color4Text(LanguageManager.GetWord("SoulExchangeView_200")), (Singleton<SoulMode>.Instance.m_SoulChip >= data.material) ? ColorConst.GreenText(data.material + string.Empty) : ColorConst.RedText(data.material + string.Empty));
            // Souls of type 100 show their swallow experience instead of attribute lines.
            if (dataById.type == 100)
            {
                attrLabel.text = string.Format(ColorConst.Color4Text(LanguageManager.GetWord("SoulExpTipsView_100")), ColorConst.Color1Text(dataById.swallow_exp.ToString()));
            }
            else
            {
                Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
                Singleton<SoulMode>.Instance.GetSoulAttrDic(dataById, 1, ref dic);
                string attrText = string.Empty;
                using (Dictionary<PropertyConst, int>.Enumerator enumerator = dic.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<PropertyConst, int> attr = enumerator.Current;
                        // A newline is added only between entries, so the text has no trailing
                        // line break.
                        if (!string.IsNullOrEmpty(attrText))
                        {
                            attrText += "\n";
                        }
                        attrText += VoUtils.RoleAttrFormat(attr.Key, (uint)attr.Value, true, true, false, "：", string.Empty, string.Empty);
                    }
                }
                attrLabel.text = attrText;
            }
            GameObject gameObject = NGUITools.FindChild(go, "1");
            // AddMissingComponent reuses the component already on a recycled cell instead of
            // adding a second one.
            SoulItemBase soulItemBase = NGUITools.AddMissingComponent<SoulItemBase>(gameObject);
            soulItemBase.Init(gameObject, Singleton<SoulMode>.Instance.BuildPSoul(dataById));
        }

        private void onGirdItemClick(GameObject go)
        {
            uint id = uint.Parse(go.name);
            SysSoulExchange exchange = BaseDataMgr.instance.GetDataById<SysSoulExchange>(id);
            SysSoul soul = BaseDataMgr.instance.GetDataById<SysSoul>(id);
            // If the player has too few chips, a message is shown and no confirmation or request
            // follows.
            if (exchange.material > Singleton<SoulMode>.Instance.m_SoulChip)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulExchangeView_300"));
                return;
            }
            string msg = string.Format(LanguageManager.GetWord("SoulExchangeView_400"), exchange.material, ColorUtils.GetEquipColor((int)soul.color, soul.name));
            ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", delegate
            {
                // The exchange request is sent only when the player accepts the dialog.
                Singleton<SoulControl>.Instance.request7(id);
            });
        }

        private void onPrevPageClick(GameObject go)
        {
            // The page stays within 1..totalPage, so clicks at either end do nothing.
            if (curPage > 1)
            {
                curPage--;
                updatePage();
            }
        }

        private void onNextPageClick(GameObject go)
        {
            if (curPage < totalPage)
            {
                curPage++;
                updatePage();
            }
        }
    }
}
