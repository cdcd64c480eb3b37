/*
 * Drives a lucky-draw panel with a gold section (part1), a diamond section (part2) and a HunXia
 * section (part3), and sends every draw or purchase click to the LuckDrawMode singleton. Init
 * wires the buttons and starts loading the monster models. HandleAfterOpenView fills in prices and
 * counts. The view then redraws pieces when LuckDrawMode raises dataUpdated with a matching code,
 * and Update refreshes the cooldown labels about once a second. Models and effects load
 * asynchronously: each load callback disposes its result if the view has already closed, and
 * HandleBeforeCloseView releases the displays and effects the view still holds.
 */
using UnityEngine;
using System;
using com.game;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.LuckDraw;
using com.game.Public.Confirm;
using com.game.module.effect;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using com.elrinia.bases.controller;
using com.game.consts;

namespace Com.Game.Module.LuckDraw
{
    public class LuckDrawView : BaseView<LuckDrawView>
    {
        uint goldFreeTimes = 0;

        /// <summary>
        /// Price strings read from the price table in HandleAfterOpenView; the single-draw prices
        /// are written to labels only by AutoUpdateCDTime, because those labels switch to free-draw
        /// text while a free draw is available.
        /// </summary>
        string diamOnePrice;
        string diamTenPrice;
        string goldOnePrice;
        string goldTenPrice;
        /// <summary>
        /// The gold single-draw button's label as loaded from the asset, captured in Init so both
        /// single-draw buttons can be restored to it after showing free-draw text.
        /// </summary>
        string textBuyOne;

        UILabel labGoldCd;
        UILabel labDiamCd;
        UILabel labHunXiaPrice;
        UILabel labGoldOnePrice;
        UILabel labGoldTenPrice;
        UILabel labDiamOnePrice;
        UILabel labDiamTenPrice;
        public Button btnGoldBuyOne;
        public Button btnDiamBuyOne;

        GameObject part1;
        GameObject part2;
        GameObject part3;

        EffectControler _effectBgControler;
        GameObject _effectPart1Go;
        GameObject _effectPart2Go;
        public GameObject _effectBackgroundGo;

        PetDisplay trump1;
        PetDisplay trump2;
        PetDisplay trump3;

        UILabel labText1;
        UILabel labText2;

        Button btn_ten;
        Button btn_ten2;
        public Button btn_close;
        /// <summary>
        /// Cached count from LuckDrawMode.Myzhenbaoquan, refreshed by updateZhenbaoQuan; when at
        /// least 1, a paid diamond single draw asks for confirmation first.
        /// </summary>
        int myzhenbaoquan;
        UILabel lbl_zhenbaoquan;
        string goodsName;

        public GameObject bgmodelContainer = null;
        public GameObject bgpanel;

        UIWidgetContainer maskContainer;
        UIToggle noTipsCheck;
        /// <summary>
        /// Static, so the state set by the no-tips toggle is held by the class and not by one
        /// instance of the view.
        /// </summary>
        public static bool noTips = false;

