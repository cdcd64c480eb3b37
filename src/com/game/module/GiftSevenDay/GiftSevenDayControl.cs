/*
 * Keeps the client-side state of a seven-day gift activity in step with the server and shows one
 * of its reward popups. The control registers handlers for five message IDs, decodes each reply
 * and passes it to the mode singleton; its two send methods ask the server to claim a reward. The
 * mode holds the latest full snapshot in Info and patches it from incremental updates. After each
 * change it raises UPDATE_IINFO or UPDATE_DAILY_REWARD so views can refresh. Every patch method
 * does nothing until OnInfo has stored a snapshot. The tips view lists one reward table row's
 * items for the player's job.
 */
namespace com.game.module.GiftSevenDay
{
    using Proto;
    using PCustomDataType;
    using com.net.interfaces;
    using com.game.consts;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.game.module.SystemData;
    using com.game.module.Experience;
    using com.game.manager;
    using com.game.module.Mall;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Com.Game.Module.CommonNewItemsAlert;
    using UnityEngine;
    using Object = UnityEngine.Object;

    class GiftSevenDayControl : BaseControl<GiftSevenDayControl>
    {
        protected override void NetListener()
        {
            // Every handler decodes a fresh message from the packet stream and forwards it to
            // GiftSevenDayMode, so this control itself keeps no state.
            AppNet.main.addCMD(7487u, Fun_29_63);
            AppNet.main.addCMD(7488u, Fun_29_64);
            AppNet.main.addCMD(7489u, Fun_29_65);
            AppNet.main.addCMD(7490u, Fun_29_66);
            AppNet.main.addCMD(7491u, Fun_29_67);
        }

        private void Fun_29_67(INetData receiveData)
        {
            GiftSevenDayDailyRewardUpdateMsg_29_67 msg = new GiftSevenDayDailyRewardUpdateMsg_29_67();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GiftSevenDayMode>.Instance.UpdateDailyReward(msg);
        }

        public void GetDailyReward(byte days)
        {
            // Only sends the claim request; the mode changes only when the reply reaches Fun_29_66
            // with a zero code.
            MemoryStream ms = Module_29.write_29_66(days);
            AppNet.gameNet.send(ms);
        }

        private void Fun_29_66(INetData receiveData)
        {
            GiftGetSevenDayDailyRewardMsg_29_66 msg = new GiftGetSevenDayDailyRewardMsg_29_66();
            msg.read(receiveData.GetMemoryStream());
            // A non-zero code shows the error and returns early, so local daily reward state stays
            // as it was on a failed claim.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GiftSevenDayMode>.Instance.OnGetDailyReward(msg.days);
        }

        private void Fun_29_65(INetData receiveData)
        {
            GiftSevenDayUpdateMsg_29_65 msg = new GiftSevenDayUpdateMsg_29_65();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GiftSevenDayMode>.Instance.UpdateInfo(msg);
        }

        public void GetReward(ushort id)
        {
            // The claim result comes back through Fun_29_64, which moves the id into the done
            // list.
            MemoryStream ms = Module_29.write_29_64(id);
            AppNet.gameNet.send(ms);
        }

        private void Fun_29_64(INetData receiveData)
        {
            GiftGetSevenDayRewardMsg_29_64 msg = new GiftGetSevenDayRewardMsg_29_64();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GiftSevenDayMode>.Instance.UpdateReward(msg.id);
        }

        private void Fun_29_63(INetData receiveData)
        {
            GiftSevenDayAchieveMsg_29_63 msg = new GiftSevenDayAchieveMsg_29_63();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GiftSevenDayMode>.Instance.OnInfo(msg);
        }
    }

    class GiftSevenDayMode : BaseMode<GiftSevenDayMode>
    {
        public GiftSevenDayMode() { }

        public const byte UPDATE_IINFO = 1;
        public const byte UPDATE_DAILY_REWARD = 2;

        /// <summary>
        /// Set only by OnInfo; the other update methods patch the lists inside this object in
        /// place.
        /// </summary>
        public GiftSevenDayAchieveMsg_29_63 Info
        {
            get;
            private set;
        }

        public RankOpenServerActivityMsg_20_2 msgOpen = new RankOpenServerActivityMsg_20_2();

        public bool isFirstOpen = true;
        /// <summary>
        /// Seven flags, one per activity day, indexed by day minus one; FirstOpenRightList follows
        /// the same layout.
        /// </summary>
        public bool[] FirstOpenLeftList = new bool[] { true, true, true, true, true, true, true };
        public bool[] FirstOpenRightList = new bool[7];
        /// <summary>
        /// Starts at 7 and is recomputed by GetMaxDay when a snapshot arrives; ShowTips hides
        /// pending entries once openDays passes it.
        /// </summary>
        private int MaxDay = 7;

        public List<uint> TophhhdList = new List<uint>();

