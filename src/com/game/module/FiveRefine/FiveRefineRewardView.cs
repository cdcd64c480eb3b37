/*
 * Shows a reward panel with up to six goods slots, a free claim button and a diamond-priced double
 * claim button. Both OpenView overloads only store the rewards, texts, price and claim callbacks
 * before calling base.OpenView, and HandleAfterOpenView then fills the slots and buttons from
 * those fields. The server-message overload gets the double price from FiveRefineMode and wires
 * the callbacks to its GetReward. The free button, the double button, the mask and the countdown
 * all close through CloseView. HandleBeforeCloseView then cancels the countdown, drops the
 * callbacks, clears the mode's stored message and may open a guide panel.
 */
namespace Com.Game.Module.FiveRefine
{
    using Assets.Scripts.com.game.consts;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.DamageInfo;
    using com.game.module.DungeonEnter;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.sound;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Copy;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class FiveRefineRewardView : BaseView<FiveRefineRewardView>
    {
        /// <summary>
        /// Six slots bound in Init as item1 to item6; rewards beyond the sixth have no slot and are
        /// not shown.
        /// </summary>
        private List<ItemContainer> items;
        private Button btnFree;
        private Button btnDouble;
        private UIWidgetContainer btnClose;
        private GameObject none;
        private Button btn_damage;
        private GameObject headGO;
        private GameObject winHeadGo;
        private GameObject star1;
        private GameObject star2;
        private GameObject star3;
        private TweenPlay tweenStar1;
        private TweenPlay tweenStar2;
        private TweenPlay tweenStar3;
        private TweenScale tweenScaleTop;
        private UIGrid grid;
        private UILabel LevelDesc;
        private UILabel txt1;
        private UILabel txt2;
        /// <summary>
        /// Label texts stored by OpenView; a null or empty string hides its label in
        /// HandleAfterOpenView.
        /// </summary>
        private string txt1Str;
        private string txt2Str;
        private List<PGoodsSimple> rewardList;
        /// <summary>
        /// Only the list overload of OpenView assigns this, so the server-message overload keeps
        /// whatever value was last set.
        /// </summary>
        private bool isShowBtnDamage = true;
        /// <summary>
        /// Diamond price of the double claim, shown on its button and checked against the player's
        /// diamonds in DoubleOnClick.
        /// </summary>
        private int doubleDiam;
        /// <summary>
        /// Guide id opened on close; only the server-message overload sets it, and a value of zero
        /// or less opens nothing.
        /// </summary>
        private int panelId;
        /// <summary>
        /// Claim callbacks must run before CloseView, since HandleBeforeCloseView sets both to
        /// null.
        /// </summary>
        private Action btnFreeCallBack;
        private Action btnDoubleCallback;
        private GameObject effectGo;
        /// <summary>
        /// A single handle for the countdown, so HandleBeforeCloseView can cancel its remaining
        /// ticks.
        /// </summary>
        private vp_Timer.Handle autoCloseTimer = new vp_Timer.Handle();

        protected override void Init()
        {
            this.txt1 = base.FindInChild<UILabel>("top/txt1");
            this.txt2 = base.FindInChild<UILabel>("top/txt2");
            this.grid = base.FindInChild<UIGrid>("top/rank_up/body");
            this.items = new List<ItemContainer>();
            // Binds exactly six slots by child name, so the prefab needs item1 to item6;
            // AddMissingComponent adds ItemContainer only where it is absent.
            for (int i = 1; i <= 6; i++)
            {
                ItemContainer item = FindChild("top/rank_up/body/item" + i).AddMissingComponent<ItemContainer>().initContainer();
                this.items.Add(item);
            }
            this.btnClose = base.FindInChild<UIWidgetContainer>("mask");
            this.btn_damage = base.FindInChild<Button>("top/rank_up/btn_damage");
            this.btn_damage.onClick = delegate (GameObject obj) {
                Singleton<DamageInfoView>.Instance.OpenView(true, null);
            };
            this.btnFree = base.FindInChild<Button>("top/rank_up/btn_danbei");
            this.btnDouble = base.FindInChild<Button>("top/rank_up/btn_duobei");
            this.LevelDesc = this.btnFree.FindInChild<UILabel>("desc");
            this.headGO = base.FindChild("head");
            this.winHeadGo = base.FindChild("winHead");
            this.tweenScaleTop = base.FindInChild<TweenScale>("winHead");
            this.star1 = base.FindChild("winHead/stars/1");
            this.star2 = base.FindChild("winHead/stars/2");
            this.star3 = base.FindChild("winHead/stars/3");
            this.tweenStar1 = this.star1.GetComponent<TweenPlay>();
            this.tweenStar2 = this.star2.GetComponent<TweenPlay>();
            this.tweenStar3 = this.star3.GetComponent<TweenPlay>();
            this.headGO.SetActive(true);
            this.winHeadGo.SetActive(false);
            this.none = base.FindChild("top/none");
            this.none.SetActive(false);
            this.btnFree.label.text = LanguageManager.GetWord("FiveRefineRewardView_800");
            this.btnDouble.label.text = LanguageManager.GetWord("FiveRefineRewardView_900");
            this.btnFree.onClick = new UIWidgetContainer.VoidDelegate(this.FreeOnClick);
            this.btnDouble.onClick = new UIWidgetContainer.VoidDelegate(this.DoubleOnClick);
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
        }

        /// <summary>
        /// Loads an effect prefab asynchronously and parents a copy under the given object. The
        /// callback returns early if the parent is gone when loading finishes. It destroys a child
        /// already found under that effect id, so reopening leaves one copy. The copy stays
        /// inactive while it is reparented, set to 1.1 times its own scale and reset in position
        /// and rotation, and is then activated.
        /// </summary>
        private void loadEffect(GameObject parent, string effectId)
        {
            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject prefab) {
                if (parent == null)
                {
                    return;
                }
                if (prefab != null)
                {
                    this.effectGo = NGUITools.FindChild(parent, effectId);
                    if (this.effectGo != null)
                    {
                        UnityEngine.Object.Destroy(this.effectGo);
                        this.effectGo = null;
                    }
                    GameObject go = UnityEngine.Object.Instantiate<GameObject>(prefab);
                    CommonEffectControler.DoGameObject(go, url);
                    // A parent on the NGUI layer puts the effect on the Viewport layer; any other
                    // parent layer uses TopUI.
                    if (LayerMask.LayerToName(parent.layer) == "NGUI")
                    {
                        NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                    }
                    else
                    {
                        NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                    }
                    go.SetActive(false);
                    go.name = effectId;
                    Vector3 localScale = go.transform.localScale;
                    go.transform.parent = parent.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = (localScale * 1.1f);
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                }
            }, null, true, true, false, false, true);
        }

        private void FreeOnClick(GameObject go)
        {
            if (this.btnFreeCallBack != null)
            {
                this.btnFreeCallBack();
            }
            base.CloseView();
        }

        /// <summary>
        /// With too few diamonds only a message is shown and the view stays open. Otherwise the
        /// daily reward view is opened first, with the mode's resultList when it has entries. The
        /// callback and CloseView run after that, so HandleBeforeCloseView checks IsOpened after
        /// the reward view was asked to open.
        /// </summary>
        private void DoubleOnClick(GameObject go)
        {
            if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < this.doubleDiam)
            {
                MessageManager.Show(LanguageManager.GetWord("FiveRefineRewardView_700"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                if (Singleton<FiveRefineMode>.Instance.resultList.Count > 0)
                {
                    Singleton<DailyGetRewardView>.Instance.OpenTheView(Singleton<FiveRefineMode>.Instance.resultList);
                }
                else
                {
                    Singleton<DailyGetRewardView>.Instance.OpenView();
                }
                if (this.btnDoubleCallback != null)
                {
                    this.btnDoubleCallback();
                }
                base.CloseView();
            }
        }

        /// <summary>
        /// The mask closes the view only while the empty-reward placeholder is showing, and in that
        /// case it claims like the free button.
        /// </summary>
        private void CloseOnClick(GameObject go)
        {
            if (this.none.activeSelf)
            {
                if (this.btnFreeCallBack != null)
                {
                    this.btnFreeCallBack();
                }
                base.CloseView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Cancelling first stops pending countdown ticks from calling FreeOnClick once the
            // view is closing.
            this.autoCloseTimer.Cancel();
            this.btnFreeCallBack = null;
            this.btnDoubleCallback = null;
            Singleton<FiveRefineMode>.Instance.RewardMsg = null;
            // When the daily reward view is open, CloseAllView is skipped.
            if (!Singleton<DailyGetRewardView>.Instance.IsOpened)
            {
                ViewManager.CloseAllView(false, this);
            }
            DamageInfoView.ClearCacheDamage();
            if (this.panelId > 0)
            {
                // For this guide id the guide opens only when the player level is above both
                // CopyMode.OpenPanelLevel and a fixed level; any other positive id opens without a
                // level check.
                if (this.panelId == 0x35)
                {
                    if ((MeVo.instance.Level > Singleton<CopyMode>.Instance.OpenPanelLevel) && (MeVo.instance.Level > 0x41L))
                    {
                        UIGuideConst.openByUIGuideID(this.panelId, null);
                    }
                }
                else
                {
                    UIGuideConst.openByUIGuideID(this.panelId, null);
                }
            }
        }

        /// <summary>
        /// Writes the remaining seconds into the label; LevelDesc gets one format word and any
        /// other label a different one.
        /// </summary>
        private void okAutoHandler(UILabel label, int iterator)
        {
            string format = (label == this.LevelDesc) ? LanguageManager.GetWord("CopyAwardView_810") : LanguageManager.GetWord("CopyAwardView_820");
            label.text = string.Format(format, iterator);
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(this.txt1, !string.IsNullOrEmpty(this.txt1Str));
            NGUITools.SetActive(this.txt2, !string.IsNullOrEmpty(this.txt2Str));
            this.txt1.text = this.txt1Str;
            this.txt2.text = this.txt2Str;
            // At level 50 or below, the free button counts down from 15 once a second over 16
            // ticks. Once the counter drops below zero the view closes through FreeOnClick, so
            // the free reward is claimed.
            if (MeVo.instance.Level <= 50)
            {
                int iterator = 15;
                // The closure captures iterator, so each tick sees the value left by the previous
                // one: the first tick shows 15, the sixteenth shows 0 and then claims. Passing
                // autoCloseTimer lets HandleBeforeCloseView cancel the rest.
                vp_Timer.In(1f, delegate {
                    this.okAutoHandler(this.LevelDesc, iterator);
                    iterator--;
                    if (iterator < 0)
                    {
                        this.FreeOnClick(null);
                    }
                }, iterator + 1, this.autoCloseTimer);
            }
            // Fills slots in order and hides the rest; for example four rewards fill slots 0 to 3
            // and hide slots 4 and 5.
            for (int i = 0; i < this.items.Count; i++)
            {
                if (i < this.rewardList.Count)
                {
                    this.items[i].SetActive(true);
                    uint goodsId = this.rewardList[i].id;
                    this.items[i].setGoods(goodsId, 0, true);
                    this.items[i].setItemCount(this.rewardList[i].count, true, false, null);
                    this.items[i].SetBind(this.rewardList[i].bind);
                    this.items[i].updateGoodsSprite(true);
                    this.items[i].gameObject.FindInChild<UILabel>("name").text = ColorUtils.GetGoodsColorName(BaseDataMgr.instance.getGoodsVo(goodsId));
                    continue;
                }
                this.items[i].SetActive(false);
            }
            // Repositions after the visibility changes, so the grid lays out the slots now shown.
            this.grid.Reposition();
            // An empty list hides all three buttons and shows the placeholder, which is also what
            // lets the mask close the view.
            if (this.rewardList.Count > 0)
            {
                this.btnFree.SetActive(true);
                this.btnDouble.SetActive(true);
                this.btn_damage.SetActive(this.isShowBtnDamage);
                this.none.SetActive(false);
                base.FindInChild<UILabel>("top/rank_up/btn_duobei/reward/num").text = this.doubleDiam.ToString();
            }
            else
            {
                this.btnFree.SetActive(false);
                this.btnDouble.SetActive(false);
                this.btn_damage.SetActive(false);
                this.none.SetActive(true);
            }
            // Loaded on every open; loadEffect first removes a copy left under the double button
            // by an earlier load.
            this.loadEffect(this.btnDouble.gameObject, "50012");
        }

        /// <summary>
        /// Builds the view from a server reward message. The second text colours the wave count
        /// with one tag when wave has reached waveSum and another otherwise, so wave 2 of 3 shows
        /// 2/3 in the second colour. The callbacks send reward type 0 for the free claim and 1 for
        /// the double claim.
        /// </summary>
        public void OpenView(DungeonTrialRewardMsg_8_42 msg)
        {
            this.panelId = 0x35;
            this.rewardList = msg.goods;
            this.txt1Str = LanguageManager.GetWord("FiveRefineRewardView_500") + "[1aba00]" + msg.cost + "[-]";
            string waveColor = (msg.info.wave >= msg.info.waveSum) ? "[1aba00]" : "[ee0001]";
            this.txt2Str = LanguageManager.GetWord("FiveRefineRewardView_600") + waveColor + msg.info.wave + "/" + msg.info.waveSum + "[-]";
            this.doubleDiam = Singleton<FiveRefineMode>.Instance.GetDoubleSweepPirce2(this.rewardList);
            this.btnFreeCallBack = () => Singleton<FiveRefineMode>.Instance.GetReward(0);
            this.btnDoubleCallback = () => Singleton<FiveRefineMode>.Instance.GetReward(1);
            base.OpenView();
        }

        /// <summary>
        /// Reuses the panel with caller-supplied rewards, texts, price and claim actions; panelId
        /// keeps its previous value here.
        /// </summary>
        public void OpenView(List<PGoodsSimple> rewardList, string txt1, string txt2, int doubleDiam, Action btnFreeCallBack, Action btnDoubleCallback, bool isShowBtnDamage = true)
        {
            this.rewardList = rewardList;
            this.btnFreeCallBack = btnFreeCallBack;
            this.btnDoubleCallback = btnDoubleCallback;
            this.txt1Str = txt1;
            this.txt2Str = txt2;
            this.isShowBtnDamage = isShowBtnDamage;
            this.doubleDiam = doubleDiam;
            base.OpenView();
        }

        /// <summary>
        /// Plays the header scale tween, then up to three star tweens at 0, 0.3 and 0.6 seconds for
        /// grades 1 to 3. Each star shows a child under its gray star when its tween finishes. A
        /// grade of 0 or below plays only the header tween, and every call adds another onFinished
        /// handler to the star tweens.
        /// </summary>
        private void ShowStars(int grade)
        {
            this.tweenScaleTop.PlayForward();
            if (grade >= 1)
            {
                EventDelegate.Add(this.tweenStar1.onFinished, delegate {
                    this.FindChild("winHead/stars/gray1/30042").SetActive(true);
                });
                this.star1.SetActive(true);
                this.tweenStar1.PlayForward();
                SoundMgr.Instance.PlayUIAudio("3013", 0f, false);
            }
            if (grade >= 2)
            {
                vp_Timer.In(0.3f, delegate {
                    EventDelegate.Add(this.tweenStar2.onFinished, delegate {
                        this.FindChild("winHead/stars/gray2/30042").SetActive(true);
                    });
                    this.star2.SetActive(true);
                    this.tweenStar2.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
                }, null);
            }
            if (grade >= 3)
            {
                vp_Timer.In(0.6f, delegate {
                    EventDelegate.Add(this.tweenStar3.onFinished, delegate {
                        this.FindChild("winHead/stars/gray3/30042").SetActive(true);
                    });
                    this.star3.SetActive(true);
                    this.tweenStar3.PlayForward();
                    SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
                }, null);
            }
        }

        public override string url
        {
            get
            {
                return "UI/FiveRefine/FiveRefineRewardView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
