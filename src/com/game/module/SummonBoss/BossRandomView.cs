/*
 * Drives a summon-boss betting panel: a left list of boss rounds, and a right side that switches
 * between a betting stage (five boss slots, a cycling multiplier and a cost readout) and a result
 * stage (boss model, HP bar, countdown, enter and history buttons, claimable rewards). Opening
 * hides the panel behind a waiting view and asks BossRandomMode for data. The panel becomes
 * visible again only when SetRightUIData runs. Later refreshes arrive through DataUpdated as
 * integer codes, each mapped to a partial redraw. Most state is read from BossRandomMode.Instance,
 * while currentRandomBossInfo and rightInfo hold local copies that several methods re-read before
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.module.SummonBoss;
using UnityEngine;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.game.module.map;
using com.game.module.test;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using com.elrinia.bases.display.character;
using com.game.module.effect;
using com.game.Public.Confirm;
using Com.Game.Module.Manager;
using com.game.module.Chat;
using Com.Game.Module.Tips;
using com.game.vo;
using com.game.data;
using Com.Game.Utils;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.SummonBoss
{
    public class BossRandomView : BaseView<BossRandomView>
    {
        private GameObject leftobj;
        private GameObject btnlistobj;
        private GameObject bossobj;
        private GameObject guessobj;
        private GameObject isGuessOk;
        private GameObject leftItem;
        private GameObject reward_winItem;
        private GameObject reward_failItem;
        private GameObject reward_winObj;
        private GameObject reward_failObj;
        private GameObject winEffect;
        private GameObject failEffect;
        private ItemContainer winItem;
        private ItemContainer failItem;
        private UILabel lbl_wintxt;
        private UILabel lbl_failtxt;
        private UILabel lbl_rewardWin;
        private UILabel lbl_rewardFail;
        private UILabel lbl_winDesc;
        private UILabel lbl_failDesc;
        private GameObject guessingObj;
        private GameObject guessendObj;
        private GameObject rightTxtObj;
        private GameObject rightTitleObj;
        private UIGrid leftGrid;
        private UIScrollView leftScrollview;
        private TweenPlay tplay;
        private bool isTweenShow = false;

        private Button btn_back;
        private Button btn_next;
        private Button btn_guessNum;
        private Button btn_buy;
        private Button btn_GetFail;
        private Button btn_GetWin;

        private UILabel lbl_guessNum;
        private UILabel lbl_money;

        private Button[] btnlist = new Button[4];

        private Button btn_into;
        private Button btn_history;
        private UILabel lbl_bossState;

        private UISlider hp_progress;
        private UILabel bossName;
        private UILabel progress_value;
        private GameObject bossPoint1;
        private GameObject bossPoint2;
        private GameObject bossPoint3;
        private GameObject bossPoint4;
        private GameObject bossPoint5;
        private GameObject bossItem;

        /// <summary>
        /// The five right-side slot anchors, each holding a clone of bossItem made in Init;
        /// SetBossGuessData pairs index i with rightInfo.list_boss[i].
        /// </summary>
        private GameObject[] bossPoints;

        /// <summary>
        /// Left list entries in list order. UpdateLeftItemData indexes this array by boss id minus
        /// one, so ids are expected to run 1..n in list order.
        /// </summary>
        private GameObject[] leftItems;

        private UILabel rightTopTxt;

        private GameObject model;
        private GameObject rewardGo;

        public PCustomDataType.PRandomBoss currentRandomBossInfo;
		public List<PCustomDataType.PRandomBoss> list_ranBoss;
		public RightInfo rightInfo;

		private GameObject diamon;
		private UILabel diamonPrice;

		private MonsterDisplay MonModel;
        GameObject modelBg;

        private uint linshi = 0;    //关注钻石
        private uint bindLinshi = 0;    //绑钻
         
        /// <summary>
        /// True while no boss in the mode's list has betRate above 0. It decides whether key 11
        /// costs go to the separate sum in SetMoney and whether lbl_money is shown.
        /// </summary>
        public bool isFirst = true;
        /// <summary>
        /// Seconds left on the result-stage countdown, taken from rightInfo.boss_time and reduced
        /// by one on each UpdateBossTime tick.
        /// </summary>
        private uint time_end;
        /// <summary>
        /// Passed to every vp_Timer.In call, so the countdown's repeated one-second callbacks share
        /// one handle.
        /// </summary>
        vp_Timer.Handle vp_timeh = new vp_Timer.Handle();
        

        /// <summary>
        /// Identifies the panel, and the rule button also passes it to RulesView to choose which
        /// rules to show.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 74;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Caches every widget by its hierarchy path and wires the buttons. Every later method
        /// assumes these references are set, so the prefab's paths must match the strings used
        /// here.
        /// </summary>
        protected override void Init()
        {
            diamon = FindChild("right/bottom/guessing/diamon");
            diamonPrice = NGUITools.FindInChild<UILabel>(diamon, "num");
            leftobj = FindChild("left/ScrolView/grid");
            leftItem = FindChild("left/ScrolView/grid/btnItem");
            leftGrid = FindInChild<UIGrid>("left/ScrolView/grid");
            leftScrollview = FindInChild<UIScrollView>("left/ScrolView");
            model = FindChild("right/bossinfo/modelContianer");
            //right obj
            guessingObj = FindChild("right/bottom/guessing");
            btn_guessNum = FindInChild<Button>("right/bottom/guessing/guessNum/btn_multiple");
            lbl_guessNum = FindInChild<UILabel>("right/bottom/guessing/guessNum/btn_multiple/label");
            lbl_money = FindInChild<UILabel>("right/bottom/guessing/lblxiaohao/num");
            tplay = FindInChild<TweenPlay>("right/bottom/guessing/guessNum/btn_multiple");

            btn_buy = FindInChild<Button>("right/bottom/guessing/btn_buy");
            btn_buy.onClick = GuessingBuy;
            btn_back = FindInChild<Button>("right/bottom/guessing/guessNum/btn_left");
            btn_back.onClick += SetGuessBackNum;
            btn_next = FindInChild<Button>("right/bottom/guessing/guessNum/btn_right");
            btn_next.onClick += SetGuessNextNum;
            
            guessendObj = FindChild("right/bottom/guessend");
            btn_into = FindInChild<Button>("right/bottom/guessend/btn_into");
            btn_into.onClick = IntoBossMap;
            lbl_bossState = FindInChild<UILabel>("right/bottom/guessend/boss_state");
            btn_history = FindInChild<Button>("right/bottom/guessend/btn_history");
            btn_history.onClick = openHistoryView;
            //领奖
            lbl_wintxt = FindInChild<UILabel>("right/reward/lbl_wintxt");
            rewardGo = FindChild("right/reward");
            reward_winItem = FindChild("right/reward/lbl_wintxt/reward_win");
            winItem = NGUITools.AddMissingComponent<ItemContainer>(reward_winItem);
            winItem.initContainer();
            winItem.setTipsActive(false);
            lbl_winDesc = FindInChild<UILabel>("right/reward/lbl_wintxt/reward_desc");
            btn_GetWin = FindInChild<Button>("right/reward/lbl_wintxt/reward_win");
            reward_winObj = FindChild("right/reward/lbl_wintxt/rewardimg");
            lbl_rewardWin = FindInChild<UILabel>("right/reward/lbl_wintxt/rewardimg/Label");
            winEffect = FindChild("right/reward/lbl_wintxt/reward_win/effect");

            lbl_failtxt = FindInChild<UILabel>("right/reward/lbl_failtxt");
            reward_failItem = FindChild("right/reward/lbl_failtxt/reward_fail");
            failItem = NGUITools.AddMissingComponent<ItemContainer>(reward_failItem);
            failItem.initContainer();
            failItem.setTipsActive(false);
            lbl_failDesc = FindInChild<UILabel>("right/reward/lbl_failtxt/reward_desc");
            btn_GetFail = FindInChild<Button>("right/reward/lbl_failtxt/reward_fail");
            reward_failObj = FindChild("right/reward/lbl_failtxt/rewardimg");
            lbl_rewardFail = FindInChild<UILabel>("right/reward/lbl_failtxt/rewardimg/Label");
            failEffect = FindChild("right/reward/lbl_failtxt/reward_fail/effect");

            bossobj = FindChild("right/bossinfo");
            modelBg = FindChild("right/bossinfo/juesebg");
            hp_progress = FindInChild<UISlider>("right/bossinfo/hp_progress");
            progress_value = FindInChild<UILabel>("right/bossinfo/hp_progress/progress_value");
            bossName = FindInChild<UILabel>("right/bossinfo/bossname");
            isGuessOk = FindChild("right/bossinfo/isOKsprite");

            guessobj = FindChild("right/guessinfo");
            bossPoint1 = FindChild("right/guessinfo/1");
            bossPoint2 = FindChild("right/guessinfo/2");
            bossPoint3 = FindChild("right/guessinfo/3");
            bossPoint4 = FindChild("right/guessinfo/4");
            bossPoint5 = FindChild("right/guessinfo/5");

            bossItem = FindChild("right/guessinfo/bossItem");

            // Gathers the anchors into an array so both the cloning below and SetBossGuessData can
            // loop over them by index.
            bossPoints = new GameObject[]
            {
                bossPoint1,bossPoint2,bossPoint3,bossPoint4,bossPoint5
            };
            for (int i = 0; i < bossPoints.Length; i++)
            {
                // Instantiation appends "(Clone)" to the template name, and SetBossGuessData finds
                // each slot's item by the name "bossItem(Clone)".
                GameObject newBossItem = NGUITools.AddChild(bossPoints[i], bossItem);
                newBossItem.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            // The template is hidden after cloning, so only the five copies are seen.
            bossItem.SetActive(false);

            rightTxtObj = FindChild("right/top/bosstitle");
            rightTopTxt = FindInChild<UILabel>("right/top/bosstitle");

            rightTitleObj = FindChild("right/top/right_title");

            // The handler is on onPress, which reports both press and release, and the state
            // argument is ignored.
            FindInChild<Button>("title_bg/rule").onPress = (go, state ) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };
        }

        /// <summary>
        /// The panel hides itself and shows the waiting view until the server reply reaches
        /// SetRightUIData, which re-activates the panel and closes the waiting view. The left list
        /// is built right away from whatever list the mode already holds.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.gameObject.SetActive(false);
            WaitingView.Instance.OpenView();
            if (ExperienceView.Instance.IsOpened)
            {
                ExperienceView.Instance.gameObject.SetActive(false);
            }
            BossRandomMode.Instance.RequestOpenView();
            UpdateRandomBossInfo();
        }

        /// <summary>
        /// Builds or reuses one left entry per boss and leaves the list empty when there is no
        /// data. An entry is found by the name (i + 1) and then renamed to the boss id, so reuse on
        /// a later call works only while ids equal their 1-based positions.
        /// </summary>
        public void SetLeftItemsData()
        {
            if (list_ranBoss == null || list_ranBoss.Count <= 0)
            {
                return;
            }
            leftItems = new GameObject[list_ranBoss.Count];
            for (int i = 0; i < list_ranBoss.Count; i++)
            {
                GameObject leftitemObj = null;
                // A UnityEngine.Object converts to false when it is null, so a missing child sends
                // the code to the clone branch.
                if (NGUITools.FindChild(leftobj, (i + 1).ToString()))
                {
                    leftitemObj = NGUITools.FindChild(leftobj, (i + 1).ToString());
                }
                else
                {
                    leftitemObj = NGUITools.AddChild(leftobj, leftItem);
                }
                leftitemObj.name = list_ranBoss[i].id.ToString();
                leftItems[i] = leftitemObj;
                BossLeftItem item = new BossLeftItem(leftitemObj, list_ranBoss[i]);
                item.InitItemData(false);
            }
            // Hides the template after the clones are made, so the grid lays out only the real
            // entries.
            leftItem.SetActive(false);
            leftGrid.Reposition();
            leftScrollview.ResetPosition();
        }

        /// <summary>
        /// Redraws one left entry after a code 2 update, using the single boss record the mode
        /// stores for it. The entry is located at leftItems[id - 1], so it needs SetLeftItemsData
        /// to have run with ids starting at 1.
        /// </summary>
        private void UpdateLeftItemData()
        {
            PCustomDataType.PRandomBoss randomBossInfo = BossRandomMode.Instance.leftRandombossinfo;
            if (randomBossInfo != null)
            {
                BossLeftItem item = new BossLeftItem(leftItems[randomBossInfo.id-1], randomBossInfo);
                item.InitItemData(true);
            }
        }

        /// <summary>
        /// Replaces the previewed boss model with a new one for monsterVo. Any earlier display is
        /// disposed first, so only one preview exists at a time.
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
                // The callback runs once the model asset is ready and does the final parenting,
                // positioning and scaling.
                monsterVo.ModelLoadCallBack = (dp) =>
                {
                    this.LoadMonsterCallback(dp, monsterVo);
                };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
                // Provisional parent so the new object sits in the panel before loading finishes;
                // LoadMonsterCallback reparents it under the model container.
                MonModel.GoBase.transform.parent = modelBg.transform;
            }
        }

        /// <summary>
        /// Finishes a loaded boss model. If the panel closed while loading, the display is disposed
        /// instead of being placed.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }
            SysMonsterVo monVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
            display.GoBase.transform.parent = FindChild("right/bossinfo/modelContianer").transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));

            // The per-boss display offsets come from the summon-boss config row of the current
            // round, indexed by the monster's position in rightInfo.list_boss.
            SysSummonBossVo m_Npc = BaseDataMgr.instance.GetDataById<SysSummonBossVo>((uint)currentRandomBossInfo.id);
            List<uint> list_boss = BossRandomMode.Instance.rightInfo.list_boss;
            int[] pos = new int[2];
            // If the monster id is not in list_boss, pos stays {0, 0} and the container goes to
            // the origin.
            for (int i = 0; i < list_boss.Count; i++)
            {
                if(monsterVo.monsterId == list_boss[i])
                {
                    pos = m_Npc.display[i];
                }
            }

            // Moves the whole container rather than the model, which is then zeroed inside it.
            model.transform.localPosition = new Vector3(pos[0],pos[1],0);
            display.GoBase.transform.localPosition = Vector3.zero;
		    // The product equals model_radio on each axis; for example, a model_radio of 120 gives
		    // a scale of 120.
		    display.GoBase.transform.localScale = new Vector3(100f, 100f, 100f) * monVo.model_radio*0.01f;
            display.ChangeDire(3);
            // Removing the AI controller keeps that component from acting on the preview model.
            MonsterAiController aic = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != aic)
            {
                UnityEngine.Object.Destroy(aic);
            }
        }

        /// <summary>
        /// Disposes the preview model after the base teardown so it doesn't outlive the panel.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }

        /// <summary>
        /// Redraws the whole right side from currentRandomBossInfo and rightInfo, then shows the
        /// panel and closes the waiting view. bossState 1 selects the betting stage and 3 marks the
        /// round as ended.
        /// </summary>
        public void SetRightUIData()
        {
            if (currentRandomBossInfo == null)
            {
                return;
            }
            bool isGuess = currentRandomBossInfo.bossState == 1 ? true : false;
            bool isWait = currentRandomBossInfo.bossState == 2 ? true : false;
            bool isEnd = currentRandomBossInfo.bossState == 3;
            bool isStart = (currentRandomBossInfo.bossState != 0 && currentRandomBossInfo.bossState < 3) ? true : false;

            rightTitleObj.SetActive(false);
            rightTxtObj.SetActive(isGuess);
            if (isGuess)
            {
                rightTopTxt.text = ColorConst.Color1Text( LanguageManager.GetWord("BossRandomView_100")) +
                    "[1aba00]" + BossRandomMode.Instance.bossTime.ToString() + "[-]"
                    + ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_200")  + LanguageManager.GetWord("BossRandomView_300"));
            }
            // Draws rewards at multiplier 1 first; SetMoney below redraws them at the mode's
            // current multiplier.
            SetBossRewardInfo(1);
            // The bottom is drawn before the right stage, because ChangeRightState's betting path
            // re-reads currentRandomBossInfo and rightInfo from the mode.
            ChangeBottomState(isGuess, isEnd);
            ChangeRightState(isGuess);

            SetMoney(BossRandomMode.Instance.guessNum, BossRandomMode.Instance.selectBossNum);
            // The hint shows only while nothing has been bet and bornBoss is 0.
            FindChild("right/top/labtxt").SetActive(isFirst && currentRandomBossInfo.bornBoss==0);
            this.gameObject.SetActive(true);
            WaitingView.Instance.CloseView();
        }

        /// <summary>
        /// Fills both reward slots with counts scaled by bit, then redraws the claim state.
        /// </summary>
        private void SetBossRewardInfo(uint bit = 1)
        {
            updateItemInfo(winItem, rightInfo.win_reward, lbl_winDesc,bit);
            updateItemInfo(failItem, rightInfo.fail_reward, lbl_failDesc, bit);
            UpdateRewardState();
        }

        /// <summary>
        /// Shows only the first entry of goods, with its count multiplied by bit, and uses the item
        /// config's use_tips as the description. The goods list must not be empty. For example, 20
        /// of an item at multiplier 3 shows 60.
        /// </summary>
        private void updateItemInfo(ItemContainer item, List<PCustomDataType.PGoodsSimple> goods, UILabel lbl_desc, uint bit=1)
        {
            PCustomDataType.PGoodsSimple goodsInfo = goods[0];

            ItemManager.Instance.InitItem(item, goodsInfo.id, ItemType.BaseGoods, true);
            item.setGoods(goodsInfo.id,0, true);
            item.setItemCount(goodsInfo.count * bit);
            item.transform.localScale = new Vector3(0.9f, 0.9f,0.9f);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsInfo.id);
            lbl_desc.text = itemVo.use_tips;
        }

        private void SetBossInfo()
        {
            bossName.text = BossRandomMode.Instance.bossName;
            UpdateBossHp();
        }

        /// <summary>
        /// boss_hp is read on a scale where 10000 is full. For example, 4567 sets the slider to
        /// 0.4567 and the label to 46%, because N0 rounds 45.67. A value of 0 shows a language text
        /// instead of a percentage.
        /// </summary>
        public void UpdateBossHp()
        {
            if (rightInfo.boss_hp > 0)
            {
                hp_progress.value = rightInfo.boss_hp * 0.0001f;
                progress_value.text = string.Format("{0:N0}", rightInfo.boss_hp * 0.01f) + "%";
            }
            else
            {
                hp_progress.value = 0;
                progress_value.text = LanguageManager.GetWord("BossRandomView_400");
            }
        }

        /// <summary>
        /// In the betting stage it shows the five boss slots. Otherwise it shows the boss panel and
        /// loads a model only when bornBoss is above 0.
        /// </summary>
        private void ChangeRightState(bool isGuess)
        {
            bossobj.SetActive(!isGuess);
            guessobj.SetActive(isGuess);
            if (isGuess)
            {
                SetBossGuessData(false);
            }
            else
            {
                if (currentRandomBossInfo.bornBoss > 0)
                {
                    MonsterVo monVo = new MonsterVo();
                    monVo.Type = 400;
                    monVo.monsterId = Convert.ToUInt32(currentRandomBossInfo.bornBoss);
                    loadMonsterMode(monVo);
                }
                SetBossInfo();
                // The check mark comes from the mode's IsGuessOK, which the reward logic also
                // uses.
                isGuessOk.SetActive( BossRandomMode.Instance.IsGuessOK());
            }
        }

        /// <summary>
        /// Refreshes the five boss slots from the mode's latest data. isAutoUpdate chooses
        /// UpdateBetInfo for a bet refresh (code 3) over a full InitItemData. rightInfo.list_boss
        /// needs at least five entries.
        /// </summary>
        private void SetBossGuessData(bool isAutoUpdate)
        {
            currentRandomBossInfo = BossRandomMode.Instance.CureentRandomBossInfo;
            rightInfo = BossRandomMode.Instance.rightInfo;

            // Once a bet exists, betRate is above 0 and the buy button is locked.
            if(currentRandomBossInfo.betRate > 0)
            {
                btn_buy.label.text = LanguageManager.GetWord("BossRandomView_500");
                btn_buy.isEnabled = false;
            }

            for (int i = 0; i < bossPoints.Length; i++)
            {
                BossRightItem item = new BossRightItem(NGUITools.FindChild(bossPoints[i], "bossItem(Clone)"), bossPoints, rightInfo.list_boss[i], currentRandomBossInfo, rightInfo);
                if (!isAutoUpdate)
                {
                    item.InitItemData();
                }
                else
                {
                    item.UpdateBetInfo();
                }
            }
        }

        /// <summary>
        /// closeOthers is false, so this call itself does not ask for other views to be closed.
        /// </summary>
        private void IntoBossMap(GameObject go)
        {
            MapMode.Instance.changeScene(rightInfo.mapId, closeOthers: false);
        }

        /// <summary>
        /// Switches the bottom area between the betting controls and the result controls. In the
        /// result stage it starts the countdown and enables entry only while restEnterTimes is
        /// above 0 and the round has not ended.
        /// </summary>
        private void ChangeBottomState(bool isGuess, bool isEnd)
        {
            guessendObj.SetActive(!isGuess);
            guessingObj.SetActive(isGuess);
            if (isGuess)
            {
                // Resets the multiplier label to 1 and the cost label to 0; SetMoney, called later
                // from SetRightUIData, overwrites the cost label.
                lbl_guessNum.text = string.Format("[FED600]{0}[-]", "1");
                lbl_money.text = "0";
                if(currentRandomBossInfo.betRate >0)
                {
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_600");
                    btn_buy.isEnabled = false;
                }
                else
                {
                    btn_buy.isEnabled = true;
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_700");
                }
            }
            else
            {
                time_end = rightInfo.boss_time;
                UpdateBossTime();
                // restEnterTimes of 0 or less, or bossState 3, keeps the enter button disabled.
                if (currentRandomBossInfo.restEnterTimes <= 0 || isEnd)
                {
                    btn_into.isEnabled = false;
                }
                else
                {
                    btn_into.isEnabled = true;
                }                
                btn_history.SetActive(BossRandomMode.Instance.ShowBossHistory());
            }
        }
       
        /// <summary>
        /// Sums the first bossNum entries of rightInfo.list_betMoney and scales the sums by the
        /// multiplier bitNum. On the first bet, key 11 amounts go to bindSum and everything else to
        /// mainSum. After that, every amount goes to mainSum. For example, with entries of 50 and
        /// 50 under key 11, bossNum 2, bitNum 3 and isFirst false, mainSum is 100 and linshi is
        /// 300.
        /// </summary>
        public void SetMoney(int bitNum, int bossNum)
        {
            // The reward slots are redrawn at the same multiplier, so reward counts follow the
            // chosen bet size.
            SetBossRewardInfo((uint)bitNum);
            uint mainSum = 0;
            uint bindSum = 0;
            // The loop stops at bossNum, so the costs of the first selected entries are added in
            // list order.
            for (int i = 0; i < rightInfo.list_betMoney.Count; i++)
            {
                if (i < bossNum)
                {
                    PCustomDataType.PKeyValue keyValue = rightInfo.list_betMoney[i];
                    if (keyValue.key == 11 && isFirst)
                    {
                        bindSum += keyValue.val;
                    }
                    else
                    {
                        mainSum += keyValue.val;
                    }                    
                }
                else
                {
                    break;
                }
            }
           
            // On the first bet, one multiplier step of the key 11 cost is free: for example, a
            // bindSum of 50 at multiplier 3 costs 100. At multiplier 0 this would wrap around,
            // because bitNum - 1 is negative before the uint cast.
            bindLinshi = (uint)(isFirst ? bindSum * (bitNum - 1) : bindSum * bitNum);
            // bindLinshi and linshi are kept for GuessingBuy, which builds the confirmation text
            // from them.
            linshi = mainSum * (uint)bitNum;
            
			// The separate cost label is shown only on the first bet, when it can be above 0.
			lbl_money.gameObject.SetActive(isFirst);
            lbl_money.text = bindLinshi.ToString();
            diamonPrice.text = linshi.ToString();
        }

        /// <summary>
        /// Asks for confirmation of the bet cost last computed by SetMoney and sends RequestBet on
        /// OK. With no boss selected, it only shows a message.
        /// </summary>
        private void GuessingBuy(GameObject go)
        {
            if (BossRandomMode.Instance.selectBossNum <= 0)
            {
				MessageManager.Show(LanguageManager.GetWord("BossRandomView_900"));
                return;
            }
            string txt = string.Empty;
			string tips = string.Empty;
            // Each nonzero part is added as green text, and the extra tips line is filled only
            // when the bindLinshi part is shown.
            if (bindLinshi > 0)
            {
                txt += ColorConst.GreenText(string.Format("{0}{1}", bindLinshi, LanguageManager.GetWord("BossRandomView_1900")));
                tips = LanguageManager.GetWord("BossRandomView_2000");
			}
            if (linshi > 0)
            {
                if (txt != string.Empty)
                {
                    // When both parts are shown, a full-width comma separates them.
                    txt += "，";
                }
                txt += ColorConst.GreenText(string.Format("{0}{1}", linshi, LanguageManager.GetWord("BossRandomView_2100")));
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("BossRandomView_2200"),  txt,  tips),
                "OK_CANCEL", () => { BossRandomMode.Instance.RequestBet(); });
        }

        private void SelecteGuessNum(GameObject go)
        {
        }

        /// <summary>
        /// Claim request 1 is bound to the win slot and 2 to the fail slot in UpdateRewardState.
        /// </summary>
        private void GetRewardWin(GameObject go)
        {
            BossRandomMode.Instance.RequestReward(1);
        }

        private void GetReardFail(GameObject go)
        {
            BossRandomMode.Instance.RequestReward(2);
        }

        /// <summary>
        /// Resets both reward slots to tips-only, then enables claiming per rewardState. This
        /// happens only when a bet exists and the round is past the betting stage.
        /// </summary>
        private void UpdateRewardState()
        {
            if (currentRandomBossInfo == null)
            {
                return;
            }

            bool isGuess = currentRandomBossInfo.betRate == 0 ? false : true;

            reward_winObj.SetActive(false);
            reward_failObj.SetActive(false);
            creatRewardEffect(reward_winItem, false);
            creatRewardEffect(reward_failItem, false);
            // By default a slot click only shows item tips; the switch below replaces this with a
            // claim handler where a reward can be claimed.
            btn_GetFail.onClick = OnPopTip;
          
            btn_GetWin.onClick = OnPopTip;

            if (isGuess && currentRandomBossInfo.bossState != 1 )
            {
                switch (currentRandomBossInfo.rewardState)
                {
                    // Only the fail slot can be claimed here, and only with more than one boss
                    // bet. The amount is betRate times the bet count, minus one boss if the guess
                    // was right. For example, betRate 2 and three bosses give 4 if right and 6 if
                    // wrong.
                    case 1:
                        if (currentRandomBossInfo.betBoss.Count - 1 > 0)
                        {
                            creatRewardEffect(reward_failItem, true);
                            reward_failObj.SetActive(true);
                            btn_GetFail.onClick = GetReardFail;
                            if (BossRandomMode.Instance.IsGuessOK())
                            {
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1000"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count-1));
                            }
                            else
                            {
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1100"), currentRandomBossInfo.betRate * currentRandomBossInfo.betBoss.Count );
                            }
                            
                        }                        
                        break;
                    // Only the win slot, and only when the guess was right.
                    case 2:
                        if (BossRandomMode.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            btn_GetWin.onClick = GetRewardWin;
                            reward_winObj.SetActive(true);
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1200"), currentRandomBossInfo.betRate);
                        }
                        
                        break;
                    // A right guess enables the win slot, plus the fail slot for the other bosses
                    // when more than one was bet. A wrong guess enables only the fail slot for
                    // every boss bet.
                    case 0:
                        if (BossRandomMode.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            reward_winObj.SetActive(true);
                            btn_GetWin.onClick = GetRewardWin;
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1300"), currentRandomBossInfo.betRate);
                            if(currentRandomBossInfo.betBoss.Count - 1 > 0)
                            {
                                creatRewardEffect(reward_failItem, true);
                                reward_failObj.SetActive(true);
                                btn_GetFail.onClick = GetReardFail;
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1400"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count - 1));
                            }
                        }
                        else
                        {
                            creatRewardEffect(reward_failItem, true);
                            reward_failObj.SetActive(true);
                            btn_GetFail.onClick = GetReardFail;
                            lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1500"), currentRandomBossInfo.betRate * currentRandomBossInfo.betBoss.Count);
                        }
                        break;
                    default:
                        creatRewardEffect(reward_winItem, false);
                        creatRewardEffect(reward_failItem, false);
                        reward_winObj.SetActive(false);
                        reward_failObj.SetActive(false);
                        break;
                }
            }
        }

        /// <summary>
        /// Shows tips for the item in the clicked slot: equipment opens the equipment tips view,
        /// anything else uses the container's own tips.
        /// </summary>
        private void OnPopTip(GameObject go)
        {
            ItemContainer itemContainer = go.GetComponent<ItemContainer>();
            if (itemContainer != null)
            {
                uint goodId = itemContainer.GoodsId;
                    if (GoodsConst.IsEquip(goodId))
                    {
                        if (itemContainer.GoodsInfo != null)
                        {
                            // Closes any open equipment tips before opening new ones.
                            EquiptTipsView.Instance.CloseView();
                            EquiptTipsView.Instance.OpenViewByVo(itemContainer.GoodsInfo, itemContainer.equiptTipsState, PopupRule.A_AutoRule, container: go, equipPos: itemContainer.equipPos);
                        }
                    }
                    else
                    {
                        itemContainer.ShowGoodsTipsNowManual();
                    }
            }
        }

        /// <summary>
        /// Reloads the boss list from the mode, recomputes isFirst and rebuilds the left list.
        /// </summary>
        private void UpdateRandomBossInfo()
        {
            list_ranBoss = BossRandomMode.Instance.List_RandomBossInfo;
            isFirst = true;
            foreach (PCustomDataType.PRandomBoss itemInfo in BossRandomMode.Instance.List_RandomBossInfo)
            {
                if(itemInfo.betRate > 0)
                {
                    isFirst = false;
                    break;
                }
            }
            FindChild("right/top/labtxt").SetActive(isFirst);
            SetLeftItemsData();
        }

        private void UpdateRightInfo()
        {
            currentRandomBossInfo = BossRandomMode.Instance.CureentRandomBossInfo;
            rightInfo = BossRandomMode.Instance.rightInfo;
            SetRightUIData();
         }

        /// <summary>
        /// Paired with CancelUpdateHandler, so DataUpdated is subscribed only between these calls.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            BossRandomMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            BossRandomMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Codes map to redraws: 4 redraws the right side and re-shows the panel, 2 redraws one
        /// left entry, 3 refreshes bet info and the list, 1 reloads the list and reward state, and
        /// 5 redraws rewards only. Any other code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 4)
            {
                UpdateRightInfo();
            }
            else if (code == 2)
            {
                UpdateLeftItemData();
            }
            else if (code == 3)//下注
            {
                // This refresh also copies the mode's current records into currentRandomBossInfo
                // and rightInfo.
                SetBossGuessData(true);
                UpdateRandomBossInfo();
            }
            else if (code == 1)
            {
                UpdateRandomBossInfo();
                UpdateRewardState();
            }
            else if (code == 5)
            {
                UpdateRewardState();
            }

            
        }

        /// <summary>
        /// Steps the mode's multiplier back through nums, wrapping from the first value to the
        /// last. For example, with nums {1, 2, 5}, going back from 1 gives 5. If guessNum is not in
        /// nums, the value stays the same and only the costs are recomputed.
        /// </summary>
        private void SetGuessBackNum(GameObject go)
        {
            for (int i = 0; i < BossRandomMode.Instance.nums.Length; i++)
            {
                if (BossRandomMode.Instance.nums[i] == BossRandomMode.Instance.guessNum)
                {
                    if (i > 0 )
                    {
                        BossRandomMode.Instance.guessNum = BossRandomMode.Instance.nums[i-1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", BossRandomMode.Instance.guessNum.ToString());
                    }
                    else
                    {
                        BossRandomMode.Instance.guessNum = BossRandomMode.Instance.nums[BossRandomMode.Instance.nums.Length-1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", BossRandomMode.Instance.guessNum.ToString());
                    }
                    break;
                }
            }
            SetMoney(BossRandomMode.Instance.guessNum, BossRandomMode.Instance.selectBossNum);
        }

        /// <summary>
        /// Steps forward through nums, wrapping from the last value to the first. For example, with
        /// {1, 2, 5}, going forward from 5 gives 1. Costs are recomputed afterwards.
        /// </summary>
        private void SetGuessNextNum(GameObject go)
        {
            for (int i = 0; i < BossRandomMode.Instance.nums.Length; i++)
            {
                if (BossRandomMode.Instance.nums[i] == BossRandomMode.Instance.guessNum)
                {
                    if (i < BossRandomMode.Instance.nums.Length-1)
                    {
                        BossRandomMode.Instance.guessNum = BossRandomMode.Instance.nums[i + 1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", BossRandomMode.Instance.guessNum.ToString());
                    }
                    else
                    {
                        BossRandomMode.Instance.guessNum = BossRandomMode.Instance.nums[0];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", BossRandomMode.Instance.guessNum.ToString());
                    }
                    break;
                }
            }
            SetMoney(BossRandomMode.Instance.guessNum, BossRandomMode.Instance.selectBossNum);
        }

        /// <summary>
        /// Counts time_end down once per second and shows it as mm:ss, rescheduling itself until it
        /// reaches 0. Each tick subtracts before it displays, so a start of 125 first shows 02:04.
        /// </summary>
        private void UpdateBossTime()
        {
            if (time_end > 0)
            {
                time_end -= 1;
                uint minute = time_end / 60;
                uint second = time_end % 60;
                lbl_bossState.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_1600")) + ColorConst.RedText(string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second));
                vp_Timer.In(1, UpdateBossTime, vp_timeh);
            }else
            {
                lbl_bossState.text = ColorConst.RedText(LanguageManager.GetWord("BossRandomView_1700"));
            }
           
        }
        /// <summary>
        /// Removes the slot's "effect" child, then, if asked, loads the reward effect
        /// asynchronously and attaches it under that name so the next call finds and replaces it.
        /// </summary>
        private void creatRewardEffect(GameObject parentObj, bool isShowEffect)
        {
            GameObject mobj = NGUITools.FindChild(parentObj, "effect");
            if (mobj != null)
            {
                // Deactivating first hides it at once, since Destroy takes effect later in the
                // frame.
                mobj.SetActive(false);
                UnityEngine.Object.Destroy(mobj);
            }
            if (isShowEffect)
            {
                uint effectId = 30048;
                string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
                AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                {
                    // The load may finish after the panel has closed, and then nothing is
                    // attached.
                    if (!IsOpened)
                    {
                        return;
                    }

                    // Checks again, because another call may have attached an effect while this
                    // load was pending.
                    mobj = NGUITools.FindChild(parentObj, "effect");
                    if (mobj != null)
                    {
                        mobj.SetActive(false);
                        UnityEngine.Object.Destroy(mobj);
                    }
                    if (prefab != null)
                    {
                        GameObject effectGo = UnityEngine.Object.Instantiate(prefab);
                        CommonEffectControler.DoGameObject(effectGo, url);
                        effectGo.SetActive(false);
                        // Later calls find and remove the effect through this name.
                        effectGo.name = "effect";
                        var parentscale = effectGo.transform.localScale;
                        effectGo.transform.parent = parentObj.transform;
                        effectGo.transform.localPosition = Vector3.zero;
                        effectGo.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                        effectGo.transform.localEulerAngles = Vector3.zero;
                        effectGo.SetActive(true);
                    }
                }, null, true);

            }
        }

        /// <summary>
        /// Opens the history view without closing this panel.
        /// </summary>
        private void openHistoryView(GameObject go)
        {
            BossHistoryView.Instance.OpenView();
        }
    }
}
