/*
 * Shows the awakening panel for the wing currently selected in WingView: its star count, the
 * current and next bonus, the success chance, the full-awaken attribute, the item it costs with
 * the count in the bag, and a luck bar. Init binds the widgets once. showInfo rebuilds all text
 * from WingMode, GoodsMode and the awaken table, which is looked up by wing id and star. showInfo
 * runs after the view opens, on WingMode codes 6 and 2, on GoodsMode goods updates, and when the
 * selected wing changes. The awaken button checks the item cost first, then asks to confirm an
 * auto-buy, sends the player to the shop, or calls WingControl.request6 directly.
 */
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    using global::com.game;
    using global::com.game.data;
    using global::com.game.module.Mall;
    using Com.Game.Module.Role;
    using Com.Game.Module.Manager;
    using global::com.game.module.test;
    using global::com.game.consts;
    using Assets.Scripts.com.game.consts;
    using global::com.game.Public.Confirm;
    using global::com.game.utils;
    using global::com.game.manager;
    using UnityEngine;
    using XLua;

    [Hotfix]
    internal class WingAwakenView : BaseView<WingAwakenView>
    {
        #region UI
        private UILabel txtAtt;
        private UILabel txtFullAtt;
        private UILabel txtRatio;
        private UILabel txtRatioNext;
        private UILabel txtItem;
        private UILabel txtisfull;
        private Button btnAwaken;
        private static ClickCallback flw;
        private UIToggle ckbAutoBuyItem;

        private UISprite itemIcon;
        /// <summary>
        /// Holds ten star sprites found under stars/0 to stars/9; slot i uses the lit sprite when i
        /// is below the current star.
        /// </summary>
        private UISprite[] spStars;
        private GameObject consumeGo;
        private UISlider slLuck;

        

        #endregion


        #region overridefuntion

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
            //获取所有的UI
            consumeGo = FindChild("consume");
            txtAtt = FindInChild<UILabel>("txtAtt");
            txtFullAtt = FindInChild<UILabel>("txtFullAtt");
            txtRatio = FindInChild<UILabel>("txtRatio");
            txtRatioNext = FindInChild<UILabel>("txtRatioNext");
            txtisfull = FindInChild<UILabel>("txtisfull");
            txtItem = FindInChild<UILabel>("consume/txtItem");
            slLuck = this.FindInChild<UISlider>("luck");
            
            itemIcon = FindInChild<UISprite>("consume/itemIcon");
            // The array has ten slots, the same number passed as star 10 when showInfo reads the
            // full-awaken row.
            spStars = new UISprite[10];
            for (int i = 0; i < spStars.Length; i++)
            {
                spStars[i] = FindInChild<UISprite>("stars/" + i);
            }
            btnAwaken = FindInChild<Button>("btn_awaken");
            btnAwaken.onClick = this.OnAwakenClick;
            ckbAutoBuyItem = FindInChild<UIToggle>("ckb_danxuan_gou");
            // The checkbox starts from the choice stored on WingMode and writes every change back
            // there, so the choice outlasts this view and is also sent with each awaken request.
            ckbAutoBuyItem.value = Singleton<WingMode>.Instance.autoBuyItem_awaken;
            EventDelegate.Add(ckbAutoBuyItem.onChange, delegate
            {
                Singleton<WingMode>.Instance.autoBuyItem_awaken = ckbAutoBuyItem.value;
            });
        }
        public override void RegisterUpdateHandler()
        {
            // Both models report to the same DataUpdated, and CancelUpdateHandler removes these
            // same two handlers.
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
            if (sender == Singleton<WingMode>.Instance)
            {
                // Only codes 6 and 2 from WingMode refresh the panel and redraw the wing preview
                // at star 10; other WingMode codes are ignored.
                if (code == Singleton<WingMode>.Instance.UPDATE_CODE_6 || code == Singleton<WingMode>.Instance.UPDATE_CODE_2)
                {
                    showInfo();
                    Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId,10);
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // A bag change can alter the owned count of the cost item, so only the panel text
                // is rebuilt here and the preview is left alone.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    showInfo();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.showInfo();
            // The preview is always drawn at star 10 here, whatever star the wing has;
            // WingChangeView passes the real star instead.
            Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId, 10);
        }
        protected override void HandleBeforeCloseView()
        {
        }

        #endregion

        public void OnSelectWingIdChange()
        {
            // Returns early when the view was never built or is closed, because the widget fields
            // are only set in Init.
            if (gameObject == null||!IsOpened)
            {
                return;
            }
            showInfo();
        }

        /// <summary>
        /// 显示觉醒信息
        /// </summary>
        private void showInfo()
        {
            uint goodsId = Singleton<WingView>.Instance.curSeclectGoodsId;
            PCustomDataType.PKeyValue wing = Singleton<WingMode>.Instance.FindOwnWing(goodsId);
            // A wing the player doesn't own reads as star 0, so every lookup below uses the star-0
            // row.
            byte star = 0;
            if (wing != null)
            {
                star = (byte)(wing.val);
            }
            
            setStars(star);
            //幸运值
            float bless = Singleton<WingMode>.Instance.FindWingBless(goodsId);

            SysWingAwakeVo cwv = BaseDataMgr.instance.GetWingAwakenVo(goodsId, star);
            // add is stored in ten-thousandths: add 2500 becomes 0.25, which the P format prints
            // as a percentage of 25.
            txtAtt.text = LanguageManager.GetWord("WingAwakenView_100") + ( cwv.add / 10000d).ToString("P");

            SysWingAwakeVo item = BaseDataMgr.instance.GetWingAwakenVo(goodsId, 10);
            int[] att = item.att;
            // att holds an attribute id followed by its value, both taken from the star-10 row.
            txtFullAtt.text = string.Format(LanguageManager.GetWord("WingAwakenView_200"), VoUtils.RoleAttrFormat((PropertyConst)att[0], att[1], false, true));

            SysWingAwakeVo item2 = BaseDataMgr.instance.GetWingAwakenVo(goodsId, (byte)(star + 1));
            // When no row exists for star + 1, the wing counts as full; for example, if the table
            // stops at star 10, a star-10 wing finds no row 11.
            bool isFull = item2 == null;
            //判断升级还是满级了
            if (isFull)
            {
                NGUITools.SetActive(txtisfull, true);
                txtRatio.text = null;
                txtRatioNext.text = null;
            }
            else
            {
                NGUITools.SetActive(txtisfull, false);
                // The next-level gain is the difference between the two add values: 3000 - 2500 =
                // 500, which is shown as 5%.
                txtRatioNext.text = string.Format(LanguageManager.GetWord("WingAwakenView_1100"), ((item2.add - cwv.add) / 10000d).ToString("P"));
                // pro is divided by 100 before formatting, so a pro of 7500 passes 75 into the
                // text.
                txtRatio.text = string.Format(LanguageManager.GetWord("WingAwakenView_400"), cwv.pro / 100f);
                //根据当前升星显示消耗版
                int[] goods = cwv.goods;
                SysItemVo sivo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
                int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sivo.id, -1);
                // goods is laid out as item id then required count. The owned count shows green
                // when it covers the cost and red when it doesn't, followed by a slash and the
                // required count, for example 3/5 in red.
                txtItem.text = ColorUtils.GetEquipColor(sivo.color, sivo.name) + " " + (curCount >= goods[1] ? "[1aba00]" : "[ee0001]") + curCount + "[5e4641]/" + goods[1];
                itemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                itemIcon.spriteName = sivo.icon.ToString();
            }
            // When the wing is full, the cost block, the awaken button and the auto-buy box are
            // hidden together.
            consumeGo.SetActive(!isFull);
            btnAwaken.SetActive(!isFull);
            ckbAutoBuyItem.SetActive(!isFull);
            // length is the luck cap of the current row: a bless of 30 with a length of 120 sets
            // the slider to 0.25. A zero cap hides the bar and skips the division.
            if (cwv.length > 0)
            {
                this.slLuck.SetActive(true);
                this.slLuck.value = ((float)bless) / cwv.length;
            }
            else
            {
                this.slLuck.SetActive(false);
                this.slLuck.value = 0;
            }
        }

        /// <summary>
        /// 设置升星
        /// </summary>
        private void setStars(byte star)
        {
            for (int i = 0; i < spStars.Length; i++)
            {
                // Slots below the star count get star04 and the rest get star03; a star of 3 sets
                // indices 0 to 2 to star04.
                spStars[i].spriteName = i < star ? "star04" : "star03";
            }
        }

        /// <summary>
        /// 播放升级的动画
        /// </summary>
        public void playStarTween(uint wingId,byte star)
        {
            // Ignores the call when it is for a wing other than the one on screen.
            if (Singleton<WingView>.Instance.curSeclectGoodsId != wingId)
                return;

            // star is used directly as the index into spStars.
            GameObject star_go = spStars[star].gameObject;
            spStars[star].spriteName = "star04";
            TweenScale ts = star_go.GetComponent<TweenScale>();
            // The tween is added once per star sprite and reused afterwards; it scales the sprite
            // from 1.8 times down to normal size in 0.2 seconds.
            if (ts == null)
            {
                ts = star_go.AddComponent<TweenScale>();
                ts.style = UITweener.Style.Once;
                ts.method = (UITweener.Method)20;
                ts.duration = 0.2f;
                ts.to = Vector3.one;
                ts.from = Vector3.one*1.8f;
            }
            else
            {
                // Resetting lets a repeat call replay the scale-down from the start.
                ts.ResetToBeginning();
            }
            ts.PlayForward();
        }

        /// <summary>
        /// 点击了觉醒的按钮
        /// </summary>
        private void OnAwakenClick(GameObject go)
        {
            uint goodsId = Singleton<WingView>.Instance.curSeclectGoodsId;
            // A wing the player doesn't own can't be awakened, so the click does nothing.
            PCustomDataType.PKeyValue wing = Singleton<WingMode>.Instance.FindOwnWing(goodsId);
            byte star = 1;
            if (wing != null)
            {
                star = (byte)wing.val;
            }
            else
            {
                return;
            }
            SysWingAwakeVo cwv = BaseDataMgr.instance.GetWingAwakenVo(goodsId, star);
            int[] goods = cwv.goods;
            // An empty cost list skips the bag check and goes straight to the request.
            if (goods.Length > 0)
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
                int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)item.id, -1);
                if (curCount < goods[1])
                {
                    string msg = string.Empty;
                    // The limited-goods entry for this item with key 1 supplies the price shown in
                    // the auto-buy prompt.
                    PCustomDataType.PLimitGoods i = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)item.id);
                    // With auto-buy on, a confirm box shows the item name and price, and the
                    // request is sent only when the player confirms.
                    if (this.ckbAutoBuyItem.value)
                    {
                        msg = string.Format(LanguageManager.GetWord("WingAwakenView_600") + "[ee0001]{0}[-]" + LanguageManager.GetWord("WingAwakenView_700"), item.name, i.price);
                        ConfirmMgr.Instance.ShowOkCancelAlert2(msg, "WING_AWAKEN", () =>
                        {
                            requestAwaken();
                        });
                        return;
                    }
                    else
                    {
                        // With auto-buy off, the prompt only offers to open the item shop; no
                        // awaken request is sent.
                        msg = LanguageManager.GetWord("WingAwakenView_900") + string.Format("[ee0001]{0}[-]", item.name) + LanguageManager.GetWord("WingAwakenView_1000");
                        ConfirmMgr.Instance.ShowOkCancelAlert(msg, LanguageManager.GetWord("ConfirmView.Ok"), () =>
                        {
                            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.Piace);
                        });
                        return;
                    }

                }
            }
            requestAwaken();
        }
        private void requestAwaken()
        {
            // Sends the wing that is currently selected and the current state of the auto-buy box.
            Singleton<WingControl>.Instance.request6(Singleton<WingView>.Instance.curSeclectGoodsId, ckbAutoBuyItem.value);
        }
    }
}