        public override bool ShowTips
        {
            get
            {
                // True when some group still has reward ids in doList and the current open day
                // lies between the group's type and MaxDay. For example, with openDays 3, a group
                // of type 2 with pending ids counts and one of type 5 does not. isFirstOpen alone
                // also turns the tip on.
                return (Info != null &&
                    Info.list.FindAll(p => {
                        return p.doList.Count > 0 && p.type <= Info.openDays && Info.openDays <= MaxDay;
                    }).Count > 0) || isFirstOpen;
            }
        }

        public bool IsOpen
        {
            get
            {
                // Needs both the level gate for feature 286 and at least one entry in
                // msgOpen.list.
                return OpenLevelLimitManager.CheckOpenState(286, false) && msgOpen.list.Count != 0;
            }
        }

        private void GetMaxDay()
        {
            // Raises MaxDay to the largest first activity_end value in the activity table and then
            // takes one off. Starting from 7 with a largest end of 9, MaxDay becomes 8.
            var ds = BaseDataMgr.instance.GetDataListByType<com.game.data.SysListActivityVo>();
            for (var i = 0; i < ds.Count; ++i)
            {
                if (ds[i].activity_end[0] > MaxDay)
                {
                    MaxDay = (int)ds[i].activity_end[0];
                }
            }
            MaxDay--;
        }

        public void UpdateFirstOpenRightList()
        {
            // Day i, from 1 to 7, matches shop goods whose subType equals i in limited goods list
            // 6; the flag for that day is set if any of those goods costs strictly less than the
            // matching balance.
            for (int i = 1; i < 8; i++)
            {
                var ls = Singleton<MallMode>.Instance.getPlimitgoods(6)
                    .FindAll(p => { return p.subType == i; });

                for (int j = 0; j < ls.Count; j++)
                {
                    // moneyType 1 is checked against bindingDiamond and every other type against
                    // diamond. Flags are only ever set here, never cleared.
                    if (ls[j].moneyType == 1)
                    {
                        if (MeVo.instance.bindingDiamond > ls[j].price)
                        {
                            FirstOpenRightList[i - 1] = true;
                            break;
                        }
                    }
                    else
                    {
                        if (MeVo.instance.diamond > ls[j].price)
                        {
                            FirstOpenRightList[i - 1] = true;
                            break;
                        }
                    }


                }
            }
        }

        private bool getHHHDbyType5()
        {
            if (Info == null) { return false; }
            if (Info.openDays == 0) { return false; }

            // Looks at the flags for days already open, at most the first seven, and returns true
            // at the first one set.
            for (var i = 0; i < Info.openDays; ++i)
            {
                if (i > 6)
                {
                    return false;
                }
                if (FirstOpenRightList[i])
                {
                    return true;
                }
            }
            return false;
        }


        public int GetDayCountDwon(int day)
        {
            if (Info == null)
            {
                return 0;
            }
            // No countdown once more than three days are open.
            if (Info.openDays > 3)
            {
                return 0;
            }
            int timeDay = 24 * 60 * 60;
            // The result is in seconds: whole days between the open day and the target day, plus
            // what is left of the current day on the timestamp's 86400-second boundary. For
            // example, day 3, openDays 1 and a timestamp 3600 seconds past the boundary give
            // 2*86400 + 82800 = 255600.
            int leftDay = (day - Info.openDays) * timeDay;
            leftDay += timeDay - ServerTime.Instance.Timestamp % timeDay;
            return leftDay;
        }

        public void OnInfo(GiftSevenDayAchieveMsg_29_63 msg)
        {
            // Info is stored before IsOpen is read and the events are raised, so listeners read
            // the new snapshot.
            Info = msg;
            Singleton<ExperienceMode>.Instance.UpdateActBtn(286, IsOpen);
            DataUpdateWithParam(UPDATE_IINFO, Info);
            DataUpdateWithParam(UPDATE_DAILY_REWARD, Info);
            GetMaxDay();
        }

        public void UpdateInfo(GiftSevenDayUpdateMsg_29_65 msg)
        {
            if (Info == null) { return; }
            // Groups are keyed by type and subtype. An unknown pair is appended as a new group;
            // otherwise its doList and n are replaced with the message's values.
            var achvie = Info.list.Find(p => { return p.type == msg.type && p.subtype == msg.subtype; });
            if (achvie == null)
            {
                achvie = new PAchieve();
                achvie.type = msg.type;
                achvie.subtype = msg.subtype;
                achvie.doList = msg.doList;
                achvie.n = msg.n;
                Info.list.Add(achvie);
            }
            else
            {
                achvie.doList = msg.doList;
                achvie.n = msg.n;
            }
            DataUpdateWithParam(UPDATE_IINFO, Info);
        }

        public void UpdateDailyReward(GiftSevenDayDailyRewardUpdateMsg_29_67 msg)
        {
            if (Info == null) { return; }
            // Only days already in the snapshot are updated; an unknown day is ignored and raises
            // no event.
            var achvie = Info.dailyReward.Find(p => { return p.day == msg.day; });
            if (achvie == null) { return; }
            achvie.n = msg.n;
            achvie.state = msg.rewardState;
            DataUpdateWithParam(UPDATE_DAILY_REWARD, Info);
        }

