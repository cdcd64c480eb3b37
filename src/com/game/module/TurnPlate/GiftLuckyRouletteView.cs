/*
 * Runs the lucky roulette window: one tab per activity from the mode's infoList, a spinning arrow
 * over ten reward slots, and a pool of twelve log rows. On open it hides itself behind the waiting
 * view, asks the control for the log, and polls again every two seconds; the first code 5 from the
 * mode reveals the window and fills the rows. The spin and pay buttons send open requests through
 * the control. A code 1003 result turns the arrow to the reward's slot, and isPlaying then blocks
 * input until OnRotationEnd logs the reward and opens a reward popup. The selected activity is
 * mirrored into the mode's currRouletteVO through the pvo setter.
 */
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using com.game.module.GetTrumpEffectView;
using com.game.module.GiftLuckyRoulette;
using com.game.sound;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.test;
using com.game.utils;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Waiting;

namespace com.game.module.TurnPlate
{
    public class GiftLuckyRouletteView : BaseView<GiftLuckyRouletteView>
    {

        public override string url { get { return "UI/GiftLuckyRoulette/GiftLuckyRoulette.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }


        public override bool IsShowMoney { get { return true; } }

        public override void CloseView()
        {
            base.CloseView();
        }

        private UILabel lab_activity_time;
        private UILabel lab_activity_explain;
        private UILabel lab_surplus;
        private UILabel btn_openName;
        private UILabel btn_payName;
        private UILabel lbl_linshi1;
        private UILabel lbl_linshi10;
        private UIGrid menu_grid; //活动的目录grid
        private GameObject menuTemplate;

        private Button btn_Pay;
        private Button btn_openOne;
        private Button right_bottom_close;
        private Button wen_btn;

        private UISprite arrow;
        /// <summary>
        /// Multiplier for the ten-spin price label: a price of 50 shows 500.
        /// </summary>
        private const int ITEM_NUM = 10;
        /// <summary>
        /// Nine full turns, added to the slot angle so the arrow spins before it lands.
        /// </summary>
        private const int TURN_ROTATION = 360 * 9;
        /// <summary>
        /// Tab toggles keyed by activity id, filled once in initMenu. Used to switch tabs for a
        /// spin result and to put the tab back during a spin.
        /// </summary>
        private Dictionary<uint, UIToggle> toggleDic = new Dictionary<uint, UIToggle>();
        private UIGrid logGrid;
        private GameObject logTemplate;
        /// <summary>
        /// Fixed pool of twelve rows, created once in initLogItem and reused by UpdateLog.
        /// </summary>
        private List<RouletteRewardLogItem> logItemList = new List<RouletteRewardLogItem>();

        private UIWidgetContainer lab_prompt;

        /// <summary>
        /// Set by TurnToIndex and cleared by OnRotationEnd. While it is set, the close, spin, pay,
        /// prompt and tab actions are ignored, and no log request is sent.
        /// </summary>
        private bool isPlaying;

        private PCustomDataType.PLuckyRoulette _pvo;
        /// <summary>
        /// The setter writes the mode's currRouletteVO as well, so readers of the mode see the same
        /// activity as the window.
        /// </summary>
        private PCustomDataType.PLuckyRoulette pvo
        {
            get { return _pvo; }
            set
            {
                _pvo = value;
                Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = _pvo;
                
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject e) =>
            {
                // Close is ignored while the arrow is spinning.
                if (isPlaying)
                {
                    return;
                }
                CloseView();
            };

            menu_grid = this.FindInChild<UIGrid>("menu_grid");
            menuTemplate = FindChild("menu_grid/btn_menu");

            arrow = this.FindInChild<UISprite>("arrow");

            lab_activity_time = this.FindInChild<UILabel>("right_bottom/lab_activity_time");
            lab_activity_explain = this.FindInChild<UILabel>("right_bottom/lab_activity_explain");
            btn_Pay = this.FindInChild<Button>("btn_Pay");
            btn_payName = this.FindInChild<UILabel>("btn_Pay/label");
            btn_openOne = this.FindInChild<Button>("btn_openOne");
            right_bottom_close = this.FindInChild<Button>("right_bottom/btn_close");
            // The right_bottom explanation panel is hidden by its own close button and shown by
            // the "wen" button.
            right_bottom_close.onClick = On_right_bottom_close;
            wen_btn = this.FindInChild<Button>("wen");
            wen_btn.onClick = On_wen_btn;
            btn_openName = this.FindInChild<UILabel>("btn_openOne/label");
            lab_surplus = this.FindInChild<UILabel>("lab_surplus");
            logGrid = this.FindInChild<UIGrid>("right_up/logGrid");
            logTemplate = FindChild("right_up/logGrid/logItem");
            lbl_linshi1 = this.FindInChild<UILabel>("1_lsxiaohao");
            // Both price labels start hidden; updateSurplusLab shows them only for type 4
            // activities.
            lbl_linshi1.gameObject.SetActive(false);
            lbl_linshi10 = this.FindInChild<UILabel>("10_lsxiaohao");
            lbl_linshi10.gameObject.SetActive(false);
            lab_prompt = this.FindInChild<UIWidgetContainer>("lab_prompt");
            lab_prompt.onClick = OnShowPrompt;

            btn_openOne.onClick = OnTurn;
            btn_Pay.onClick = Pay;
            // initMenu runs after every lookup above, because selecting its starting tab can reach
            // SelectActivity, which writes these labels.
            initMenu();
            initLogItem();


            // Moves any rewards already cached in the mode into the log and empties the cache.
            AddRewardListLog();
        }

        private void On_right_bottom_close(GameObject go)
        {
            FindChild("right_bottom").gameObject.SetActive(false);
        }
        private void On_wen_btn(GameObject go)
        {
            FindChild("right_bottom").gameObject.SetActive(true);
        }

        private void initLogItem()
        {
            // Twelve rows are made once and stay hidden until log data arrives; UpdateLog shows at
            // most twelve entries.
            for (int i = 0; i < 12; i++)
            {
                RouletteRewardLogItem item = new RouletteRewardLogItem();
                GameObject go = NGUITools.AddChild(logGrid.gameObject, logTemplate);
                item.buildView(go);
                logItemList.Add(item);

                go.SetActive(false);
            }
            logGrid.Reposition();
        }

        protected override void HandleAfterOpenView()
        {
            // Subscription matched by the unsubscribe in HandleBeforeCloseView.
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam += OnDataUpdateParam;
            GiftLuckyRouletteGetLog();

            // The window stays hidden behind the waiting view until the first log reply, code 5,
            // activates it again.
            gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView();

            // vp_Timer repeats the log request every two seconds for 100000000 iterations.
            // HandleBeforeCloseView cancels it by the method's name.
            vp_Timer.In(2f, GiftLuckyRouletteGetLog, 100000000);
        }

        void GiftLuckyRouletteGetLog()
        {
            if (isPlaying)
            {
                return; 
            }
            Singleton<GiftLuckyRouletteControl>.Instance.GetLog();
        }
        protected override void HandleBeforeCloseView()
        {
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam -= OnDataUpdateParam;
            // Also stops the mode's own random log interval, so nothing keeps running once the
            // window closes.
            Singleton<GiftLuckyRouletteMode>.Instance.StopRandomLogInterval();
            vp_Timer.CancelAll("GiftLuckyRouletteGetLog");
        }

        /// <summary>
        /// Mode codes: 1002 refreshes counts and labels, 1003 delivers a spin result, 1004
        /// refreshes the reward log, 5 delivers log data, and 6 asks for the log again.
        /// </summary>
        private void OnDataUpdateParam(object sender, int code, object param)
        {
            //更新 活动奖励
            //移动，最终落到奖励上
            switch (code)
            {
                case 1002:
                {
                    updateSurplusLab();
                }

                    break;
                case 1003:
                    // A result that arrives mid-spin is only written to the log; it is not
                    // animated.
                    if (isPlaying)
                    {
                        //缓存不显示
                        AddRewardListLog();
                        return;
                    }
                    GiftLuckyRouletteOpenMsg_29_36 reward = Singleton<GiftLuckyRouletteMode>.Instance.GetNextReward();

                    // Selects the tab of the reward's activity when it differs from the activity
                    // on show.
                    if (reward.id != pvo.id)
                    {
                        toggleDic[reward.id].value = true;
                    }

                    // The slot index is looked up in the current activity's reward list by goods
                    // id and count. TurnToIndex then sets isPlaying.
                    int index = Singleton<GiftLuckyRouletteMode>.Instance.getRewardIndexById(pvo, reward.goodsid, reward.num);
                    TurnToIndex(index);

                    AddRewardListLog();
                    break;
                case 1004:
                    UpdateRewardLog();
                    break;
                case 5:
                    // Only the first reply after opening finds the window inactive, so the waiting
                    // view is closed once.
                    if (gameObject != null && gameObject.activeSelf == false)
                    {
                        gameObject.SetActive(true);
                        Singleton<WaitingView>.Instance.CloseView();
                    }
                    UpdateLog();
                    break;
                case 6:
                    GiftLuckyRouletteGetLog();
                    break;
            }
        }
        private void UpdateLog()
        {
            // Returns with the rows unchanged when nothing is selected, or the mode holds no log
            // list for the selected id.
            if (pvo == null)
            {
                return;
            }
            if (!Singleton<GiftLuckyRouletteMode>.Instance.dicLog.ContainsKey(pvo.id))
            {
                return;
            }
            List<PCustomDataType.PLuckyRouletteLog> list = Singleton<GiftLuckyRouletteMode>.Instance.dicLog[pvo.id];
            if (list == null)
            {
                return;
            }

            //发送获取游园记录 回调
            for (int i = 0; i < 12; i++)
            {
                RouletteRewardLogItem vo = logItemList[i];
                if (i < list.Count)
                {
                    vo.setInfo(list[i]);
                    vo.Show();
                }
                else
                {
                    vo.Hide();
                }
                    
            }
            logGrid.Reposition();
        }
        private void AddRewardListLog()
        {
            // Each cached reward is logged under the local player's name. If its showid is in the
            // SysTrumpVo table, goodsid and num are logged; otherwise showid and shownum.
            foreach (GiftLuckyRouletteOpenMsg_29_36 reward in Singleton<GiftLuckyRouletteMode>.Instance.rewardList)
            {
                SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(reward.showid);

                if (trumpVo != null)
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.goodsid, reward.num);
                }
                else
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.showid, reward.shownum);
                }
            }
            UpdateRewardLog();
            //清理缓存
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Clear();
        }

        private void initMenu()
        {
            List<PCustomDataType.PLuckyRoulette> infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            for (int i = 0; i < infoList.Count; i++)
            {
                PCustomDataType.PLuckyRoulette pvo = infoList[i];
                GameObject itemObj = NGUITools.AddChild(menu_grid.gameObject, menuTemplate);
                UIToggle toggle = itemObj.GetComponent<UIToggle>();
                toggle.SetActive(true);
                UILabel label = toggle.FindInChild<UILabel>("background/label");

                label.text = pvo.name;

                UILabel label2 = toggle.FindInChild<UILabel>("hightlight/label");
                label2.text = pvo.name;

                toggle.onStateChange = (bool state) =>
                {

                    if (state)
                    {
                        if (isPlaying)
                        {
                            // During a spin, the spinning activity's tab is checked again so the
                            // selection cannot move.
                            toggleDic[this.pvo.id].value = true;
                            return;
                        }
                        // The closure uses the loop's own pvo, so each tab selects its own
                        // activity.
                        SelectActivity(pvo);
                    }
                };
                toggleDic.Add(pvo.id, toggle);
                if (i == (infoList.Count - 1))
                {
                    // Only the last tab shows its "xiashengzi" child.
                    toggle.FindChild("xiashengzi").gameObject.SetActive(true);
                }
            }
            // infoList must not be empty. With two or more activities the second one is selected
            // first; otherwise the only one is.
            PCustomDataType.PLuckyRoulette select = infoList[0];
            if (infoList.Count > 1)
            {
                select = infoList[1];
            }
            // Writes the mode directly; this.pvo is set later, when SelectActivity runs.
            Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = select;
            toggleDic[select.id].value = true;
            menu_grid.Reposition();
        }

        private void SelectActivity(PCustomDataType.PLuckyRoulette pvo)
        {
            // Reference comparison, so selecting the same object again does no work.
            if (this.pvo == pvo)
            {
                //重复点击
                return;
            }
            this.pvo = pvo;

            // Asks for the log of the newly selected activity.
            GiftLuckyRouletteGetLog();

            if (pvo.startTime == 0 && pvo.endTime == 0)
            {
                //永久
                lab_activity_time.text = LanguageManager.GetWord("GiftLuckyRouletteView_100");
            }
            else
            {
                // A timed activity shows its start and end as formatted dates.
                lab_activity_time.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_200"),
                    TimeUtil.GetTimeYyyymmdd2(pvo.startTime), TimeUtil.GetTimeYyyymmdd2(pvo.endTime));
            }

            lab_activity_explain.text = pvo.desc;
            updateSurplusLab();

            resetItems(pvo.reward);
        }
        /// <summary>
        /// Count text priority: free spins first, then the unlimited text when limit is 0,
        /// otherwise count and sum. Button labels follow: other types offer the ten-spin label once
        /// count reaches 10, and type 4 shows diamond prices.
        /// </summary>
        private void updateSurplusLab()
        {
            //免费 活动  限制次数不为0
            if (pvo.free>0)
            {
                lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1200") + pvo.free;
            }
            else if (pvo.limit == 0)
            {
                //无限
                lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1300");
            }
            else
            {
                //不是无限
                lab_surplus.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
            }
            if (pvo.type != 4)
            {
                lbl_linshi1.gameObject.SetActive(false);
                lbl_linshi10.gameObject.SetActive(false);
                if (pvo.count >= 10)
                {

                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_700");
                }
                else
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_800");
                }
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_900");
            }
            else
            {
                // The single price is shown only when no free spins remain; the ten-spin price is
                // always shown.
                lbl_linshi1.gameObject.SetActive(pvo.free == 0);
                lbl_linshi1.text =pvo.price.ToString();
                lbl_linshi10.gameObject.SetActive(true);
                lbl_linshi10.text = (pvo.price * ITEM_NUM).ToString();
                btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1000");
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1100");
            }

            UpdateTabRedPoint();
            
        }

        private void UpdateTabRedPoint()
        {
            List<PCustomDataType.PLuckyRoulette> infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            foreach (PCustomDataType.PLuckyRoulette pvo in infoList)
            {
                var red = toggleDic[pvo.id].FindInChild<UISprite>("tips");
                // A tab's red dot shows when it has spins left on a non-type-4 activity, or any
                // free spins. The selected tab's dot is hidden below.
                NGUITools.SetActive(red, (pvo.count > 0 && pvo.type != 4) || pvo.free>0);

                //当前点击的 隐藏红点
                if (this.pvo != null)
                {
                    if (pvo.id.Equals(this.pvo.id))
                    {
                        NGUITools.SetActive(red, false);
                    }
                }
            }
        }

        private void resetItems(List<PCustomDataType.PGoodsSimple> reward)
        {
            // Walks rewards from last to first; reward i fills the child items/reward_i.
            // AddMissingComponent reuses an existing container when the tab changes.
            int index = reward.Count;
            while (--index > -1)
            {
                PCustomDataType.PGoodsSimple simple = reward[index];
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/reward_" + index)).initContainer();
                itemContainer.setGoods(simple.id, 0, true);
                itemContainer.SetBind(simple.bind);
                itemContainer.updateGoodsSprite(true);
                itemContainer.setItemCount(simple.count, true);
                
            }
        }

        private void OnTurn(GameObject go)
        {
            if (pvo == null) return;
            if (isPlaying)
            {
                //旋转中 不能点击
                return;
            }
            // Non-type-4 activities: with no count and no free spin a message is shown; ten or
            // more spins send the ten-spin request; otherwise a single request is sent and the
            // button is disabled until OnRotationEnd.
            if (pvo.type != 4)
            { 
                if (pvo.count == 0 && pvo.free==0)
                {
                    MessageManager.Show(LanguageManager.GetWord("GiftLuckyRouletteView_400"));
                }
                else
                {
                    if (pvo.count >= 10)
                    {
                        Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
                    }
                    else
                    {
                        Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                        btn_openOne.isEnabled = false;
                    }
                }
            }
            else
            {
                // Type 4 always sends a single request; the button is disabled only when the
                // player's diamonds cover the price.
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < pvo.price)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                }
                else
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    btn_openOne.isEnabled = false;
                }
            }
        }

        private void TurnToIndex(int index)
        {
            isPlaying = true;
            // Each slot spans 36 degrees. For index 3 the target z is -(3240 + 108) = -3348.
            float itemAngle = 360f / 10;
            float angle = itemAngle * index;
            Vector3 target = new Vector3(0, 0, (TURN_ROTATION + angle) * -1);
            Hashtable args = new Hashtable();
            args.Add("time", 5f);
            args.Add("rotation", target);
            // The callback runs after the five-second ease-out and clears isPlaying.
            args.Add("oncomplete", new System.Action(OnRotationEnd));
            args.Add("easeType", iTween.EaseType.easeOutCubic);

            iTween.RotateTo(arrow.gameObject, args);
            SoundMgr.Instance.PlayUIAudio("3026", 0, false);
        }
        private void OnRotationEnd()
        {
            // Stops the spin sound started in TurnToIndex and unlocks the window before the reward
            // is handled.
            SoundMgr.Instance.Stop("3026");
            isPlaying = false;
            btn_openOne.isEnabled = true;
            // Reads the mode's currReward, not the reward passed to TurnToIndex.
            GiftLuckyRouletteOpenMsg_29_36 reward = Singleton<GiftLuckyRouletteMode>.Instance.currReward;
            SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(reward.showid);

            // A reward found in the SysTrumpVo table is logged by goodsid and opens the treasure
            // view. Any other is logged by showid, triggers a log request and shows the new-item
            // alert.
            if (trumpVo != null)
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.goodsid, reward.num);
                UpdateRewardLog();

				Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(trumpVo.id);
            }
            else
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.showid, reward.shownum);
                UpdateRewardLog();
                GiftLuckyRouletteGetLog();
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(reward.showid, reward.shownum);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            }
        }

        //回调
        private void OnShowPrompt(GameObject go)
        {
            if (pvo == null) return;
            if (isPlaying)
            {
                //旋转中 不能点击
                return;
            }
            // Shows the selected activity's sweetPrompt text in the rules window.
            RulesView.instance.ShowWindow(LanguageManager.GetWord("GiftLuckyRouletteView_600"), pvo.sweetPrompt, null);
        }

        public void UpdateRewardLog()
        {

        }


        public override void Destroy()
        {
            toggleDic.Clear();
            logItemList.Clear();
            // Clears the backing field directly, so the mode's currRouletteVO is not reset by the
            // setter.
            _pvo = null;
            base.Destroy();
        }

        /// <summary>
        /// Time of the last accepted pay click, used for the 1.5-second throttle.
        /// </summary>
        private float lastTime = 0;
        private void Pay(GameObject go)
        {
            // Clicks within 1.5 seconds of the last accepted one are dropped. Dropped clicks do
            // not move lastTime.
            if (Time.time - lastTime < 1.5f)
            {
                return;
            }
            if (isPlaying)
            {
                //旋转中 不能点击
                return;
            }
            // Non-type-4 activities open UI guide 41; type 4 sends the ten-spin request.
            if (pvo.type != 4)
            {
                
                UIGuideConst.openByUIGuideID(41, null);
            }
            else
            {
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
            }
            lastTime = Time.time;
        }
    }
}