        public override string url
        {
            get { return "UI/LuckDraw/LuckDraw.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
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
                return false;
            }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool MoneyViewChangePosition
        {
            get { return false; }
        }

        public override int panelID
        {
            get
            {
                return 11;
            }
        }

        /// <summary>
        /// Starts at 22, which the diamond ten-draw handler treats as "no pending timer" and
        /// therefore does not cancel.
        /// </summary>
        int Vp_timeId = 22;
        /// <summary>
        /// Time.time of the last AutoUpdateCDTime run; Update uses it to limit refreshes to about
        /// once per second.
        /// </summary>
        float prevTime = 0.0f;

        /// <summary>
        /// One-shot flags armed at the end of Init; Update clears each one after binding its
        /// effect's render queue, so the binding runs at most once per flag.
        /// </summary>
        bool isopen1 = false;
        bool isopen2 = false;

        protected override void Init()
        {
            // Fetched once and captured by the diamond single-draw closure, which uses it as the
            // confirmation dialog text.
            var ConfirmMgrStr = LanguageManager.GetWord("LuckDrawView_1100");
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject obj)
            {
                CloseView();
            };
            part1 = FindChild("part1");
            part2 = FindChild("part2");
            part3 = FindChild("part3");
            btnGoldBuyOne = FindInChild<Button>("part1/btn_one");
            btnGoldBuyOne.onClick = delegate (GameObject obj)
            {
                // A free gold draw needs both an elapsed cooldown and at least one remaining free
                // draw; otherwise the click becomes a paid single gold draw.
                if (Singleton<LuckDrawMode>.Instance.GoldFreeCd <= 0 && Singleton<LuckDrawMode>.Instance.data.goldFreeTimes > 0)
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.GoldFree);
                }
                else
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.GoldOnce);
                }
            };
            btn_ten = FindInChild<Button>("part1/btn_ten");
            btn_ten.onClick = delegate (GameObject obj)
            {
                Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.GoldTen);
            };

            btnDiamBuyOne = FindInChild<Button>("part2/btn_one");
            btnDiamBuyOne.onClick = delegate (GameObject obj)
            {
                // When the free diamond draw is ready it is used; otherwise a player who holds at
                // least one zhenbaoquan sees a confirmation whose OK calls OkClickback1; with
                // none, the paid draw is sent directly.
                if (Singleton<LuckDrawMode>.Instance.DiamFreeCd <= 0)
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamFree);
                }
                else if (myzhenbaoquan >= 1)
                {
                    ConfirmMgr.Instance.ShowOkAlertClose2(
                        ConfirmMgrStr, 
                        string.Empty, 
                        OkClickback1, 
                        string.Empty);
                }
                else
                {
                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamOnce);
                }
            };
            btn_ten2 = FindInChild<Button>("part2/btn_ten");
            btn_ten2.onClick = delegate (GameObject obj)
            {
                // Debounce: each click cancels the previous pending timer and schedules the draw
                // 0.1 s later, so clicks inside that window collapse into one DiamTen request.
                if (Vp_timeId != 22)
                {
                    vp_Timer.CancelById(Vp_timeId);
                }

                Vp_timeId = vp_Timer.In(0.1f, delegate ()
                {
                    // Checked when the timer fires, not at click time, so a tips view opened
                    // during the delay still cancels the draw.
                    if (Singleton<LuckDrawTipsView>.Instance.IsOpened)
                    {
                        return;
                    }

                    Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamTen);
                });
            };

            Button btnExchange = this.FindInChild<Button>("btn_exchange");
            btnExchange.onClick = delegate (GameObject obj) {
                // The view is hidden, not closed, so its models stay loaded and Update returns
                // early until it is shown again.
                gameObject.SetActive(false);
                Singleton<TreasureExchangeView>.Instance.OpenView();
            };

            btnExchange.SetActive(true);

            Button btnPreview = this.FindInChild<Button>("btn_preview");
            btnPreview.onClick = delegate (GameObject o)
            {
                //打开珍宝阁预览
                gameObject.SetActive(false);
                Singleton<TreasurePreviewView>.Instance.OpenView();
            };

            labGoldCd = FindInChild<UILabel>("part1/time");
            labDiamCd = FindInChild<UILabel>("part2/time");
            labGoldOnePrice = FindInChild<UILabel>("part1/onePrice");
            labGoldTenPrice = FindInChild<UILabel>("part1/tenPrice");
            labDiamOnePrice = FindInChild<UILabel>("part2/onePrice");
            labDiamTenPrice = FindInChild<UILabel>("part2/tenPrice");
            labHunXiaPrice = FindInChild<UILabel>("part3/price");

            FindInChild<UILabel>("part3/bg/label").text = LanguageManager.GetWord("LuckDrawView_1200");
            FindInChild<Button>("part3/btn_buy").onClick = delegate (GameObject obj)
            {
                Singleton<LuckDrawMode>.Instance.BuyHunXia();
            };

            // Two display descriptors that differ only in monsterId; the first goes into part1's
            // container and the second into part2's.
            MonsterVo monster = new MonsterVo();
            monster.Type = 400;
            monster.isFast = true;
            monster.monsterId = 700101;

            MonsterVo monster2 = new MonsterVo();
            monster2.Type = 400;
            monster2.isFast = true;
            monster2.monsterId = 700103;

            modelBg = FindChild("part1/modelContainer");
            roleBackground = FindChild("part2/modelContainer");
            bgmodelContainer = FindChild("bgmodelContainer");

            // When the container lookup returns null, the load is deferred by 0.01 s on vp_Timer
            // instead of starting now.
            if (modelBg == null)
            {
                vp_Timer.In(0.01f, delegate ()
                {
                    loadMonsterMode(monster);
                });
            }
            else
            {
                loadMonsterMode(monster);
            }

            if (roleBackground == null)
            {
                vp_Timer.In(0.01f, delegate ()
                {
                    loadMonsterMode2(monster2);
                });
            }
            else
            {
                loadMonsterMode2(monster2);
            }

            labText1 = FindInChild<UILabel>("part2/bg/hh");
            labText2 = FindInChild<UILabel>("part2/bg/hh/hh");

            // In the TW_CHECK function mode, the part1 hh label and labText1 are hidden.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(FindInChild<UILabel>("part1/bg/hh"), false);
                NGUITools.SetActive(labText1, false);
            }

            // Both ten-draw buttons are forced active first, so that only IS_BANSHU decides
            // whether they end up hidden.
            btn_ten.SetActive(true);
            btn_ten2.SetActive(true);

            if (GameConfig.IS_BANSHU)
            {
                btn_ten.SetActive(false);
                btn_ten2.SetActive(false);
            }
            lbl_zhenbaoquan = FindInChild<UILabel>("part2/zhenbaoquan");

            textBuyOne = btnGoldBuyOne.label.text;
            //新增不提示选项
            bgpanel = FindChild("bgpanel");
            // The no-tips overlay starts hidden; its checkbox writes the static noTips through
            // OnStateChanged, and the overlay is moved to the Viewport layer.
            bgpanel.SetActive(false);
            noTipsCheck = NGUITools.FindInChild<UIToggle>(bgpanel, "notTips/ckb_danxuan_gou");
            noTipsCheck.onStateChange = OnStateChanged;
            NGUITools.SetLayer(bgpanel, LayerMask.NameToLayer("Viewport"));
            maskContainer = NGUITools.FindInChild<UIWidgetContainer>(bgpanel, "mask");

            isopen1 = true;
            isopen2 = true;
        }

        private void OnStateChanged(bool state) {
            noTips = state;
        }

        void setText()
        {
            // LuckDrawMode.IsFirstTenTimes picks which pair of localized strings fills the two
            // part2 labels; UpdateHandle calls this again on UPDATE_FIRST_TEN_TIMES.
            if (Singleton<LuckDrawMode>.Instance.IsFirstTenTimes)
            {
                labText1.text = LanguageManager.GetWord("LuckDrawView_100");
                labText2.text = LanguageManager.GetWord("LuckDrawView_200");
            }
            else
            {
                labText1.text = LanguageManager.GetWord("LuckDrawView_300");
                labText2.text = LanguageManager.GetWord("LuckDrawView_400");
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Puts the overlay panel one depth above this view's panel so it draws on top; for
            // example, a view depth of 20 gives the overlay 21.
            bgpanel.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;

            DifferentManager.instance.ShowHunxiaView();
            goldFreeTimes = Singleton<LuckDrawMode>.Instance.data.goldFreeTimes;
            // Price ids are looked up by getDataFromSysPrice; the ten-draw prices go straight to
            // their labels, while the single-draw prices are kept for AutoUpdateCDTime.
            diamOnePrice = getDataFromSysPrice(3300);
            diamTenPrice = getDataFromSysPrice(3301);
            goldOnePrice = getDataFromSysPrice(3302);
            goldTenPrice = getDataFromSysPrice(3303);
            labHunXiaPrice.text = getDataFromSysPrice(3700);
            labGoldTenPrice.text = goldTenPrice;
            labDiamTenPrice.text = diamTenPrice;

            InitHunXiaItem();

            // 珍宝全物品
            com.game.data.SysItemVo vo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(100237);
            // updateZhenbaoQuan formats this name into its label, so goodsName must be set before
            // that call.
            goodsName = vo.name;
            updateZhenbaoQuan();
            setText();
        }

        /// <summary>
        /// Releases the effects, the trump displays, MonModel and RoleModel, nulling each field so
        /// that a second call skips them. It also cancels the delayed EffectVptimeEvent calls and
        /// destroys the background effect held by LuckDrawMode.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (_effectBgControler != null)
            {
                _effectBgControler.Clear(true);
                _effectBgControler = null;
            }

            if (_effectPart1Go != null)
            {
                UnityEngine.Object.Destroy(_effectPart1Go);
                _effectPart1Go = null;
            }
            if (_effectPart2Go != null)
            {
                UnityEngine.Object.Destroy(_effectPart2Go);
                _effectPart2Go = null;
            }
            if (_effectBackgroundGo != null)
            {
                UnityEngine.Object.Destroy(_effectBackgroundGo);
                _effectBackgroundGo = null;
            }

            if (trump1 != null)
            {
                trump1.Dispose();
                trump1 = null;
            }
            if (trump2 != null)
            {
                trump2.Dispose();
                trump2 = null;
            }
            if (trump3 != null)
            {
                trump3.Dispose();
                trump3 = null;
            }
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }

            // Cancels any EffectVptimeEvent still pending from LoadMonsterCallback2, so it does
            // not run against a disposed model.
            vp_Timer.CancelAll("EffectVptimeEvent");


            if (Singleton<LuckDrawMode>.Instance._effectBackgroundGo != null)
            {
                UnityEngine.Object.Destroy(Singleton<LuckDrawMode>.Instance._effectBackgroundGo);
                Singleton<LuckDrawMode>.Instance._effectBackgroundGo = null;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated -= UpdateHandle;
        }

        /// <summary>
        /// Routes LuckDrawMode update codes to the matching partial refresh; any other code is
        /// ignored.
        /// </summary>
        void UpdateHandle(object sender, int code)
        {
            if (Singleton<LuckDrawMode>.Instance.UPDATE_TODAYID == code)
            {
                InitHunXiaItem();
            }
            else if (Singleton<LuckDrawMode>.Instance.UPDATE_ZHENBAOQUAN == code)
            {
                updateZhenbaoQuan();
            }
            else if (Singleton<LuckDrawMode>.Instance.UPDATE_FIRST_TEN_TIMES == code)
            {
                setText();
            }
        }

        /// <summary>
        /// Returns the first diam entry of the price record as text; for example, diam {280, 300}
        /// yields "280".
        /// </summary>
        string getDataFromSysPrice(uint id)
        {
            SysPriceVo data = BaseDataMgr.instance.GetSysPriceVos(id);
            return data.diam[0].ToString();
        }

        public override void Update()
        {
            // Also returns while the view is hidden by the exchange or preview buttons, which
            // pauses both the countdown refresh and the effect binding.
            if (null == gameObject || !gameObject.activeSelf)
            {
                return;
            }

            float time = Time.time;

            // Throttle: with prevTime 10.2, a frame at 11.1 (gap 0.9) skips, and a frame at 11.3
            // refreshes and sets prevTime to 11.3.
            if ((time - prevTime) >= 1.0f)
            {
                prevTime = time;

                AutoUpdateCDTime();
            }

            if (_effectPart1Go != null && part1 != null && isopen1)
            {


                // The true argument includes inactive children, so every transform of the effect
                // gets a BindRenderQueueToWidget that targets part1's UIInvisibleWidget;
                // AddMissingComponent reuses an existing one.
                Transform[] trans = _effectPart1Go.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in trans)
                {


                    NGUITools.AddMissingComponent<BindRenderQueueToWidget>(t.gameObject).bindTarget = part1.GetComponent<UIInvisibleWidget>();
                }
                isopen1 = false;
            }

            if (_effectPart2Go != null && part2 != null && isopen2)
            {


                // Same binding for the part2 effect, targeting part2's UIInvisibleWidget.
                Transform[] trans = _effectPart2Go.GetComponentsInChildren<Transform>(true);

                foreach (Transform t in trans)
                {
                    NGUITools.AddMissingComponent<BindRenderQueueToWidget>(t.gameObject).bindTarget = part2.GetComponent<UIInvisibleWidget>();
                }
                isopen2 = false;
            }


        }

        /// <summary>
        /// Redraws both cooldown areas from LuckDrawMode. Diamond has two states: a countdown with
        /// the price, or the free text. Gold has three: a countdown while free draws remain; free
        /// text with "remaining/5" when the cooldown is done; or the plain price with an empty
        /// timer when no free draws are left.
        /// </summary>
        void AutoUpdateCDTime()
        {
            if (Singleton<LuckDrawMode>.Instance.DiamFreeCd > 0)
            {
                // The cooldown is cast to int seconds for TimeUtil.GetTimeHhmmss, then followed by
                // a localized suffix.
                labDiamCd.text = TimeUtil.GetTimeHhmmss((int)Singleton<LuckDrawMode>.Instance.DiamFreeCd) + LanguageManager.GetWord("LuckDrawView_500");

                labDiamOnePrice.text = ColorConst.Color1Text(diamOnePrice);
                btnDiamBuyOne.label.text = textBuyOne;
            }
            else
            {
                labDiamCd.text = LanguageManager.GetWord("LuckDrawView_600");
                labDiamOnePrice.text = ColorConst.BlueText3(LanguageManager.GetWord("LuckDrawView_700"));
                btnDiamBuyOne.label.text = LanguageManager.GetWord("LuckDrawView_700");
            }

            if (Singleton<LuckDrawMode>.Instance.data.goldFreeTimes > 0 && Singleton<LuckDrawMode>.Instance.GoldFreeCd > 0)
            {
                btnGoldBuyOne.label.text = textBuyOne;
                labGoldOnePrice.text = ColorConst.Color1Text(goldOnePrice);
                labGoldCd.text = TimeUtil.GetTimeHhmmss((int)Singleton<LuckDrawMode>.Instance.GoldFreeCd) + LanguageManager.GetWord("LuckDrawView_800");
            }
            else if (Singleton<LuckDrawMode>.Instance.data.goldFreeTimes > 0)
            {
                labGoldOnePrice.text = ColorConst.BlueText3(LanguageManager.GetWord("LuckDrawView_900"));
                // For example, goldFreeTimes 3 with no cooldown shows the localized prefix
                // followed by "：3/5"; the 5 is a fixed denominator in this code.
                labGoldCd.text = LanguageManager.GetWord("LuckDrawView_1000") + "：" + ((uint)Singleton<LuckDrawMode>.Instance.data.goldFreeTimes) + "/" + 5;
                btnGoldBuyOne.label.text = LanguageManager.GetWord("LuckDrawView_900");
            }
            else
            {
                labGoldOnePrice.text = ColorConst.Color1Text(goldOnePrice);
                labGoldCd.text = null;
                btnGoldBuyOne.label.text = textBuyOne;
            }
        }

        /// <summary>
        /// Does nothing while part3 is not active in the hierarchy or before HunXiaInfo has
        /// arrived. It fills the item slots from todayHot, then swaps the weekly trump model only
        /// when weekHot has changed.
        /// </summary>
        void InitHunXiaItem()
        {
            if (!part3.activeInHierarchy || Singleton<LuckDrawMode>.Instance.HunXiaInfo == null)
            {
                return;
            }

            GameObject items = FindChild("part3/items");

            uint[] hots = Singleton<LuckDrawMode>.Instance.HunXiaInfo.todayHot.ToArray();
            for (int i = 0; i < hots.Length; i++)
            {
                // Slots are looked up by child name "0", "1", … matching the index into todayHot,
                // so the items container needs one child per entry.
                ItemContainer item = items.transform.Find(i + "").gameObject.AddMissingComponent<ItemContainer>().initContainer();
                item.setGoods(hots[i], 0, true);
                item.updateGoodsSprite(true);
            }

            if (trump3 != null)
            {
                // Keeps the existing display when it already shows the weekly id, so an update
                // that only changes the daily items does not reload the model.
                if (Singleton<LuckDrawMode>.Instance.HunXiaInfo.weekHot == trump3.GetMeVoByType<TrumpVo>().trumpId)
                {
                    return;
                }

                trump3.Dispose();
                trump3 = null;
            }

            trump3 = loadTrumpModel(Singleton<LuckDrawMode>.Instance.HunXiaInfo.weekHot, FindChild("part3/modelContainer"));
        }

        /// <summary>
        /// Registers a tip on the parent when it has a UIWidgetContainer, then starts an
        /// asynchronous pet display. The callback is set on the vo before CreatePet, so the load
        /// completion reaches onTrumpModelLoadBack. The returned display may not have its model
        /// yet.
        /// </summary>
        PetDisplay loadTrumpModel(uint trumpId, GameObject parent)
        {
            UIWidgetContainer c3 = parent.GetComponent<UIWidgetContainer>();
            if (c3 != null)
            {
                Singleton<TipsManager>.Instance.regisetTipsByTrump(trumpId, parent.GetComponent<UIWidgetContainer>(), PopupRule.A_AutoRule);
            }

            TrumpVo trump_vo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);

            trump_vo.ModelLoadCallBack = delegate (BaseDisplay obj) {
                onTrumpModelLoadBack(obj, parent);
            };

            PetDisplay disp = PetDisplay.CreatePet(trump_vo);

            return disp;
        }

        void onTrumpModelLoadBack(com.elrinia.bases.display.BaseDisplay go, GameObject parent)
        {
            // A load that finishes after the view closed is disposed and not attached.
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            TrumpVo trump_vo = (TrumpVo)go.GetVo();

            go.GoBase.transform.parent = parent.transform;
            go.GoBase.transform.localPosition = new Vector3(0, 0, -100);//模型位置
            Vector3 normalScale = go.GoBase.transform.localScale;
            // Uniform scale from the trump config's model_radio2, and a yaw from show_angle.
            go.GoBase.transform.localScale = new Vector3(trump_vo.SysTrump.model_radio2, trump_vo.SysTrump.model_radio2, trump_vo.SysTrump.model_radio2);
            go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localRotation.x, trump_vo.SysTrump.show_angle, go.GoBase.transform.localRotation.z);

            //消除特效的缩放
            Vector3 vv = go.GoBase.transform.lossyScale;
            // The world scale is read after reparenting and scaling, so it includes every parent;
            // only the x component is used.
            float scale = vv.x;

            ParticleSystem[] systems = go.GoBase.GetComponentsInChildren<ParticleSystem>(true);

            // Each particle system is cleared and stopped before its start size and speed are
            // multiplied by that scale, then replayed; for example, lossyScale.x 0.5 turns a
            // startSize of 2 into 1.
            foreach (ParticleSystem system in systems)
            {
                system.Clear(true);
                system.Stop();
                system.startSize *= scale;
                system.startSpeed *= scale;
                system.Play();
            }
           
            NGUITools.SetLayer(parent, gameObject.layer);

            // Only the first BoxCollider found under the model is disabled.
            BoxCollider bc4 = go.GoBase.GetComponentInChildren<BoxCollider>();
            if (bc4 != null)
            {
                bc4.enabled = false;
            }
        }

        public override void OnReConnect()
        {
            CloseView();
        }

        /// <summary>
        /// GetBackGroundEffect returns early once IsOpened is true, so calling it before
        /// base.OpenView lets a fresh open create the effect, while a repeat OpenView on an open
        /// view skips it.
        /// </summary>
        public override void OpenView()
        {
            Singleton<LuckDrawMode>.Instance.GetHunxiaInfo();
            GetBackGroundEffect();
            base.OpenView();
        }

        void GetBackGroundEffect()
        {
            if (IsOpened)
            {
                return;
            }

            // The callback may run after the view has closed; in that case the effect it delivers
            // is cleared at once instead of being kept.
            EffectMgr.Instance.CreateUIEffect("30038", Vector3.zero, null, true, delegate (GameObject obj)
            {
                _effectBgControler = obj.GetComponent<EffectControler>();

                if (!IsOpened)
                {
                    _effectBgControler.Clear(true);
                    _effectBgControler = null;
                }
            }, false, false, false, false, true, false);
        }

        /// <summary>
        /// If the view is closed, or the part2 effect or its container is missing, any existing
        /// effect is destroyed and nothing is attached. Otherwise the effect is parented under
        /// roleBackground at a fixed offset, with scale and rotation reset, on the Viewport layer.
        /// </summary>
        void TryAddEffect()
        {
            if (!IsOpened || _effectPart2Go == null || roleBackground == null)
            {
                if (_effectPart2Go)
                {
                    UnityEngine.Object.Destroy(_effectPart2Go);
                }

                return;
            }

            _effectPart2Go.transform.parent = roleBackground.transform;
            _effectPart2Go.transform.localPosition = new Vector3(0f, 87.2f, 0f);
            _effectPart2Go.transform.localScale = Vector3.one;
            _effectPart2Go.transform.localRotation = Quaternion.identity;
            NGUITools.SetLayer(_effectPart2Go, LayerMask.NameToLayer("Viewport"));
        }

        /// <summary>
        /// OK handler of the diamond single-draw confirmation; it sends the same DiamOnce request
        /// as the no-zhenbaoquan path.
        /// </summary>
        void OkClickback1()
        {
            Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamOnce);
        }

        /// <summary>
        /// Copies the count from LuckDrawMode and formats the label with goodsName and the count;
        /// it depends on HandleAfterOpenView having set goodsName.
        /// </summary>
        void updateZhenbaoQuan()
        {
            myzhenbaoquan = Singleton<LuckDrawMode>.Instance.Myzhenbaoquan;
            lbl_zhenbaoquan.text = string.Format(LanguageManager.GetWord("LuckDrawView_1300"), this.goodsName, this.myzhenbaoquan);
        }

        #region 加载主角模型,
        /// <summary>
        /// Overwritten in loadWeaponModel from MeVo.instance.job: job 1 gives 10031, job 2 gives
        /// 11031, and any other job gives 12031.
        /// </summary>
        uint weaponId = 10031;			//武器模型ID
        private RoleDisplay RoleModel;
        private GameObject roleBackground;
        /// <summary>
        /// Creates the role display only when none exists or it has no GoBase; LoadRoleCallBack
        /// positions the model once it loads.
        /// </summary>
        private void loadWeaponModel()
        {
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                switch (MeVo.instance.job)
                {
                    case 1:
                        weaponId = 10031;
                        break;
                    case 2:
                        weaponId = 11031;
                        break;

                    default:
                        weaponId = 12031;
                        break;
                }

                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, weaponId, 0, 0, 0, 0, 0, LoadRoleCallBack, 1, false, false);
            }
        }
        /// <summary>
        /// Works on RoleModel rather than on the go argument. It parents the model under
        /// roleBackground and applies per-job position, rotation and scale over the defaults, so
        /// jobs 1 and 3 and the default case keep or replace the 120 scale as listed. It then
        /// disables the cloth collider and leaves only the cloth child named "Bip001" active.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            UnityEngine.Vector3 worldPos = new Vector3(0, 90, -90);
            UnityEngine.Quaternion tc = new Quaternion(11, 260, 320, 0);
            UnityEngine.Vector3 localScale = new Vector3(120, 120, 120);            //主角模型缩放系数

            #region 主角动作
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                switch (MeVo.instance.job)
                {
                    case 1:
                        worldPos = new Vector3(82.8f, 96.8f, -137.5f);
                        tc = Quaternion.Euler(18, 204, 332);
                        break;
                    case 2:
                        worldPos = new Vector3(101.6f, -161.8f, -66);
                        tc = Quaternion.Euler(0, 180f, 0);
                        localScale = new Vector3(250, 250, 250);            //主角模型缩放系数
                        break;
                    case 3:
                        worldPos = new Vector3(-50.4f, 46.7f, -103.9f);
                        tc = Quaternion.Euler(18, 45.8f, 320.4f);
                        localScale = new Vector3(150, 150, 150);            //主角模型缩放系数
                        break;
                    default:
                        break;
                }
                RoleModel.GoBase.transform.localPosition = worldPos;
                RoleModel.GoBase.transform.localRotation = tc;
                RoleModel.GoBase.transform.localScale = localScale;

                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Viewport"));

                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    Transform childTans = RoleModel.GoCloth.transform.GetChild(i);
                    if (childTans.gameObject.name == "Bip001")
                    {
                        childTans.gameObject.SetActive(true);
                    }
                    else
                        childTans.gameObject.SetActive(false);
                }
            }
            #endregion
        }
        #endregion

        #region 加载怪物

        GameObject modelBg = null;
        MonsterDisplay MonModel;
        MonsterDisplay MonModel2;

        /// <summary>
        /// Disposes any previous part1 monster before creating a new one; the callback is set on
        /// the vo first, so completion goes to LoadMonsterCallback.
        /// </summary>
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }

            if (MonModel == null)
            {
                monsterVo.ModelLoadCallBack = delegate (BaseDisplay dp) {
                    LoadMonsterCallback(dp, monsterVo);
                };

                MonModel = MonsterDisplay.CreateMonster(monsterVo);
            }
        }

        private void loadMonsterMode2(MonsterVo monsterVo)
        {
            if (MonModel2 != null)
            {
                MonModel2.Dispose();
                MonModel2 = null;
            }

            if (MonModel2 == null)
            {
                monsterVo.ModelLoadCallBack = delegate (BaseDisplay dp) {
                    LoadMonsterCallback2(dp, monsterVo);
                };

                MonModel2 = MonsterDisplay.CreateMonster(monsterVo);
            }
        }

        /// <summary>
        /// Disposes the display if the view closed during loading. Otherwise it parents MonModel
        /// under modelBg on the Viewport layer with a fixed pose and scale 100, and destroys any
        /// MonsterAiController on its controller object.
        /// </summary>
        void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }

            MonModel.GoBase.transform.parent = modelBg.transform;
            NGUITools.SetLayer(MonModel.GoBase, LayerMask.NameToLayer("Viewport"));

            MonModel.GoBase.transform.localPosition = Vector3.zero;
            MonModel.GoBase.transform.localScale = new Vector3(100, 100, 100);
            MonModel.GoBase.transform.localEulerAngles = new Vector3(20, 50, 20);

            MonsterAiController monAi =
                MonModel.Controller.gameObject.GetComponent<com.elrinia.bases.controller.MonsterAiController>();
            if (null != monAi)
            {
                UnityEngine.Object.Destroy(monAi);
            }
        }

        /// <summary>
        /// Same as LoadMonsterCallback but for MonModel2 under roleBackground, at scale 150 and
        /// turned 180 degrees; it also schedules EffectVptimeEvent 0.1 s later, which
        /// HandleBeforeCloseView cancels by name.
        /// </summary>
        void LoadMonsterCallback2(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }

            MonModel2.GoBase.transform.parent = roleBackground.transform;
            NGUITools.SetLayer(MonModel2.GoBase, LayerMask.NameToLayer("Viewport"));

            MonModel2.GoBase.transform.localPosition = Vector3.zero;
            MonModel2.GoBase.transform.localScale = new Vector3(150, 150, 150);
            MonModel2.GoBase.transform.localEulerAngles = new Vector3(0, 180, 0);

            vp_Timer.In(0.1f, EffectVptimeEvent, null);

            MonsterAiController monAi =
                MonModel2.Controller.gameObject.GetComponent<com.elrinia.bases.controller.MonsterAiController>();
            if (null != monAi)
            {
                UnityEngine.Object.Destroy(monAi);
            }
        }

        void EffectVptimeEvent()
        {
            // Moves MonModel2's child named "400_0" to z -0.15 in its local space.
            Transform rT = NGUITools.FindChild(MonModel2.GoBase, "400_0").transform;
            rT.localPosition = new Vector3(0f, 0f, -0.15f);
        }
        #endregion
    }
}