        public void UpdateReward(ushort id)
        {
            if (Info == null) { return; }
            // The first group whose doList holds the id moves it to doneList. The reward table row
            // for that id then feeds the new-items alert as pairs of goods id and count, and
            // addComplete(0) ends the batch.
            var achvie = Info.list.Find(p => { return p.doList.Contains(id); });
            if (achvie != null)
            {
                achvie.doList.Remove(id);
                achvie.doneList.Add(id);
                var vo = BaseDataMgr.instance.GetDataById<com.game.data.SysSevenDayVo>(id);
                for (var i = 0; i < vo.reward.Length; ++i)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(vo.reward[i][0], vo.reward[i][1], 1);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                DataUpdateWithParam(UPDATE_IINFO, Info);
            }
        }

        public void OnGetDailyReward(byte days)
        {
            if (Info == null) { return; }
            var achvie = Info.dailyReward.Find(p => { return p.day == days; });
            if (achvie == null) { return; }
            // Written locally after the server confirmed the claim, with the same state field that
            // UpdateDailyReward fills from server messages.
            achvie.state = 2;
            DataUpdateWithParam(UPDATE_DAILY_REWARD, Info);
        }
    }

    class GiftSevenDayTipsView : BaseView<GiftSevenDayTipsView>
    {
        public Button btn_close;
        public UIGrid grid;
        com.game.data.SysSevenDayRewardVo vo;
        public GiftSevenDayTipsView() { }

        /// <summary>
        /// True lets the view be destroyed when closed; each open rebuilds its item list in
        /// HandleAfterOpenView.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override string url
        {
            get
            {
                return "UI/GiftSevenDay/GiftSevenDayTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        public void OpenView(com.game.data.SysSevenDayRewardVo vo, GameObject container, string title)
        {
            // Anchors the popup half a unit to the left of the clicked object; with a null
            // container the position is left unchanged.
            if (container != null)
            {
                SetClickWorldPos(container.transform.position.x - 0.5f, container.transform.position.y);
            }
            // vo and title must be set before base.OpenView, because HandleAfterOpenView reads
            // them.
            this.vo = vo;
            this.title = title;
            base.OpenView();
        }

        protected override void Init()
        {
            // Clicking the mask or the close button closes the view.
            this.FindInChild<UIWidgetContainer>("mask").onClick = e =>
            {
                CloseView();
            };
            btn_close = FindInChild<Button>("btn_close");
            grid = FindInChild<UIGrid>("get/items");
            btn_close.onClick = OnCloseClick;


        }
        string title;
        /// <summary>
        /// The item objects shown by the last open; each open hides them and starts the list again.
        /// </summary>
        List<GameObject> games = new List<GameObject>();
        protected override void HandleAfterOpenView()
        {
            this.FindInChild<UILabel>("huoyue").text = title;
            foreach (GameObject go in games)
            {
                go.SetActive(false);
            }
            games.Clear();
            // Child "0" under get/items is the template. Slots for indexes that already exist are
            // reused, and missing ones are cloned from it under the same parent.
            GameObject itemBase = NGUITools.FindChild(this.gameObject, "get/items/0");
            NGUITools.AddMissingComponent<ItemContainer>(itemBase);

            // The reward table has one row per job, picked with job minus one, so job 1 reads row
            // 0. Each entry is a pair of goods id and count.
            uint[][] rwards = vo.reward[MeVo.instance.job - 1];
            for (int i = 0; i < rwards.Length; i++)
            {
                uint[] prop = rwards[i];
                GameObject itemObj;
                GameObject gameObject = NGUITools.FindChild(this.gameObject, "get/items/" + i);
                ItemContainer itemContainer;
                if (gameObject)
                {
                    itemObj = gameObject;
                    itemContainer = gameObject.GetComponent<ItemContainer>();
                }
                else
                {
                    itemObj = NGUITools.AddChild(itemBase.transform.parent.gameObject, itemBase);
                    itemContainer = NGUITools.AddMissingComponent<ItemContainer>(itemObj);
                }
                // The slot is renamed to its index, so the FindChild lookup by index finds it on
                // the next open.
                itemObj.name = i.ToString();
                itemContainer.initContainer();
                itemContainer.setGoods(prop[0], 0u, true);
                if (GoodsConst.IsEquip(prop[0]))
                {
                    // Equipment items have their expiredicon sprite hidden.
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(itemContainer.gameObject, "expiredicon"), false);
                }
                NGUITools.FindInChild<UILabel>(itemObj, "num").text = prop[1].ToString();
                itemContainer.updateGoodsSprite(true);
                itemObj.SetActive(true);
                games.Add(itemObj);
            }

            // Repositioned after all slots are active, so the grid lays out only the items shown.
            grid.Reposition();
        }

        void OnCloseClick(GameObject obj)
        {
            base.CloseView();
        }
    }
}
