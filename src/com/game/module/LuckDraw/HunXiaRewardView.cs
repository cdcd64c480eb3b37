/*
 * Shows a lucky-draw result as a cascade of reward icons flying from a stack into an 8- or 10-slot
 * grid. The player can then close, draw again or wait for an automatic close. Init reads the slot
 * positions from the Grid8 and Grid10 children, adds a position tween to each icon and wires the
 * buttons. OpenView stores the reward list, InitItem loads a background effect for every icon, and
 * DelayInitItem then fills the icons and starts their tweens. playing() chains the tweens so that
 * the end of one icon's flight activates the next lower icon, and CheckItem inspects each revealed
 * reward. canClose is shared by the buttons and both countdowns, and InitItem sets it back to
 * false until the chain reaches its end.
 */
namespace Com.Game.Module.LuckDraw
{
    using Com.Game.Module;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Com.Game.Module.Trump;
    using Com.Game.Module.Tips;
    using com.game.module.test;
    using com.game.module.effect;
    using com.game.module.main;
    using com.game.module.Guide;
    using com.game.manager;
    using com.game.data;
    using com.game.utils;
    using com.game.sound;
    using com.game.consts;
    using Object = UnityEngine.Object;

    public class HunXiaRewardView : BaseView<HunXiaRewardView>
    {
        private GameObject items;
        private TweenRotation pic2tr;
        /// <summary>
        /// Gate for both buttons and the countdown close. InitItem clears it, and it is set again
        /// only when icon/0 finishes or two seconds after the last link of the playing() chain.
        /// </summary>
        private bool canClose;
        private List<PCustomDataType.PGift> reward;
        /// <summary>
        /// Number of icon slots in use: 8 by default, raised to 10 in Init for the gold and diamond
        /// ten-draw types. It picks the grid (list8 or list10) and bounds the icon loops.
        /// </summary>
        private int rewardNum = 8;
        /// <summary>
        /// Local positions of the Grid10 children in child order; slot i is the destination of
        /// icon/(9 - i).
        /// </summary>
        private List<Vector3> list10;
        private List<Vector3> list8;
        private GameObject grid10;
        private GameObject grid8;
        /// <summary>
        /// Holds only the most recently instantiated background effect; the full set lives in
        /// effectobjects.
        /// </summary>
        public GameObject _effectBackgroundGo;
        public override string url
        {
            get
            {
                return "UI/LuckDraw/HunXiaRewardView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 倒计时文本
        /// </summary>
        private UILabel autoLabel;

        /// <summary>
        /// Background effects from InitItem, added so that entry k sits under icon/(rewardNum-1-k).
        /// playing() hides them one by one and destroys them all at the end.
        /// </summary>
        private List<GameObject> effectobjects;
        /// <summary>
        /// Rewards that LuckDrawMode.isShowSpecial flags; only its count is read, to decide whether
        /// to open MoneyView after the last reveal.
        /// </summary>
        private List<PCustomDataType.PGift> specialreward;
        /// <summary>
        /// Set by showCard when a revealed reward is a trump; closing then triggers the trump share
        /// and resets it.
        /// </summary>
        private bool isRewardHaveTrump;
        /// <summary>
        /// 内部初始化
        /// </summary>
        protected override void Init()
        {
            autoLabel = this.FindInChild<UILabel>("btn_ok/autolabel");

            effectobjects = new List<GameObject>();

            specialreward = new List<PCustomDataType.PGift>();
            //grid
            list10 = new List<Vector3>();
            list8 = new List<Vector3>();
            grid10 = FindChild("Grid10");
            grid8 = FindChild("Grid8");
            // Grid children only mark slot positions; copying them in child order lets slot i be
            // paired with an icon further down.
            for (int i = 0; i < grid10.transform.childCount; i++)
            {
                list10.Add(grid10.transform.GetChild(i).transform.localPosition);
            }
            for (int i = 0; i < grid8.transform.childCount; i++)
            {
                list8.Add(grid8.transform.GetChild(i).transform.localPosition);
            }
            items = FindChild("icon");
            pic2tr = FindInChild<TweenRotation>("pic2");
            GameObject go = FindChild("icon");
            FindInChild<UISprite>("price/jb").spriteName = "icon_ls_1";
            //只有再来一次需要修改
            if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.GoldTen)
            {
                // Ten-draw types use ten slots and show the ten-draw price on the again button;
                // any other type shows the first diam value of system price entry 3700.
                rewardNum = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                var btnPrice = FindInChild<UILabel>("price");
                int tempPrice = Singleton<LuckDrawMode>.Instance.GlodNeedsForTheth;
                btnPrice.text = tempPrice.ToString();
            }
            else if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen)
            {
                rewardNum = 10;
                FindInChild<Button>("btn_again").label.text = LanguageManager.GetWord("LuckDraw.BuyAgainTenth");
                var btnPrice = FindInChild<UILabel>("price");
                int tempPrice = Singleton<LuckDrawMode>.Instance.DiamondNeedsForTenth;
                btnPrice.text = tempPrice.ToString();
            }
            else
            {
                var sys = BaseDataMgr.instance.GetSysPriceVos(3700);
                FindInChild<UILabel>("price").text = sys.diam[0].ToString();
            }

            for (int i = 0; i < rewardNum; i++)
            {
                // Icons are paired with slots in reverse: with rewardNum 10, i=0 sends icon/9 to
                // list10[0] and i=9 sends icon/0 to list10[9]. Only x and y of the destination are
                // set.
                int index = rewardNum - i - 1;
                var rewardGameObj = FindChild("icon/" + index);
                var tp = NGUITools.AddMissingComponent<TweenPosition>(rewardGameObj);
                if (rewardNum == 10)
                {
                    tp.to.x = list10[i].x;
                    tp.to.y = list10[i].y;
                }
                else
                {
                    tp.to.x = list8[i].x;
                    tp.to.y = list8[i].y;
                }
                tp.method = UITweener.Method.EaseIn;
                tp.duration = 0.2f;
                // icon/0 ends the cascade and gets no handler from playing(), so its own handler
                // is added here once. It spawns the hit effect and checks reward 0; when CheckItem
                // runs the callback, that callback unlocks closing and sets pic2tr to one second.
                if (index == 0)
                {
                    tp.AddOnFinished(new EventDelegate(() =>
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, (obj) =>
                        {
                            // The view can be destroyed before the effect loads; a destroyed tween
                            // compares equal to null, so the effect is cleared instead of being
                            // placed.
                            if (tp == null)
                            {
                                var effectCom = obj.GetComponent<EffectControler>();
                                if (effectCom != null)
                                    effectCom.Clear(true);
                                return;
                            }
                            obj.transform.position = tp.transform.position;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                        }, false);
                        CheckItem(0, () =>
                        {
                            if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                                Singleton<MoneyView>.Instance.OpenView();
                            canClose = true;
                            this.pic2tr.duration = 1;
                        });
                    }));
                }
            }
            // Clicks are ignored until the reveal finishes. On close, the trump share runs first
            // if a trump was drawn, then the draw view reopens.
            FindInChild<Button>("btn_ok").onClick = (GameObject obj) =>
            {
                if (canClose)
                {
                    if(isRewardHaveTrump){
                        DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
                    }
                    isRewardHaveTrump = false;
                    CloseView();
                    Singleton<LuckDrawView>.Instance.OpenView();
                }
            };
            // A ten-draw repeats the same draw type; every other type goes through BuyHunXia.
            FindInChild<Button>("btn_again").onClick = (GameObject obj) =>
            {
                if (!canClose)
                    return;
                if (Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.GoldTen ||
                    Singleton<LuckDrawMode>.Instance.LuckDrawType == LuckDrawTypeEnum.DiamTen)
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(Singleton<LuckDrawMode>.Instance.LuckDrawType);
                }
                else
                {
                    Singleton<LuckDrawMode>.Instance.BuyHunXia();
                }
            };
            // Adds the chain handlers for the first draw; InitItem below builds the items only if
            // rewards were stored before opening.
            playing();
            if (this.reward != null)
            {
                this.InitItem(this.reward);
            }
        }

        /// <summary>
        /// Reveals reward[index]. Trump rewards (type 2 or a positive trumpId) build a PTrump from
        /// trumpId when it is set, otherwise from id, and go through showCard, which runs the
        /// callback. Special items are only collected and their callback is not run. Anything else
        /// plays sound 3005 and runs the callback if one is given.
        /// </summary>
        private void CheckItem(int index, Action callback)
        {
            UInt32 itemId = reward[index].id;
            if (reward[index].type == 2 || reward[index].trumpId > 0)
            {
                PCustomDataType.PTrump pt = null;
                if (reward[index].trumpId > 0)
                {
                    pt = Com.Game.Module.Trump.TrumpLogic.CreatePTrump(reward[index].trumpId, 1, reward[index].star, 0);
                }
                else
                {
                    pt = Com.Game.Module.Trump.TrumpLogic.CreatePTrump(reward[index].id, 1, reward[index].star, 0);
                }
                showCard(pt, callback, reward[index]);
                return;
            }
            if (Singleton<LuckDrawMode>.Instance.isShowSpecial(itemId))
            {
                specialreward.Add(reward[index]);
                return;
            }
            if (callback != null)
            {
                SoundMgr.Instance.PlayUIAudio("3005", 0f, true);
                callback();
            }
        }

        /// <summary>
        /// True only when an equipment entry exists for the id and its goods_price is at least 22.
        /// </summary>
        private bool isShowSpecial(UInt32 id)
        {
            bool result = false;
            SysEquipVo sve = BaseDataMgr.instance.getEquipVo(id);
            if (sve != null && sve.goods_price >= 22)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Records that a trump was drawn and runs the callback at once; ptrump and gift are not
        /// read here.
        /// </summary>
        private void showCard(PCustomDataType.PTrump ptrump, Action callBack, PCustomDataType.PGift gift)
        {
            isRewardHaveTrump = true;
            callBack();
        }

        /// <summary>
        /// 初始化窗口道具
        /// </summary>
        /// <param name="reward"></param>
        private void InitItem(List<PCustomDataType.PGift> reward)
        {

            // One copy of effect 50007 is placed under each icon, scaled 250 times and moved to
            // the TopUI layer; if the view closed in the meantime, the callback does nothing.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("50007"), (obj) =>
            {
                if (!IsOpened)
                    return;
                if (obj != null)
                {
                    for (int i = 0; i < rewardNum; i++)
                    {
                        int idx = rewardNum - i - 1;
                        _effectBackgroundGo = Object.Instantiate(obj);

                        // Returning here also skips scheduling DelayInitItem, so the icon root
                        // stays hidden.
                        if (this._effectBackgroundGo == null || this.FindChild("icon/" + idx) == null)
                            return;

                        effectobjects.Add(_effectBackgroundGo);
                        _effectBackgroundGo.transform.parent = this.FindChild("icon/" + idx).transform;
                        _effectBackgroundGo.transform.localPosition = new Vector3(0, 0, 0);
                        _effectBackgroundGo.transform.localScale = new Vector3(250, 250, 250);
                        _effectBackgroundGo.transform.localRotation = Quaternion.identity;
                        NGUITools.SetLayer(_effectBackgroundGo, LayerMask.NameToLayer("TopUI"));

                    }
                }
                // DelayInitItem runs through the timer rather than directly; HandleBeforeCloseView
                // cancels it by name if the view closes first.
                vp_Timer.In(0.0f, DelayInitItem);
            }, null, true, true);
            EffectMgr.Instance.CreateUIEffect("30056", Vector3.zero, null, true, (obj) =>
            {
                obj.transform.position = new Vector3(0, -0.08f, 0);
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("Viewport"));
            }, false);
            // These run right after the load is requested: closing is locked and the icon root is
            // hidden until DelayInitItem shows it.
            canClose = false;
            items.SetActive(false);
            pic2tr.duration = 0.5f;
        }

        /// <summary>
        /// Fills one ItemContainer per reward and restarts every tween. Only the icon at
        /// reward.Count-1 starts active, so its flight is the one seen first. Its finish activates
        /// the next icon, and the reveal walks down to icon/0.
        /// </summary>
        private void DelayInitItem()
        {
            if (IsOpened)
            {
                items.SetActive(true);
                for (int i = 0; i < reward.Count; i++)
                {
                    GameObject itemGo = FindChild("icon/" + i);
                    itemGo.SetActive(i == reward.Count - 1);
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemGo).initContainer();
                    uint goodsId = reward[i].id;
                    uint goodsNum = reward[i].num;
                    // Trumps show no count and use trump tips instead of the container's own tips.
                    bool isTrump = GoodsConst.IsTrump(goodsId);
                    container.setTipsActive(!isTrump);
                    container.setGoods(goodsId, 0, true);
                    container.SetBind(reward[i].bind);
                    container.setItemCount(isTrump ? 0 : goodsNum, false, false, null);
                    container.updateGoodsSprite(true);
                    if (isTrump)
                    {
                        Singleton<TipsManager>.Instance.regisetTipsByTrump(goodsId, container, PopupRule.A_AutoRule);
                    }
                    TweenPosition tp = itemGo.GetComponent<TweenPosition>();
                    List<EventDelegate> onEnd = tp.OnEnd;
                    // playing() appends handlers, so they are cleared before each run to stop them
                    // piling up across draws. icon/0 gets none from playing(), so its handler
                    // added in Init is kept.
                    if (i != 0 && onEnd != null && onEnd.Count > 0)
                    {
                        onEnd.Clear();
                    }
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
                // Re-adds the chain handlers cleared above, leaving one handler per icon for this
                // draw.
                playing();
            }
        }

        /// <summary>
        /// Storing reward first matters because Init only builds the items when this field is set.
        /// An open view rebuilds in place for a repeat draw. The countdown is reset to 15 either
        /// way.
        /// </summary>
        public void OpenView(List<PCustomDataType.PGift> reward)
        {
            this.reward = reward;
            if (IsOpened)
            {
                InitItem(reward);
            }
            else
            {
                OpenView();
            }
            iteratorNew = 15;
        }

        /// <summary>
        /// 时间到自动关闭窗口
        /// </summary>
        private void TimeEventHunxiaRewardView()
        {
            // Starts the coroutine form of the countdown, which decrements the same iteratorNew as
            // Update.
            task1 = CoroutineManager.StartCoroutine(autoClose(), true);

        }
        private CoroutineTask task1;

        /// <summary>
        /// Time.time at which Update next ticks the countdown; starting at 0 makes the first frame
        /// tick.
        /// </summary>
        float nextShowTipsTimeVip = 0;

        //倒计时关闭
        int iteratorNew = 15;
        /// <summary>
        /// Each pass waits one second, decrements iteratorNew and shows it, and starts further
        /// passes while it is above zero. At zero it closes the guide and, if canClose is set,
        /// takes the same close path as the ok button.
        /// </summary>
        private IEnumerator autoClose()
        {
            autoLabel.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
            iteratorNew -= 1;
            autoLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_810"), iteratorNew);
            if (iteratorNew > 0)
            {
                CoroutineManager.StopCoroutine(task1);
                task1 = CoroutineManager.StartCoroutine(autoClose(), true);
                CoroutineManager.StartCoroutine(autoClose(), true);

            }
            else
            {
                if (Singleton<GuideView>.Instance.IsOpened)
                {
                    Singleton<GuideView>.Instance.CloseView();
                }
                if (canClose)
                {
                    if(isRewardHaveTrump){
                        DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
                    }
                    isRewardHaveTrump = false;
                    CloseView();
                    Singleton<LuckDrawView>.Instance.OpenView();
                }
            }

        }

        /// <summary>
        /// Ticks once per second of Time.time. After OpenView sets 15, fifteen ticks bring the
        /// counter to 0, and the view closes if canClose is true. Otherwise the check repeats each
        /// second, and the counter keeps dropping below zero while the view stays active.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (Time.time > nextShowTipsTimeVip)
            {
                nextShowTipsTimeVip = Time.time + 1;
                // The counter only moves while this view object is active, but the zero check
                // below runs either way.
                if (gameObject.activeSelf)
                {
                    iteratorNew -= 1;
                    autoLabel.text = string.Format(LanguageManager.GetWord("CopyAwardView_810"), iteratorNew);
                }
                if (iteratorNew <= 0)
                {
                    if (Singleton<GuideView>.Instance.IsOpened)
                    {
                        Singleton<GuideView>.Instance.CloseView();
                    }
                    if (canClose)
                    {
                        if(isRewardHaveTrump){
                            DifferentManager.instance.FacebookShare(FacebookShareType.TRUMP);
                        }
                        isRewardHaveTrump = false;
                        CloseView();
                        Singleton<LuckDrawView>.Instance.OpenView();
                    }
                }
            }
        }


        #region 事件处理
        /// <summary>
        /// 窗口关闭前事件
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // DelayInitItem also checks IsOpened, so a timer that still fires does nothing.
            vp_Timer.CancelAll("DelayInitItem");
        }

        /// <summary>
        /// 协议重连后处理
        /// </summary>
        public override void OnReConnect()
        {
            this.CloseView();
        }

        /// <summary>
        /// Adds one finished handler to each icon i from rewardNum-1 down to 1, each bound to j =
        /// i-1. When icon/i lands, the handler spawns effect 30011 at its position, activates
        /// icon/j so its tween runs next, and checks reward i.
        /// </summary>
        private void playing()
        {
            for (int i = rewardNum - 1; i > 0; i--)
            {
                TweenPosition tp = FindInChild<TweenPosition>("icon/" + i);
                int j = i - 1;
                tp.AddOnFinished(new EventDelegate(() =>
                {
                    if (this.gameObject != null)
                    {
                        EffectMgr.Instance.CreateUIEffect("30011", Vector3.zero, null, true, (obj) =>
                        {
                            obj.transform.position = tp.transform.position;
                            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                        }, false);
                        FindChild("icon/" + j).SetActive(true);
                        CheckItem(j + 1, () =>
                        {
                            FindChild("icon/" + j).SetActive(true);
                            if (!Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                                Singleton<MoneyView>.Instance.OpenView();
                        });
                        // 1.8 s later the background under icon/i is hidden.
                        // effectobjects[rewardNum-2-j] is that icon's effect: rewardNum 10 and j 8
                        // give entry 0, which sits under icon/9. The bound check covers a shorter
                        // list when the load stopped early.
                        vp_Timer.In(1.8f, () =>
                        {
                            if (effectobjects.Count > rewardNum - 2 - j && effectobjects[rewardNum - 2 - j] != null)
                            {
                                effectobjects[rewardNum - 2 - j].SetActive(false);
                            }
                        });
                        // The handler on icon/1 is the last link. Two seconds later it unlocks
                        // closing and destroys all background effects. It also opens MoneyView if
                        // a special reward came from a draw type other than HunXia and MoneyView
                        // is not already shown.
                        if (j == 0)
                        {
                            vp_Timer.In(2, () =>
                            {
                                canClose = true;
                                for (int k = 0; k < effectobjects.Count; k++)
                                {
                                    Object.Destroy(effectobjects[k]);
                                }
                                effectobjects.Clear();
                                if (Singleton<LuckDrawMode>.Instance.LuckDrawType != LuckDrawTypeEnum.HunXia &&
                                    specialreward.Count > 0 && !Singleton<MoneyView>.Instance.gameObject.activeInHierarchy)
                                    Singleton<MoneyView>.Instance.OpenView();
                            });
                        }
                    }
                }));
            }
        }
        #endregion

        private delegate void CallBack();
    }
}
