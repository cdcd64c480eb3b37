/*
 * Shows an obtain-source popup for a card or an item: icon, name and owned count on top, and up to
 * eleven source rows below. show(id) first resolves the id as a card and falls back to a goods
 * entry, records the item to show (a card's soul item) and opens the view. Init then finds the
 * widgets, wires the close controls and fills both sections from that state. Goods updates refill
 * the top section, and any copy update refills the rows. After opening, the panel is scaled to fit
 * the screen height.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Trump {
    class TrumpSourceView : BaseView<TrumpSourceView> {
        /// <summary>
        /// Card config when show was given a card id, otherwise null; SetFBInfo picks its lookup
        /// key from it.
        /// </summary>
        private SysTrumpVo SysTrump;
        ItemContainer ic;
        UILabel nameLabel;
        UILabel txtDesc;
        UILabel numLabel;
        UIScrollView scrollView;
        UIGrid grid;
        public TweenPlay play;
        /// <summary>
        /// Gates Close: only OnCloseClick sets it, while show and CloseView clear it, so a tween
        /// finish closes the popup only while the flag is set.
        /// </summary>
        bool close;
        Button btnclose;
        public SysItemVo currentItem;
        SysTrumpVo currentTrump;
        /// <summary>
        /// Goods id displayed on top: the item's own id, or the card's soul_id.
        /// </summary>
        int itemId;
        List<TrumpSourceItem> itemList = new List<TrumpSourceItem>();
        /// <summary>
        /// Init adds it to the tween's finish list and then clears the field, so each assignment is
        /// used once.
        /// </summary>
        public EventDelegate.Callback AfterOpenViewGuideDelegate = null;

        public Button OkButton;


        public override string url {
            get {
                return "UI/Trump/TrumpSource.assetbundle";
            }
        }

        public override ViewLayer layerType {
            get {
                return ViewLayer.TopLayer;
            }
        }

        public override ViewType viewType {
            get {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy {
            get {
                return true;
            }
        }

        public override bool IsFullUI {
            get {
                return false;
            }
        }

        public override bool waiting {
            get {
                return true;
            }
        }

        protected override void Init() {
            ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/top/item")).initContainer();
            nameLabel = NGUITools.FindInChild<UILabel>(gameObject, "info/top/name");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "info/top/dsc");
            // The description label stays hidden although SetItemInfo still writes its text.
            NGUITools.SetActive(txtDesc, false);
            numLabel = NGUITools.FindInChild<UILabel>(gameObject, "info/fb/num");
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "info/fb/ScrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "info/fb/ScrollView/Grid");
            // The prefab is expected to hold exactly eleven rows named "0" to "10"; SetFBInfo
            // hides any row past the number of sources. A popup opened again is a new layout: the
            // rows of the one destroyed go.
            itemList.Clear();
            for (int i = 0; i < 11; i++) {
                TrumpSourceItem item = NGUITools.AddMissingComponent<TrumpSourceItem>(NGUITools.FindChild(grid.gameObject, i + ""));
                itemList.Add(item);
            }

            btnclose = (NGUITools.FindInChild<Button>(gameObject, "btn_close"));
            btnclose.onClick = OnCloseClick;
            play = NGUITools.FindInChild<TweenPlay>(gameObject, "info");
            // Close runs whenever the info tween finishes, but acts only when the close flag is
            // set.
            EventDelegate.Add(play.onFinished, Close);
            NGUITools.FindInChild<UIWidgetContainer>(gameObject, "mask").onClick = OnCloseClick;

            OkButton = NGUITools.FindInChild<Button>(gameObject, "info/button");
            OkButton.onClick = OnCloseClick;

            // Both fills read itemId, currentTrump, currentItem and SysTrump, which show sets
            // before opening.
            SetItemInfo();
            SetFBInfo();


            if (AfterOpenViewGuideDelegate != null) {
                EventDelegate.Add(play.onFinished, AfterOpenViewGuideDelegate);
                AfterOpenViewGuideDelegate = null;
            }
        }

        public void show(uint id) {
            close = false;
            //优先判断有没有卡牌
            SysTrumpVo vo = BaseDataMgr.instance.GetSysTrump(id);
            SysTrump = vo;
            if (vo == null) {
                SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(id);
                currentItem = itemvo;
                currentTrump = null;
                itemId = itemvo.id;
            } else {
                currentItem = null;
                currentTrump = vo;
                itemId = vo.soul_id;
            }
            OpenView();
        }
        void SetItemInfo() {
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemId);
            ic.setGoods((uint)itemId, 0, true);
            ic.updateGoodsSprite();
            //处理数字
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemId);
            if (currentTrump != null) {
                //卡碎片数量
                txtDesc.text = currentTrump.desc;
                // An owned card's need comes from its current evolution; an unowned one uses the
                // card config alone.
                TrumpVo trumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(currentTrump.id);
                int needCount = 0;
                if (trumpVo != null) {
                    nameLabel.text = trumpVo.Name;
                    needCount = TrumpLogic.GetNeedStone(trumpVo.trumpId, trumpVo.pTrump.evolution, true);
                } else {
                    nameLabel.text = currentTrump.name;
                    needCount = TrumpLogic.GetNeedStone(currentTrump);
                }

                NGUITools.SetActive(numLabel, false);
                // Example: 3 owned of 10 needed gives "(3/10)" in [ee0001], and 10 or more gives
                // it in [1aba00]; the label is hidden in both branches.
                numLabel.text = string.Format(count < needCount ? "[ee0001]{0}[-]" : "[1aba00]{0}[-]", "(" + count + "/" + needCount + ")");
            } else {
                // For a plain item, ItemManager sets up the top area, then the item's own name and
                // description are shown.
                Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(gameObject, "info/top"), (uint)itemId, ItemType.BaseGoods);
                nameLabel.text = currentItem.name;
                txtDesc.text = currentItem.desc;
                NGUITools.SetActive(numLabel, false);
            }



        }

        void SetFBInfo() {
            // The new object is always replaced by the lookup; a null result leaves every row as
            // it was and only repositions the grid.
            SysGuideProduct sysGuideProduct = new SysGuideProduct();
            if (SysTrump != null) {
                sysGuideProduct = BaseDataMgr.instance.GetDataById<SysGuideProduct>((uint)SysTrump.soul_id);
            } else {
                sysGuideProduct = BaseDataMgr.instance.GetDataById<SysGuideProduct>((uint)currentItem.id);
            }
            if (sysGuideProduct != null) {
                // guide_to is parsed into rows of numbers; only the first number of each row is
                // read, as a guide limit id or a raw id.
                int[][] itemMaps = StringUtils.GetArrayStringToInt2(sysGuideProduct.guide_to);
                for (int i = 0; i < itemList.Count; i++) {
                    TrumpSourceItem item = itemList[i];
                    // Rows past the parsed count are hidden; parsed entries past the eleventh have
                    // no row and are not shown.
                    if (i < itemMaps.Length) {
                        // Each shown row is reset with Init before SetInfo fills it.
                        item.Init();
                        int id = itemMaps[i][0];
                        SysGuideLimitVo guideVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);

                        if (guideVo != null) {
                            //不是道具副本的配置
                            item.SetInfo(guideVo, 0, null);
                        } else {
                            // An id with no guide limit entry is passed as a raw id along with the
                            // shown item: the item itself, or a card's soul item.
                            item.SetInfo(null, (uint)id, BaseDataMgr.instance.getGoodsVo((uint)itemId));
                        }
                        item.gameObject.SetActive(true);
                    } else {
                        item.gameObject.SetActive(false);
                    }
                }
            }
            grid.Reposition();
        }
        void OnCloseClick(GameObject obj) {
            // The flag must be set before Close, which checks it.
            close = true;
            Close();
        }

        private void Close() {
            if (close) {
                CloseView();
            }
        }

        protected override void HandleAfterOpenView() {
            // Screen.height and Screen.width are ints, so this is integer division: 1920x1080
            // gives 540, scale (540-35)/540 ≈ 0.935 and pos.y -17.5; 2048x1536 gives 720, so scale
            // caps at 1 and the position is unchanged.
            float heigh = 960 * Screen.height / Screen.width;
            float scale = (heigh - 35) / 540;

            scale = Mathf.Min(scale, 1);

            gameObject.transform.localScale = new Vector3(scale, scale, scale);

            Vector3 pos = gameObject.transform.localPosition;
            if (scale < 1) {
                pos.y = -(540 - heigh + 35) / 2;
            }
            gameObject.transform.localPosition = pos;
        }

        protected override void HandleBeforeCloseView() {
        }
        public override void RegisterUpdateHandler() {
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<CopyMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler() {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<CopyMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code) {
            // Only goods update code 1 refreshes the top; any copy update refreshes the rows,
            // whatever its code.
            if (sender == Singleton<GoodsMode>.Instance && code == 1) {
                SetItemInfo();
            } else if (sender == Singleton<CopyMode>.Instance) {
                SetFBInfo();
            }
        }


        public override void CloseView() {
            // Cleared so a later tween finish does not close the popup again.
            close = false;
            base.CloseView();
        }

        public override void Destroy() {
            base.Destroy();
        }
    }
}
