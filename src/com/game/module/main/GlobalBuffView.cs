/*
 * Shows the player's global buffs as a row of up to eight icons and, on click, as a pooled detail
 * list. UpdateBuffList rebuilds buffVOList from MeVo's buffs filtered by VoUtils.IsGlobalBuff,
 * appends extra entries gated by function and level checks, sorts it, and reuses grid children as
 * icon slots. OpenBuff refreshes the same list, fills the detail panel from it and sizes its
 * background. Refreshes run when the view opens, when BuffMode raises one of two update codes, and
 * each time the detail list is opened.
 */
namespace com.game.module.main
{
    using Assets.Scripts.com.game.module;
    using Com.Game.Module.BloodMoon;
    using Com.Game.Module.Buff;
    using Com.Game.Module.Manager;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GlobalBuffView : BaseView<GlobalBuffView>
    {
        /// <summary>
        /// Detail panel; hidden in Init and shown only by OpenBuff.
        /// </summary>
        private GameObject buffListView;
        private UISprite listBG;
        private Button btn_close;
        /// <summary>
        /// Pooled item creator on list/panel/grid, using that grid's child named item as its
        /// template.
        /// </summary>
        private ItemAsynCreater buffListCreater;
        private UIWidgetContainer sp_mask;
        /// <summary>
        /// Template found directly under grid, so it is itself one of grid's children and can be
        /// reused as an icon slot by UpdateBuffList.
        /// </summary>
        public GameObject buffIcon;
        private Transform grid;
        /// <summary>
        /// Rebuilt on every UpdateBuffList call and read by both the icon row and the detail list.
        /// </summary>
        private List<BuffData> buffVOList;

        protected override void Init()
        {
            this.grid = base.FindChild("grid").transform;
            this.buffIcon = base.FindChild("grid/buffIcon");
            this.buffIcon.SetActive(false);
            this.buffListView = base.FindChild("list");
            this.buffListView.SetActive(false);
            this.listBG = this.buffListView.GetComponent<UISprite>();
            // The mask and the close button share one hide handler.
            this.sp_mask = base.FindInChild<UIWidgetContainer>("list/mask");
            this.sp_mask.onClick = new UIWidgetContainer.VoidDelegate(this.OnHideBuffList);
            this.btn_close = NGUITools.FindInChild<Button>(this.buffListView, "btn_close");
            this.btn_close.onClick = new UIWidgetContainer.VoidDelegate(this.OnHideBuffList);
            this.buffListCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(this.buffListView, "panel/grid"));
            this.buffListCreater.itemTemplete = NGUITools.FindChild(this.buffListCreater.gameObject, "item");
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateBuffList();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same handler so refreshes stop.
            Singleton<BuffMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BuffMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // UPDATE_ME_BUFF also forwards code 0x3e8 to GlobalBuffMode after the icons are
            // rebuilt; OPEN_XUEYUE_BUFF only rebuilds.
            if (code == Singleton<BuffMode>.Instance.UPDATE_ME_BUFF)
            {
                this.UpdateBuffList();
                Singleton<GlobalBuffMode>.Instance.DataUpdate(0x3e8);
            }
            if (code == Singleton<BuffMode>.Instance.OPEN_XUEYUE_BUFF)
            {
                this.UpdateBuffList();
            }
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        private void UpdateBuffList()
        {
            // Only global buffs come from the player; the entries added below carry no server data
            // and are built from an id, and for one of them a level, alone.
            this.buffVOList = MeVo.instance.FindtBuffAll(e => VoUtils.IsGlobalBuff(e.pBuff));
            // An entry with id 0xf423f is added when function 0x4e23 is open; GetBuffIcon gives it
            // a fixed sprite.
            if (GameConfig.isFuncOpen(0x4e23))
            {
                PBuff pBuff = new PBuff {
                    id = 0xf423f
                };
                this.buffVOList.Add(new BuffData(pBuff));
            }
            // The 0x18705 entry is added whenever CheckOpenState(0x130) passes, and otherwise only
            // while BloodMoonMode.isShowXueyue is set; both branches use level 1.
            if (!OpenLevelLimitManager.CheckOpenState(0x130, false))
            {
                if (Singleton<BloodMoonMode>.Instance.isShowXueyue)
                {
                    PBuff pBuff = new PBuff {
                        id = 0x18705,
                        lvl = 1
                    };
                    this.buffVOList.Add(new BuffData(pBuff));
                }
            }
            else
            {
                PBuff pBuff = new PBuff {
                    id = 0x18705,
                    lvl = 1
                };
                this.buffVOList.Add(new BuffData(pBuff));
            }
            // SortCompare moves the 0x18705 entry to the front.
            this.buffVOList.Sort(new Comparison<BuffData>(this.SortCompare));
            // At most eight icons; grid children are reused by index, and a new one is cloned from
            // buffIcon only when the grid has too few.
            for (int i = 0; i < Math.Min(this.buffVOList.Count, 8); i++)
            {
                BuffData data = this.buffVOList[i];
                GameObject gameObject = null;
                if (this.grid.childCount > i)
                {
                    gameObject = this.grid.GetChild(i).gameObject;
                }
                else
                {
                    gameObject = NGUITools.AddChild(this.grid.gameObject, this.buffIcon);
                }
                // Assigning onClick replaces any handler from an earlier refresh, and every icon
                // opens the same full list.
                NGUITools.FindInChild<UIWidgetContainer>(gameObject, null).onClick = new UIWidgetContainer.VoidDelegate(this.OnOpenBuffList);
                gameObject.SetActive(true);
                UISprite spr = NGUITools.FindInChild<UISprite>(gameObject, "background");
                spr.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                spr.spriteName = this.GetBuffIcon(data.id, data.pBuff.lvl);
            }
            // Hides children left over from an earlier, longer list.
            if (this.grid.childCount > this.buffVOList.Count)
            {
                for (int i = this.buffVOList.Count; i < this.grid.childCount; i++)
                {
                    this.grid.GetChild(i).gameObject.SetActive(false);
                }
            }
            // Re-lays out the row after slots were shown or hidden.
            this.grid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// The two equality results are compared with y first, so true sorts before false: x with
        /// id 0x18705 and y without gives false.CompareTo(true) = -1, putting x first. Pairs where
        /// neither or both match return 0.
        /// </summary>
        public int SortCompare(BuffData x, BuffData y)
        {
            int result = (y.pBuff.id == 0x18705).CompareTo(x.pBuff.id == 0x18705);
            return result;
        }

        private void OnOpenBuffList(GameObject go)
        {
            this.OpenBuff();
        }

        /// <summary>
        /// Refreshes first so the panel shows the same entries as the icon row. All pooled items
        /// are hidden, then one is fetched and filled per buff, with no eight-entry cap here.
        /// </summary>
        public void OpenBuff()
        {
            this.UpdateBuffList();
            this.buffListView.SetActive(true);
            this.buffListCreater.SetItemListActive(false);
            for (int i = 0; i < this.buffVOList.Count; i++)
            {
                GlobalBuffItem poolItem = this.buffListCreater.GetPoolItem<GlobalBuffItem>(i);
                poolItem.SetInfo(this.buffVOList[i]);
            }
            int shownCount = Mathf.Min(this.buffVOList.Count, 3);
            // The background grows by one cell per entry up to three, plus 40 once there are more
            // than three: five entries with a cellHeight of 60 give 0x88 + 2*60 + 40. An empty
            // list gives shownCount 0, so one cell is subtracted.
            this.listBG.height = 0x88 + ((shownCount - 1) * ((int) this.buffListCreater.grid.cellHeight)) + ((this.buffVOList.Count <= 3) ? 0 : 40);
            this.buffListCreater.Reposition();
        }

        /// <summary>
        /// The two extra ids map to fixed sprite names in the CommonIcon atlas; any other buff
        /// looks up its SysBuffVo by id and level and uses its res value as the sprite name.
        /// </summary>
        private string GetBuffIcon(uint buffId, uint buffLv)
        {
            if (buffId == 0xf423f)
            {
                return "900120";
            }
            if (buffId == 0x18705)
            {
                return "130014";
            }
            SysBuffVo sysBuffVo = BaseDataMgr.instance.GetSysBuffVo(buffId, buffLv);
            return sysBuffVo.res.ToString();
        }

        /// <summary>
        /// Only hides the panel; pooled items keep their last contents until OpenBuff fills them
        /// again.
        /// </summary>
        private void OnHideBuffList(GameObject go)
        {
            this.buffListView.SetActive(false);
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
