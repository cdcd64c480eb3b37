/*
 * Shows a ranking panel built from the first entry of MarryMode.marryRankList: the left side lists
 * ranked pairs and the player's own position, the right side shows the entry's condition caption
 * and up to three reward items, and a label counts down to the entry's end time. On open the view
 * requests rank and reward data from MarryControl, hides itself behind a WaitingView, and fills
 * both sides from cached data. When MarryMode raises its reward update code, DataUpdated shows the
 * view again and rebuilds both sides. Update drives the countdown once per second while time
 * remains. Every member first checks a static XLua DelegateBridge and, when one is set, runs that
 * instead of its C# body.
 */
using Assets.Scripts.com.game.consts;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Waiting;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace com.game.module.Love
{
    public class LoveActivityView : BaseView<LoveActivityView>
    {
        /// <summary>
        /// Left list widgets; the template row lives inside the grid, so it is reused as row 0
        /// rather than kept outside the list.
        /// </summary>
        private UIScrollView leftScrollView;
        private UIGrid leftGrid;
        private GameObject leftItemObj;
        private List<GameObject> leftItemList;

        /// <summary>
        /// Holds exactly three reward slots, item1 to item3, found in Init; updateRightInfo indexes
        /// them 0 to 2.
        /// </summary>
        private List<GameObject> rightRewardList;
        private GameObject rightRewardObj;

        private Button btn_goMarry;
        private Button btn_goProgress;
        private Button btn_goReward;
        private Button btnClose;

        private GameObject processView;
        private Button processBtnClose;

        private UILabel numLabel;
        private UILabel myRankLabel;
        private UILabel rankLabel;
        private UILabel topRankLabel;

        private UILabel timeLabel;

        /// <summary>
        /// Time.time after which Update may tick the countdown again; starting at 0 makes the first
        /// tick happen on the first frame.
        /// </summary>
        private float nextShowTipsTime;
        /// <summary>
        /// Remaining seconds of the event, recomputed by updateLeftInfo and decremented once per
        /// tick; the countdown runs only while it is above 0.
        /// </summary>
        private int nextTime;
        private float nextShowTipsTimeVipValue;

        /// <summary>
        /// One bridge per overridable member; a null bridge means the C# body below runs unchanged.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_get_IsNeedGC;
        private static DelegateBridge __Hotfix0_GC;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_IsShowMoney;
        private static DelegateBridge __Hotfix0_get_NextTime;
        private static DelegateBridge __Hotfix0_set_NextTime;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_Update;
        private static DelegateBridge __Hotfix0_UpdateNextTime;
        private static DelegateBridge __Hotfix0_updateLeftInfo;
        private static DelegateBridge __Hotfix0_updateRightInfo;
        private static DelegateBridge __Hotfix0_HandleBeforeCloseView;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_DataUpdated;
        private static DelegateBridge __Hotfix0_get_nextShowTipsTimeVip;
        private static DelegateBridge __Hotfix0_set_nextShowTipsTimeVip;

        public LoveActivityView()
        {
            // Created before any Init call so Init can append the three reward slots to it.
            rightRewardList = new List<GameObject>();

            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
            }
        }


        public override string url
        {
            get
            {
                DelegateBridge hotfix0_getUrl = __Hotfix0_get_url;
                if (hotfix0_getUrl != null)
                {
                    return hotfix0_getUrl.__Gen_Delegate_Imp35(this);
                }

                // Asset bundle path the base view loads this panel from.
                return "UI/Love/LoveActivityView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                DelegateBridge hotfix0_getIsDestroy = __Hotfix0_get_isDestroy;
                if (hotfix0_getIsDestroy != null)
                {
                    return hotfix0_getIsDestroy.__Gen_Delegate_Imp38(this);
                }

                return true;
            }
        }

        protected override bool IsNeedGC
        {
            get
            {
                DelegateBridge hotfix0_getIsNeedGC = __Hotfix0_get_IsNeedGC;
                if (hotfix0_getIsNeedGC != null)
                {
                    return hotfix0_getIsNeedGC.__Gen_Delegate_Imp38(this);
                }

                return true;
            }
        }

        protected override void GC()
        {
            DelegateBridge hotfix0_gc = __Hotfix0_GC;
            if (hotfix0_gc != null)
            {
                hotfix0_gc.__Gen_Delegate_Imp13(this);
            }
            else
            {
                base.GC();

                // After the base cleanup, clears the main texture of the atlas material behind the
                // left background sprite so the material no longer holds that texture.
                UIAtlas bgAtlas = FindInChild<UISprite>("allBg/bg_di_left").atlas;
                bgAtlas.spriteMaterial.SetTexture("_MainTex", null);
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge hotfix0_getLayerType = __Hotfix0_get_layerType;
                if (hotfix0_getLayerType != null)
                {
                    return hotfix0_getLayerType.__Gen_Delegate_Imp37(this);
                }

                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                DelegateBridge hotfix0_getIsShowMoney = __Hotfix0_get_IsShowMoney;
                if (hotfix0_getIsShowMoney != null)
                {
                    return hotfix0_getIsShowMoney.__Gen_Delegate_Imp38(this);
                }

                return true;
            }
        }

        /// <summary>
        /// Exposes nextTime, but Update and UpdateNextTime use the field directly, so a bridged
        /// getter or setter does not change the countdown itself.
        /// </summary>
        public int NextTime
        {
            get
            {
                DelegateBridge hotfix0_getNextTime = __Hotfix0_get_NextTime;
                if (hotfix0_getNextTime != null)
                {
                    return hotfix0_getNextTime.__Gen_Delegate_Imp60(this);
                }

                return nextTime;
            }
            set
            {
                DelegateBridge hotfix0_setNextTime = __Hotfix0_set_NextTime;
                if (hotfix0_setNextTime != null)
                {
                    hotfix0_setNextTime.__Gen_Delegate_Imp39(this, value);
                    return;
                }

                nextTime = value;
            }
        }


        protected override void Init()
        {
            DelegateBridge hotfix0_init = __Hotfix0_Init;
            if (hotfix0_init != null)
            {
                hotfix0_init.__Gen_Delegate_Imp13(this);
            }
            else
            {
                //左侧 
                leftScrollView = FindInChild<UIScrollView>("leftInfo/leftScrollView");
                // Lookups are by fixed child path; a renamed prefab node makes the matching field
                // null and the later calls on it fail.
                leftGrid = FindInChild<UIGrid>("leftInfo/leftScrollView/Grid");
                leftItemObj = FindChild("leftInfo/leftScrollView/Grid/item");

                processView = FindChild("processView");
                processBtnClose = FindInChild<Button>("processView/btnClose");
                // The close button only hides the progress sub-panel; the whole view stays open.
                processBtnClose.onClick = o =>
                {
                    processView.SetActive(false);
                };

                btn_goMarry = FindInChild<Button>("leftInfo/myRank/btn_get");
                btn_goMarry.onClick = c =>
                {
                    // loveState 0 goes through limit entry 110 and opens the UI guide for it; any
                    // other state goes through entry 111 and auto-walks to NPC 102013. The view
                    // closes only when the check passes.
                    if (MeVo.instance.loveState == 0)
                    {
                        if (OpenLevelLimitManager.CheckOpenState(110, false))
                        {
                            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(110, null);
                            CloseView();
                        }
                        else
                        {
                            // On a failed check, the required level from the SysGuideLimitVo with
                            // the same id is placed between two localized strings in the error
                            // message.
                            SysGuideLimitVo model = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(110u);

                            MessageManager.ShowError(LanguageManager.GetWord("LoveActivityView_100") + model.lvl + LanguageManager.GetWord("LoveActivityView_200"));
                        }
                    }
                    else
                    {
                        if (OpenLevelLimitManager.CheckOpenState(111, false))
                        {
                            AutoRoad.intance.MoveToNpc(102013u, false);
                            CloseView();
                        }
                        else
                        {
                            SysGuideLimitVo model = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(111u);
                            MessageManager.ShowError(LanguageManager.GetWord("LoveActivityView_300")+ model.lvl + LanguageManager.GetWord("LoveActivityView_400"));
                        }
                    }
                };

                btn_goProgress = FindInChild<Button>("rightInfo/btn_process");
                btn_goProgress.onClick = a =>
                {
                    processView.SetActive(true);
                };

                btn_goReward = FindInChild<Button>("rightInfo/btn_get");
                btn_goReward.onClick = p =>
                {
                    // Requests the reward for the current LoveActivityID; the button's enabled
                    // state is not changed here but on the next updateLeftInfo.
                    Singleton<MarryControl>.Instance.GetPartyRankReward(Singleton<MarryMode>.Instance.LoveActivityID);
                };

                btnClose = FindInChild<Button>("btnClose");
                btnClose.onClick = (GameObject o) => { CloseView(); };

                // Stays disabled until updateLeftInfo finds a positive rank and an unclaimed
                // reward.
                btn_goReward.isEnabled = false;

                numLabel = FindInChild<UILabel>("numLabel");
                myRankLabel = FindInChild<UILabel>("leftInfo/myRank/myRankLabel/Label");
                rankLabel = FindInChild<UILabel>("leftInfo/rankLabel");
                topRankLabel = FindInChild<UILabel>("rightInfo/topLabel/Label");

                timeLabel = FindInChild<UILabel>("timeBg/timeLabel");

                // Slots are named item1, item2, item3 in the prefab, hence the i + 1.
                for (int i = 0; i < 3; i++)
                {
                    rightRewardObj = FindChild("rightInfo/item" + (i + 1));
                    rightRewardList.Add(rightRewardObj);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            DelegateBridge hotfix0_handleAfterOpenView = __Hotfix0_HandleAfterOpenView;
            if (hotfix0_handleAfterOpenView != null)
            {
                hotfix0_handleAfterOpenView.__Gen_Delegate_Imp13(this);
                return;
            }

            // Order matters: the two requests go out, then the waiting view covers the screen and
            // this object is hidden until DataUpdated receives the reward code and shows it again.
            Singleton<MarryMode>.Instance.isfirstOpenLoveActivity = false;

            Singleton<MarryControl>.Instance.GetPartyRankInfo();
            Singleton<MarryControl>.Instance.GotPartyRankReward();

            Singleton<WaitingView>.Instance.OpenView();
            gameObject.SetActive(false);

            // Fills the panels from whatever MarryMode already caches; with an empty rank list
            // both methods return early and the reply refills them.
            updateLeftInfo();
            updateRightInfo();
        }

        public override void Update()
        {
            DelegateBridge hotfix0_update = __Hotfix0_Update;
            if (hotfix0_update != null)
            {
                hotfix0_update.__Gen_Delegate_Imp13(this);
                return;
            }

            // Ticks at most once per second: at Time.time 10.3 past the threshold, the next
            // threshold becomes 11.3. Once nextTime reaches 0 no further ticks occur.
            if (Time.time > nextShowTipsTime && nextTime > 0)
            {
                nextShowTipsTime = Time.time + 1f;
                UpdateNextTime();
            }
        }

        // 处理时间倒计时
        private void UpdateNextTime()
        {
            DelegateBridge hotfix0_updateNextTime = __Hotfix0_UpdateNextTime;
            if (hotfix0_updateNextTime != null)
            {
                hotfix0_updateNextTime.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // Example: nextTime 1 becomes 0, the ended text is shown and Update stops calling
                // here because nextTime is no longer above 0.
                nextTime -= 1;
                // 结束条件
                if (nextTime <= 0)
                {
                    // The trailing "[-]" is NGUI's colour-end marker closing the colour opened in
                    // the text before it.
                    timeLabel.text = LanguageManager.GetWord("TitleView_500") + LanguageManager.GetWord("LoveActivityView_500") + "[-]";
                    return;
                }
                // Remaining seconds are formatted by TimeUtil after the same localized prefix used
                // for the ended text.
                timeLabel.text = LanguageManager.GetWord("TitleView_500") + TimeUtil.GetTimeDdHhmmNew1(nextTime);
            }

        }


        public void updateLeftInfo()
        {
            DelegateBridge hotfix0_updateLeftInfo = __Hotfix0_updateLeftInfo;
            if (hotfix0_updateLeftInfo != null)
            {
                hotfix0_updateLeftInfo.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // An empty rank list hides the template row and leaves labels, button and
                // countdown as they were.
                if (Singleton<MarryMode>.Instance.marryRankList.Count == 0)
                {
                    leftItemObj.SetActive(false);
                    return;
                }

                // Only entry 0 of marryRankList is ever read; its list length drives both numLabel
                // and the row loop.
                int count = Singleton<MarryMode>.Instance.marryRankList[0].list.Count;
                numLabel.text = Singleton<MarryMode>.Instance.marryRankList[0].list.Count.ToString();
                myRankLabel.text = Singleton<MarryMode>.Instance.marryRankList[0].myPos.ToString();
                // Entry type 0 picks one rank caption, any other type the other; updateRightInfo
                // makes the same split.
                rankLabel.text = (Singleton<MarryMode>.Instance.marryRankList[0].type == 0) ? LanguageManager.GetWord("LoveActivityView_600") : LanguageManager.GetWord("LoveActivityView_700");

                // Seconds left: endTime 1000 with server Timestamp 400 gives 600. A past endTime
                // gives a negative value, so Update never ticks and the time label keeps its
                // previous text.
                nextTime = (int)(Singleton<MarryMode>.Instance.marryRankList[0].endTime - SystemData.ServerTime.Instance.Timestamp);

                // Enabled when the player has a positive position and LoveActivityID is not yet in
                // ids; disabled at position 0 or when the ID is present. A negative position with
                // the ID absent matches neither branch, and the button keeps its state.
                if (Singleton<MarryMode>.Instance.marryRankList[0].myPos > 0 &&
                    !Singleton<MarryMode>.Instance.ids.Contains(Singleton<MarryMode>.Instance.LoveActivityID))
                {
                    btn_goReward.isEnabled = true;
                }
                else if (Singleton<MarryMode>.Instance.marryRankList[0].myPos == 0 ||
                    Singleton<MarryMode>.Instance.ids.Contains(Singleton<MarryMode>.Instance.LoveActivityID))
                {
                    btn_goReward.isEnabled = false;
                }

                // Runs up to the larger of child count and data count: with 5 children and 3
                // pairs, rows 3 and 4 are hidden; with 2 children and 4 pairs, two clones are
                // added.
                for (int i = 0; i < leftGrid.transform.childCount || i < count; i++)
                {
                    GameObject rowObj = null;
                    if (i < leftGrid.transform.childCount)
                    {
                        rowObj = leftGrid.transform.GetChild(i).gameObject;
                        rowObj.SetActive(true);
                    }
                    else
                    {
                        rowObj = GameObject.Instantiate(leftItemObj);
                        // Reparenting keeps the world transform, so local position and scale are
                        // reset right after to fit the grid.
                        rowObj.transform.parent = leftGrid.transform;
                        rowObj.transform.localPosition = Vector3.zero;
                        rowObj.transform.localScale = Vector3.one;
                    }

                    if (i < count)
                    {
                        // A fresh wrapper per row is enough because marryRankItem holds only
                        // references to the row's widgets.
                        marryRankItem item = new marryRankItem(rowObj);
                        item.SetData(Singleton<MarryMode>.Instance.marryRankList[0].list[i]);
                        item.SetActive(true);
                    }
                    else
                    {
                        rowObj.SetActive(false);
                    }
                }
                // The grid must lay out rows first so the scroll view resets against the final
                // content size.
                leftGrid.Reposition();
                leftScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// 右侧数据更新
        /// </summary>
        public void updateRightInfo()
        {
            DelegateBridge hotfix0_updateRightInfo = __Hotfix0_updateRightInfo;
            if (hotfix0_updateRightInfo != null)
            {
                hotfix0_updateRightInfo.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // With no data, caption and reward slots keep whatever they showed before.
                if (Singleton<MarryMode>.Instance.marryRankList.Count == 0)
                {

                    return;
                }
                // The condition value sits between a type-dependent prefix and a shared suffix.
                topRankLabel.text = (Singleton<MarryMode>.Instance.marryRankList[0].type == 0) ? LanguageManager.GetWord("LoveActivityView_800")+ Singleton<MarryMode>.Instance.marryRankList[0].condition+ LanguageManager.GetWord("LoveActivityView_900") : LanguageManager.GetWord("LoveActivityView_1000") + Singleton<MarryMode>.Instance.marryRankList[0].condition + LanguageManager.GetWord("LoveActivityView_900");

                // Fills only slots that have a reward; when the reward list has fewer than three
                // items, the remaining slots are left as they were.
                for (int i = 0; i < 3; i++)
                {
                    if (i < Singleton<MarryMode>.Instance.marryRankList[0].reward.Count)
                    {
                        PGoodsSimple p = Singleton<MarryMode>.Instance.marryRankList[0].reward[i];
                        // Adds an ItemContainer to the slot, then sets goods id and count and
                        // redraws the icon through it.
                        rightRewardList[i].AddComponent<ItemContainer>().initContainer();
                        rightRewardList[i].GetComponent<ItemContainer>().setGoods(p.id);
                        rightRewardList[i].GetComponent<ItemContainer>().setItemCount(p.count);
                        rightRewardList[i].GetComponent<ItemContainer>().updateGoodsSprite();
                    }
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            DelegateBridge hotfix0_handleBeforeCloseView = __Hotfix0_HandleBeforeCloseView;
            if (hotfix0_handleBeforeCloseView != null)
            {
                hotfix0_handleBeforeCloseView.__Gen_Delegate_Imp13(this);
                return;
            }
        }
        #region DataUpdated

        /// <summary>
        /// Subscribes to MarryMode.dataUpdated; it must be paired with CancelUpdateHandler so a
        /// closed view stops receiving updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            DelegateBridge hotfix0_registerUpdateHandler = __Hotfix0_RegisterUpdateHandler;
            if (hotfix0_registerUpdateHandler != null)
            {
                hotfix0_registerUpdateHandler.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<MarryMode>.Instance.dataUpdated += this.DataUpdated;
            }
        }

        public override void CancelUpdateHandler()
        {
            DelegateBridge hotfix0_cancelUpdateHandler = __Hotfix0_CancelUpdateHandler;
            if (hotfix0_cancelUpdateHandler != null)
            {
                hotfix0_cancelUpdateHandler.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<MarryMode>.Instance.dataUpdated -= this.DataUpdated;
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            DelegateBridge hotfix0_dataUpdated = __Hotfix0_DataUpdated;
            if (hotfix0_dataUpdated != null)
            {
                hotfix0_dataUpdated.__Gen_Delegate_Imp48(this, sender, code);
            }
            else
            {
                // Only the reward code redraws; it also closes the waiting view opened in
                // HandleAfterOpenView and makes this panel visible again.
                if (code == Singleton<MarryMode>.Instance.UPDATE_REWARD_LOVE)
                {
                    Singleton<WaitingView>.Instance.CloseView();
                    gameObject.SetActive(true);
                    updateLeftInfo();
                    updateRightInfo();
                }

                if (code == Singleton<MarryMode>.Instance.UPDATE_RANK_LOVE)
                {
                }
            }
        }


        #endregion






        #region 专属倒计时刷新

        //专属数据刷新
        public float nextShowTipsTimeVip
        {
            // Plain accessor pair over nextShowTipsTimeVipValue unless a bridge is set.
            get
            {
                DelegateBridge hotfix0_getNextShowTipsTimeVip = __Hotfix0_get_nextShowTipsTimeVip;
                if (hotfix0_getNextShowTipsTimeVip != null)
                {
                    return hotfix0_getNextShowTipsTimeVip.__Gen_Delegate_Imp58(this);
                }

                return nextShowTipsTimeVipValue;
            }
            set
            {
                DelegateBridge hotfix0_setNextShowTipsTimeVip = __Hotfix0_set_nextShowTipsTimeVip;
                if (hotfix0_setNextShowTipsTimeVip != null)
                {
                    hotfix0_setNextShowTipsTimeVip.__Gen_Delegate_Imp109(this, value);
                    return;
                }

                nextShowTipsTimeVipValue = value;
            }
        }

        #endregion
    }

    // 传情榜item
    public class marryRankItem
    {
        /// <summary>
        /// One row of the left rank list; the wrapped GameObject owns all these widgets.
        /// </summary>
        private UISprite bg;
        private UILabel noLabel;
        private UILabel serverLabel;

        private UILabel name1;
        private UILabel name2;

        private GameObject gameObj;
        private UILabel marryType;

        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_SetActive;
        private static DelegateBridge __Hotfix0_SetData;
        private static DelegateBridge __Hotfix0_GetthemeAndtype;

        /// <summary>
        /// Finds the row's widgets by name once; the constructor bridge runs after these lookups,
        /// so it sees the fields already filled.
        /// </summary>
        public marryRankItem(GameObject obj)
        {
            gameObj = obj;
            bg = NGUITools.FindInChild<UISprite>(obj, "bg");
            noLabel = NGUITools.FindInChild<UILabel>(obj, "noLabel");
            serverLabel = NGUITools.FindInChild<UILabel>(obj, "serverLabel");

            name1 = NGUITools.FindInChild<UILabel>(obj, "name1");
            name2 = NGUITools.FindInChild<UILabel>(obj, "name2");

            marryType = NGUITools.FindInChild<UILabel>(obj, "marryType");

            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp21(this, obj);
            }
        }

        /// <summary>
        /// Shows or hides the wrapped row object.
        /// </summary>
        public void SetActive(bool isActive)
        {
            DelegateBridge hotfix0_setActive = __Hotfix0_SetActive;
            if (hotfix0_setActive != null)
            {
                hotfix0_setActive.__Gen_Delegate_Imp46(this, isActive);
            }
            else
            {
                gameObj.SetActive(isActive);
            }
        }

        public void SetData(PCustomDataType.PMarryPartyPair goods)
        {
            DelegateBridge hotfix0_setData = __Hotfix0_SetData;
            if (hotfix0_setData != null)
            {
                hotfix0_setData.__Gen_Delegate_Imp21(this, goods);
            }
            else
            {
                // Rows alternate background by rank parity: rank 2 gets liebiaodi1, rank 3 gets
                // liebiaodi2.
                bg.spriteName = (goods.rank % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
                noLabel.text = goods.rank.ToString();
                // Server id followed by a localized suffix.
                serverLabel.text = goods.serverId + LanguageManager.GetWord("LoveActivityView_1200");


                name1.text = goods.nameA;
                name2.text = goods.nameB;

                // The L_aixin child is switched on for every filled row and never switched off
                // here.
                NGUITools.FindChild(gameObj, "L_aixin").SetActive(true);
                // Pair type 2 is drawn orange, every other type red.
                marryType.color = goods.type == 2 ? ColorConst.ORANGE_COLOR : ColorConst.RED_COLOR;
                marryType.text = GetthemeAndtype(goods.theme, goods.type);
            }
        }

        /// <summary>
        /// Concatenates one word for theme 1 to 3 and one for type 1 to 3; other values add
        /// nothing. For example, theme 2 with type 1 gives word 1400 followed by word 1600, and
        /// theme 0 with type 0 gives an empty string.
        /// </summary>
        private string GetthemeAndtype(byte theme, byte type)
        {
            DelegateBridge hotfix0_getthemeAndtype = __Hotfix0_GetthemeAndtype;
            if (hotfix0_getthemeAndtype != null)
            {
                return hotfix0_getthemeAndtype.__Gen_Delegate_Imp705(this, theme, type);
            }

            var result = string.Empty;

            switch (theme)
            {
                case 1:
                    result = LanguageManager.GetWord("LoveActivityView_1300");
                    break;
                case 2:
                    result = LanguageManager.GetWord("LoveActivityView_1400");
                    break;
                case 3:
                    result = LanguageManager.GetWord("LoveActivityView_1500");
                    break;
            }

            switch (type)
            {
                case 1:
                    result += LanguageManager.GetWord("LoveActivityView_1600");
                    break;
                case 2:
                    result += LanguageManager.GetWord("LoveActivityView_1700");
                    break;
                case 3:
                    result += LanguageManager.GetWord("LoveActivityView_1800");
                    break;
            }

            return result;
        }
    }
}
