/*
 * Shows the adventure stage map: a strip of stage buttons with reward chests, an HP bar, a
 * remaining-time label and rule, reward, reset and close buttons. Opening the view hides it and
 * requests adventure info, and UpdateAdventures later makes it visible again and styles each stage
 * from its status. The stages are sorted by id and laid out three to a group. A guide arrow marks
 * the first playable stage or an unclaimed chest, and the scroll view springs to keep the arrow in
 * sight. A static flag lets other code ask for the reset prompt, which Update shows on the first
 * frame the view is active.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Tip;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// Holds references to child widgets found by path in Init; Destroy drops them, but the static
    /// reset flag is not cleared.
    /// </summary>
    public class AdventureMainView : BaseView<AdventureMainView>
    {

        #region   UI 成员变量
        private Button _btn_gz;  //规则
        private Button _btn_jl;  //奖励
        private Button _btn_cz;  //重置

        private Button _closeButton;
        private UILabel _restTimes; //剩余挑战次数



        private GameObject _jt;        // 箭头
        private GameObject _showChest;  // 显示宝箱得到的奖励
        private UILabel _goldText;  // 金币的数量

        private UILabel _remainTimeLabel;


        private UILabel labCurHp;
        private UISlider hpBar;

        private GameObject copysGrid;
        private GameObject scrollViewGrid;
        private UIScrollView mScrollView;


        #endregion   UI 成员变量

        /// <summary>
        /// Called once at the end of the next UpdateAdventures and then set to null, so each
        /// assignment fires at most once.
        /// </summary>
        public EventDelegate.Callback UpdateCallback = null;

        //   -- 延迟1帧 刷新UI
        private static bool isShowReset = false;

        public AdventureMainView() : base()
        {
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        /// <summary>
        /// Runs base.Destroy first, then drops every widget reference so nothing keeps the
        /// destroyed hierarchy alive.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            _btn_gz = null;
            _btn_jl = null;
            _btn_cz = null;

            _closeButton = null;
            _restTimes = null;

            _remainTimeLabel = null;
            _jt = null;
            copysGrid = null;
            scrollViewGrid = null;
            mScrollView = null;
            _showChest = null;
            _goldText = null;

            labCurHp = null;
            hpBar = null;
        }

        ///   -----------------------------------------------------------------
        public void Init()
        {
            // Each widget is looked up by its child path, so renaming a node in the prefab breaks
            // the matching lookup here.
            _btn_gz = FindInChild<Button>("btn_gz");
            _btn_gz.onClick = (GameObject obj) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow((int)ActiveEnum.ActiveFunctionID.Adventure, null);
            };

            _btn_jl = FindInChild<Button>("btn_jl");
            _btn_jl.onClick = (GameObject obj) => {
                MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, (com.game.consts.StoreShopConst.StoreType)(byte)com.game.module.theater.eCS_StoreType.AdventureJiFen);
            };

            _btn_cz = FindInChild<Button>("btn_cz");
            // The reset button goes through the same confirmation dialog that Update opens when
            // ShowReset was requested.
            _btn_cz.onClick = AdventureReset;

            _closeButton = FindInChild<Button>("btn_close");
            _closeButton.onClick = (GameObject obj) =>
            {
                AdventureControl.Instance.CloseAdventureView();
            };
            _restTimes = FindInChild<UILabel>("Background/restTimes");

            _remainTimeLabel = FindInChild<UILabel>("Background/remainTime");

            _jt = FindChild("copys/grid/jtl");

            copysGrid = FindChild("copys/grid");
            scrollViewGrid = FindChild("scrollView/grid");
            mScrollView = FindInChild<UIScrollView>("scrollView");

            // Lets copysGrid follow scrollViewGrid's transform, so the stage buttons move when the
            // scroll content moves.
            NGUITools.AddMissingComponent<FollowGameObject>(copysGrid).To = scrollViewGrid.transform;

            // Sets the arrow sprite bobbing by 20 units, back and forth with easing, each swing
            // lasting 0.5 seconds.
            TweenPosition position = TweenPosition.Begin(FindChild("copys/grid/jtl/sprite"), 0.5f, new Vector3(0,-20));
            position.method = UITweener.Method.EaseInOut;
            position.style = UITweener.Style.PingPong;

            _showChest = FindChild("ShowChest");
            // The chest reward popup starts hidden; ShowChest shows it only while a chest is held
            // down.
            _showChest.SetActive(false);
            _goldText = FindInChild<UILabel>("ShowChest/gold");

            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");
            
        }

        ///   -----------------------------------------------------------------
        #region   Events

        ///   -----------------------------------------------------------------
        private static void AdventureReset(GameObject obj)
        {
            // With a positive price the prompt puts the price between two text pieces; otherwise a
            // price-free prompt is used. In both cases OK calls ApplyAdventureReset and Cancel
            // does nothing. The obj argument is not read, so Update can pass null.
            if (AdventureMode.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_100")+AdventureMode.Instance.Price
                                                    + LanguageManager.GetWord("AdventureMainView_200"), ConfirmView.ConfirmType.OkCancel,
                                                    AdventureMode.Instance.ApplyAdventureReset, LanguageManager.GetWord("AdventureMainView_300"),
                                                    null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("AdventureMainView_400"), ConfirmView.ConfirmType.OkCancel,
                                                    AdventureMode.Instance.ApplyAdventureReset,
                                                    LanguageManager.GetWord("AdventureMainView_500"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        ///   -----------------------------------------------------------------
        public static void ShowReset()
        {
            // Only sets a flag; the dialog itself is opened from Update, which can be deferred
            // until the view's game object is active.
            isShowReset = true;
        }

        ///   -----------------------------------------------------------------
        public override void Update()
        {
            // 重置
            if (isShowReset&&gameObject.activeInHierarchy)
            {
                // The flag is cleared before the check, so one request opens at most one prompt,
                // and none if no reset times are left.
                isShowReset = false;

                if (AdventureMode.Instance.RestTimes > 0)
                {
                    AdventureReset(null);
                }
            }
        }

        #endregion


        protected override void HandleAfterOpenView()
        {
            // Shows the waiting view and hides this view until the info reply is applied;
            // UpdateAdventures turns the game object back on.
            WaitingView.Instance.OpenView();
            gameObject.SetActive(false);
            AdventureMode.Instance.ApplyAdventureInfo();
        }

        ///   -----------------------------------------------------------------
        public void UpdteRestTimes(byte restTimes)
        {
            // Shows the prefix text followed by the count in green, e.g. 2 gives the prefix then
            // "2".
            _restTimes.text = LanguageManager.GetWord("AdventureMainView_600") + com.game.consts.ColorConst.GreenText(restTimes.ToString());
        }
        private void CenterOn(Transform target, Vector3 panelL, Vector3 panelR)
        {
            // The target's offset from the panel centre is measured in panel-local space. Moving
            // the panel by minus that offset brings the target to the centre.
            if (target != null && mScrollView != null && mScrollView.panel != null)
            {
                Vector3 a = (panelL + panelR) * 0.5f;
                Transform c = mScrollView.panel.cachedTransform;
                Vector3 vb = c.InverseTransformPoint(target.position);
                Vector3 vc = c.InverseTransformPoint(a);
                Vector3 vd = vb - vc;
                //画布宽度s0 第一关位置坐标
                GameObject lefttarget = NGUITools.FindChild(scrollViewGrid, "s0");
                //画布宽度s4 最后一关位置坐标
                GameObject righttarget = NGUITools.FindChild(scrollViewGrid, "s4");
                // The right limit puts the panel's centre at its start. The left limit shifts it
                // by the s0-to-s4 distance, less one panel width, so it stops at the last stage.
                // Both nodes must exist under scrollViewGrid.
                Vector3 right = c.parent.InverseTransformPoint(a);
                Vector3 left = c.parent.InverseTransformPoint(a - (righttarget.transform.position - lefttarget.transform.position) + (panelR-panelL));
                Vector3 pos = c.localPosition - vd;
                //边界判断
                if (pos.x < left.x) { pos = left; }
                if (pos.x > right.x) { pos = right; }
                // Only horizontal scrolling is used, so y and z are zeroed before SpringPanel
                // moves the panel with strength 8.
                pos.y = 0;
                pos.z = 0;
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, pos, 8f);   //ScrollViewAutoCenterOn NGUI原生组建
            }
        }
        private void CenterOn(Transform target)
        {
            if (mScrollView != null && mScrollView.panel != null)
            {
                Vector3[] corners = mScrollView.panel.worldCorners;
                Vector3 targetPos = target.position;
                // Recentres only when the target lies outside the panel's left and right edges,
                // less a 0.1 margin. A target already in view leaves the scroll untouched.
                if (targetPos.x > (corners[0].x + 0.1f) && targetPos.x < (corners[2].x - 0.1f))
                {
                }
                else
                {
                    CenterOn(target, corners[0], corners[2]);
                }
            }
        }

        ///   -----------------------------------------------------------------
        /// <summary>
        /// 更新剩余时间
        /// </summary>
        /// <param name="leftSecond"></param>
        public void UpdateRemainTimeValue(uint leftSecond)
        {
            // Calls made before Init or after Destroy find no label and are ignored.
            if (_remainTimeLabel == null)
            {
                return;
            }

            if (leftSecond < 0)
            {
                leftSecond = 0;
            }
            // Shows minutes and seconds, each padded to two digits. For example, 125 gives 125/60
            // = 2 and 125%60 = 5, shown as "02:05". The minutes are not capped, so 6000 shows
            // "100:00".
            var leftMin = leftSecond / 60;
            var secondLeft = leftMin < 10 ? "0" + leftMin : leftMin + string.Empty;
            var minLeft = leftSecond % 60;
            var minuteLeft = minLeft < 10 ? "0" + minLeft : minLeft + string.Empty;
            _remainTimeLabel.text = secondLeft + ":"  + minuteLeft;

           
        }

        /// <summary>
        /// The text shows current over maximum HP, and the slider shows their ratio. For example,
        /// 300 of 1200 shows "300/1200" with a value of 0.25.
        /// </summary>
        public void UpdateHp()
        {
            // The Unity bool conversion skips widgets that were never found or have been
            // destroyed.
            if (labCurHp)
            {
                labCurHp.text = AdventureMode.Instance.CurHp + "/" + MeVo.instance.Hp;
            }
            if (hpBar)
            {
                hpBar.value = (AdventureMode.Instance.CurHp) / ((float)MeVo.instance.Hp);
            }
        }

        ///   -----------------------------------------------------------------
        /// <summary>
        /// 更新冒险
        /// </summary>
        /// <param name="activeAdventures"></param>
        public void UpdateAdventures(List<PAdventureInfo> activeAdventures)
        {
            if (this.gameObject == null)
            {
                return;
            }
            // Reactivates the view hidden by HandleAfterOpenView and refreshes the HP bar before
            // the stages are styled.
            this.gameObject.SetActive(true);
            UpdateHp();

            // The arrow is hidden first and shown again only if a playable stage or an unclaimed
            // chest is found below.
            _jt.SetActive(false);
            // isFirst stays true until the first playable stage or unclaimed chest, so only that
            // one gets the arrow and the enabled fight button.
            bool isFirst = true;
            // Sorting by adventureId makes list position i match stage button i+1, whatever order
            // the server sent.
            activeAdventures.Sort((PAdventureInfo al, PAdventureInfo ar) =>
            {
                return al.adventureId.CompareTo(ar.adventureId);
            });
            // Once one group is locked, isShow stays false for the rest of the loop, so that stage
            // and all later ones are hidden.
            bool isShow = true;

            for (int i = 0; i < activeAdventures.Count; i++)
            {
                var info = activeAdventures[i];
                // Button names are 1-based stage numbers; list entries with no matching button are
                // skipped.
                var copy = FindInChild<Button>(("copys/grid/" + (i + 1)));
                if (copy != null)
                {
                    var chest = NGUITools.FindInChild<Button>(copy.gameObject, "chest");
                    //锁
                    var smallLock = NGUITools.FindChild(copy.gameObject, "Lock");
                    // The lock icon is hidden on every pass and shown again only for stages that
                    // are not yet active.
                    smallLock.SetActive(false);
                    bool isFlag = false;
                    int curNum = i + 1;
                    // Every third stage (3, 6, 9...) is drawn with the larger sprite set and
                    // sizes.
                    if (curNum % 3 == 0)//每隔3个
                    {
                        isFlag = true;
                    }
                    // At the first stage of each new group of three (stage 4, 7, 10...), groupIndex is
                    // the group index, e.g. stage 7 gives 7/3 = 2, so "y2" and "s2" are toggled.
                    // The group opens only if its first stage is cleared or is the current
                    // playable one.
                    if ((i > 0) && (curNum % 3 == 1))//每隔3个
                    {
                        var groupIndex = curNum / 3;
                        GameObject yellowObj = NGUITools.FindChild(copysGrid, "y" + groupIndex);
                        GameObject scrollObj = NGUITools.FindChild(scrollViewGrid, "s" + groupIndex);
                        if (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_DONE_REWARD || (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_CAN_FIGHT && isFirst))
                        {
                            yellowObj.SetActive(false);
                            scrollObj.SetActive(true);
                        }
                        else
                        {
                            isShow = false;
                            yellowObj.SetActive(true);
                            scrollObj.SetActive(false);
                        }

                    }
                    copy.SetActive(isShow);

                    if (isFlag)
                    {
                        copy.background.spriteName = "huangqizi2";//黄
                        chest.background.spriteName = "gboxclose";//黄箱子
                        chest.background.SetDimensions(90, 78);
                        copy.background.SetDimensions(86, 74);
                    }
                    else 
                    {
                        copy.background.spriteName = "hongqizi2";
                        chest.background.spriteName = "boxclose";
                        chest.background.SetDimensions(70, 68);
                        copy.background.SetDimensions(70, 76);
                    }
                    // Chest handlers are cleared on every refresh because they capture this pass's
                    // info; otherwise a stale handler could stay after a status change.
                    chest.onPress = null;
                    chest.onClick = null;

                    // Only the first playable stage can be entered. It gets the arrow and a click
                    // handler with its 1-based index; info and curIndex are per-iteration copies,
                    // so each lambda keeps its own stage.
                    if (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_CAN_FIGHT && isFirst)
                    {
                        _jt.SetActive(true);
                        _jt.transform.position = copy.transform.position;
                        isFirst = false;
                        copy.isEnabled = true;
                        int curIndex = i+1;
                        copy.onClick = (GameObject obj) => { OpenPoints(info,curIndex); };
                        chest.isEnabled = true;
                        chest.onPress = (GameObject obj, bool isPress) => { ShowChest(obj, info, isPress); };
                        //图片正常
                        if (isFlag)
                        {
                            copy.background.spriteName = "huangqizi";//黄
                            copy.background.SetDimensions(86, 74);
                        }
                        else
                        {
                            copy.background.spriteName = "hongqizi";
                            copy.background.SetDimensions(70, 76);
                        }
                    }
                    else if (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_NOT_ACTIVE || 
                                (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_CAN_FIGHT && isFirst == false))
                    {
                        copy.isEnabled = false;
                        chest.isEnabled = true;
                        chest.onPress = (GameObject obj, bool isPress) => { ShowChest(obj, info, isPress); };
                        if (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_NOT_ACTIVE)
                        {
                            if (isFlag)
                            {
                                copy.background.spriteName = "huangqizi";//黄
                                copy.background.SetDimensions(86, 74);
                            }
                            else
                            {
                                copy.background.spriteName = "hongqizi";
                                copy.background.SetDimensions(70, 76);
                            }
                            copy.background.color = Color.white;
                            smallLock.SetActive(true);

                        }
                        if (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_CAN_FIGHT && isFirst == false)
                        {
                            if (isFlag)
                            {
                                copy.background.spriteName = "huangqizi";//黄
                                copy.background.SetDimensions(86, 74);
                            }
                            else
                            {
                                copy.background.spriteName = "hongqizi";
                                copy.background.SetDimensions(70, 76);
                            }
                        }
                    }
                    else if (info.status == (int)ENAdventureStatus.ADVENTURE_STATUS_DONE_REWARD)
                    {
                        // Completed stages stay clickable so their details can be opened again.
                        copy.isEnabled = true;
                        int curIndex = i+1;
                        copy.onClick = (GameObject obj) => { OpenPoints(info,curIndex); };
                        //已完成通关
                        if (info.rewardState == (int)ENPrizeType.PI_PRIZE_STATUS_CLAIMED)
                        {
                            chest.isEnabled = false;
                            chest.background.color = Color.white;
                            if (isFlag)
                            {
                                chest.background.spriteName = "Gboxopen";
                                chest.background.SetDimensions(90, 78);
                            }
                            else
                            {
                                chest.background.spriteName = "boxopen";
                                chest.background.SetDimensions(70, 68);
                            }

                        }
                        else
                        {
                            // Unclaimed rewards move the arrow onto the chest and make it
                            // clickable to claim. This branch does not check isFirst, so a later
                            // unclaimed chest takes the arrow again.
                            _jt.SetActive(true);
                            _jt.transform.position = chest.transform.position;
                            isFirst = false;
                            chest.isEnabled = true;
                            chest.onClick = (GameObject obj) => { OpenChest(info); };
                            if (isFlag)
                            {
                                chest.background.spriteName = "gboxclose2";
                                chest.background.SetDimensions(90, 78);
                            }
                            else
                            {
                                chest.background.spriteName = "boxclose2";
                                chest.background.SetDimensions(70, 68);
                            }
                        }
                    }
                }
            }


            // Scrolls only when the arrow was placed this pass, so the view does not jump when
            // there is nothing to point at.
            if (_jt.activeSelf == true)
            {
                CenterOn(_jt.transform);
            }
            
            if (UpdateCallback != null)
            {
                UpdateCallback();
                UpdateCallback = null;
            }
        }

        ///   -----------------------------------------------------------------
        private void ShowChest(GameObject obj, PAdventureInfo info, bool isPress)
        {
            // Hold-to-preview: pressing shows the popup and releasing hides it.
            if (isPress == false)
            {
                _showChest.SetActive(false);
                return;
            }
            // The gold shown is the stage's gold_reward times OldLevel; for example, 50 and level
            // 10 show 500.
            _goldText.text = (BaseDataMgr.instance.GetAdventure(info.adventureId).gold_reward * AdventureMode.Instance.OldLevel).ToString();
            _showChest.SetActive(true);
            _showChest.transform.position= obj.transform.position;
            //如果越界，则重置位置
            Vector3 vec3 = Vector3.zero;
            var bg= NGUITools.FindInChild<UISprite>(_showChest, "background");
            Vector3 vec3_chest = _showChest.transform.localPosition;
            // A popup right of the parent's origin is moved left by its background width so it
            // stays on screen. One on the left keeps its place.
            if (vec3_chest.x > 0)
            {
                vec3.x = bg.width;
            }
            _showChest.transform.localPosition = _showChest.transform.localPosition- vec3;
        }

        ///   -----------------------------------------------------------------
        private void OpenPoints(PAdventureInfo info,int index)
        {
            // Passes the stage and its 1-based position to the info view before opening it.
            AdventureInfoView.Instance.CurIndex = index;
            AdventureInfoView.Instance.PAdventureInfo = info;
            AdventureInfoView.Instance.OpenView();
        }

        ///   -----------------------------------------------------------------
        private void OpenChest(PAdventureInfo info)
        {
            // Only sends the claim request. The chest changes to claimed on a later
            // UpdateAdventures, once rewardState is claimed.
            AdventureMode.Instance.ApplyAdventureReward(info.adventureId);
        }
    }
}
