/*
 * Lists every wing appearance from WingMode.WingChangeIdList in a scrolling grid, reusing existing
 * grid rows by index and cloning the row named 0 for any extra. Each row shows the wing item, its
 * name and an attribute from the change table. Wings not in the player's unlocked change list are
 * shown in grey. A locked wing with a guide target gets a button that opens that guide and closes
 * the role view. Selecting a row stores its id in curSeclectGoodsId and asks WingView to show that
 * wing at its real star. Each row object is renamed to its wing id, and both handlers parse that
 * name back to find the wing.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    using System;
    using System.Collections.Generic;
    using global::com.game;
    using global::com.game.module.test;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.utils;
    using global::com.game.manager;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using UnityEngine;
    using XLua;


    [Hotfix]
    internal class WingChangeView : BaseView<WingChangeView>
    {
        #region field
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemBase;

        /// <summary>
        /// Set when a row is selected and read when the view opens to redraw the preview.
        /// </summary>
        public uint curSeclectGoodsId;
        #endregion

        #region overridefunction
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }


        protected override void Init()
        {
            scrollView = this.FindInChild<UIScrollView>("scrollView");
            grid = this.FindInChild<UIGrid>("scrollView/Grid");
            // The template row, which is also the first grid child and so is reused as row 0.
            gridItemBase = FindChild("scrollView/Grid/0");
        }

        protected override void HandleAfterOpenView()
        {
            initWingGrid();
            // Shows the stored wing at the star WingMode reports for it.
            Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId, Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));
        }
        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {

                }
            }
        }
        #endregion

        private void initWingGrid()
        {
            List<uint> wings = Singleton<WingMode>.Instance.WingChangeIdList;
            SysEquipVo temp;
            SysWingChangeVo temp2;
            GameObject item;
            GameObject itemCon;
            UILabel nameLabel;
            UILabel attrLabel;
            UILabel sourceLabel;
            Button changeButton;

            bool isunlock = false;

            // Existing grid children are reused by index, and new rows are cloned from the
            // template only past the current child count.
            for (int i = 0, len = wings.Count; i < len; i++)
            {
                if (i < grid.transform.childCount)
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, gridItemBase);
                }

                // The row name holds the wing id; both click handlers read it back with
                // uint.Parse, so it has to stay numeric.
                item.name = wings[i] + "";
                item.SetActive(true);

                temp = BaseDataMgr.instance.getEquipVo(wings[i]);
                temp2 = BaseDataMgr.instance.GetDataById<SysWingChangeVo>(wings[i]);

                itemCon = NGUITools.FindChild(item, "item");
                nameLabel = NGUITools.FindInChild<UILabel>(item, "name");
                attrLabel = NGUITools.FindInChild<UILabel>(item, "attr");
                sourceLabel = NGUITools.FindInChild<UILabel>(item, "source");
                changeButton = NGUITools.FindInChild<Button>(item, "btn_go");

                Singleton<ItemManager>.Instance.InitItem(itemCon, wings[i], ItemType.Equip, null, true);

                nameLabel.color = ColorConst.WHITE_COLOR;
                nameLabel.text = ColorUtils.GetEquipColor(temp.color, temp.name);


                UIToggle tg = itemCon.GetComponent<UIToggle>();
                tg.onStateChange = onGridItemSelectChange;

                //是否显示已经解锁了
                isunlock = Singleton<WingMode>.Instance.wingInfo.changeList.Contains(wings[i]);
                UISprite icon = NGUITools.FindInChild<UISprite>(itemCon, "icon");
                icon.IsGray = !isunlock;
                if (!isunlock)
                {
                    nameLabel.color = ColorConst.GRAY_COLOR;
                }

                // att is a text field converted to ints, with the attribute id first and its value
                // second.
                int[] attrArr = StringUtils.GetStringToInt(temp2.att);
                attrLabel.text = string.Format(LanguageManager.GetWord("WingChangeView_100"), VoUtils.GetRoleAttr(attrArr[0]), attrArr[1]);
                sourceLabel.text = string.Format("[0ea4cf]{0}[-]", temp2.desc);
                changeButton.onClick = onWingSourceClick;
                // The source button shows only for locked wings whose direction is above zero;
                // direction is the guide id that onWingSourceClick passes on.
                changeButton.SetActive(!isunlock && temp2.direction > 0);
                // The first row starts out selected.
                if (i == 0)
                {
                    tg.value = true;
                }
            }
            // Called after rows are added or enabled so the grid lays them out again.
            grid.Reposition();
        }

        private void onGridItemSelectChange(bool state)
        {
            if (state)
            {
                // The toggle sits on the item child, so its parent is the row whose name is the
                // wing id.
                curSeclectGoodsId = uint.Parse(UIToggle.current.transform.parent.name);
                Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId, Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));
            }
        }

        private void onWingSourceClick(GameObject go)
        {
            // The button sits directly under the row, so its parent's name is the wing id.
            uint wingId = uint.Parse(go.transform.parent.name);
            SysWingChangeVo cwvo = BaseDataMgr.instance.GetDataById<SysWingChangeVo>(wingId);
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(cwvo.direction, null);
            // After the guide is started, the role view is closed.
            Singleton<RoleView>.Instance.CloseView();

        }
    }
}
