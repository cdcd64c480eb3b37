/*
 * Keeps the client-side state for the lover relationship and the personal zone. This state covers
 * zone messages and logs, love logs, claimed reward ids, mount ids, the lover call count, message
 * paging, city and sex. Handler methods store or merge data from server messages, then pass an
 * UPDATE_* code, sometimes with a value, to DataUpdate or DataUpdateWithParam. Incoming love
 * requests are queued, and ShowLoveReq shows pending notices one per call; ResetConfirm puts a
 * notice back if its dialog is still open. Reward tips are recomputed by comparing the lover's
 * intimacy from the friend list with the SysLoveRewardVo table. Confirm dialogs pass the player's
 * choices on to LoveControl.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.Baby;
using com.game.module.map;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Message;
using Com.Game.Utils;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game;
using com.game.vo;
using com.game.module.test;
using com.game.module.Love;
using Com.Game.Module.Friend;
using UnityEngine;
using Proto;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveMode : BaseMode<LoveMode>
    {
        /// <summary>
        /// Result of getRewardGetStatus: geted when the reward id is already in intimateRewardlist,
        /// canGet when intimacy reaches the row's threshold, cannotGet otherwise.
        /// </summary>
        public enum GetStatus
        {
            geted,
            canGet,
            cannotGet
        }

        public enum ZoneLogType
        {
            Visit = 1,
            Like = 2,
            SayLove = 3
        };

        /// <summary>
        /// UpdateSex casts a raw byte to this type without checking it, so a byte outside 0 to 2
        /// gives an unnamed enum value.
        /// </summary>
        public enum ZoneSex
        {
            Not = 0,
            Male = 1,
            Female = 2
        }

        public const int SHOW_TYPE_SHARE = 1;
        public const int SHOW_TYPE_PHOTO = 2;

        /// <summary>
        /// Codes passed to DataUpdate and DataUpdateWithParam to say which part of the state
        /// changed; the methods that carry a value name it next to the call.
        /// </summary>
        public const int UPDATE_INFO = 0;
        public const int UPDATE_MESSAGE = 1;
        public const int UPDATE_POPULARITY = 2;
        public const int UPDATE_GIFT = 3;
        public const int UPDATE_SIGN = 4;
        public const int UPDATE_REQ_LOVE = 5;
        public const int UPDATE_LOVE_LOG = 6;
        public const byte UPDATE_DEL_MSG = 7;
        public const byte UPDATE_SET_FRILIMIT = 8;
        public const int UPDATE_INTIMATE_REWARD = 12;
        public const int UPDATE_INTIMATE_REWARD_SUCCED = 13;

        public const int UPDATE_CALLCOUNT = 17;
        public const int UPDATE_MOUNT_INFO = 18;
        public const int UPDATE_MOUNT = 19;
        public const byte UPDATE_ZONE_LOG = 20;
        public const byte UPDATE_CITY = 21;
        public const byte UPDATE_SEX = 22;
        public const int UPDATE_REWARD = 23;
        /// <summary>
        /// Zone messages: the unpaged UpdateMsg puts new messages in front, the paged UpdateMsg
        /// appends after existing ones, and DelMsg removes one by id.
        /// </summary>
        public List<PZoneMessage> listMsg = new List<PZoneMessage>();
        public List<PLoveLog> listLog = new List<PLoveLog>();
        /// <summary>
        /// Claimed intimacy reward ids, merged without duplicates; read by getRewardGetStatus and
        /// CanUseCallLover.
        /// </summary>
        public List<byte> intimateRewardlist = new List<byte>();
        /// <summary>
        /// Claimed love reward ids; UpdateLoveReward replaces the whole list with the caller's
        /// list, which is why IsGetReward checks for null.
        /// </summary>
        public List<byte> rewardlist = new List<byte>();

        /// <summary>
        /// Holds the city string last set by UpdateCity.
        /// </summary>
        public string constName = string.Empty;
        /// <summary>
        /// On its own this makes ShowTips true, even when the player has no lover.
        /// </summary>
        public bool ZoneMsgTip = false;

        /// <summary>
        /// Stays null until the first UpdateZoneLog.
        /// </summary>
        private List<PZoneLog> mlistZoneLog;
        public List<PZoneLog> listZoneLog
        {
            get { return mlistZoneLog; }
            private set { mlistZoneLog = value; }
        }
        /// <summary>
        /// Number of remaining lover calls, as reported to UpdateCallCount.
        /// </summary>
        private byte musCallCount;
        public byte CallCount
        {
            get { return musCallCount; }
            set { musCallCount = value; }
        }
        /// <summary>
        /// Filled lazily by GetGiftPrice on first use, then reused.
        /// </summary>
        private SysPriceVo priceVo;

        public LoveState state = LoveState.Single;

        /// <summary>
        /// Map id of the love scene, used by EnterLoveScene and InLoveScene.
        /// </summary>
        public const int ID_MAP = 43000;
        public bool IsFriLimit = false;
        /// <summary>
        /// Current page and page count from the last paged UpdateMsg.
        /// </summary>
        private byte mpage;

        public byte page
        {
            get { return mpage; }
            private set { mpage = value; }
        }
        private byte mpageSum;
        public byte pageSum
        {
            get { return mpageSum; }
            private set { mpageSum = value; }
        }
        /// <summary>
        /// True while ShowLoveReq still has something to show: a queued request, a cached lover
        /// effect or a pending visitor.
        /// </summary>
        public bool IsShowIcon
        {
            get
            {
                return reqLoveList.Count > 0 || visitor != null || waitPlayEffectRoleVo != null;
            }
        }
        public override bool ShowTips
        {
            // Because && binds tighter than ||, this reads (any tip && has lover) || ZoneMsgTip.
            // For example, with loveId 0 and ShowRewardTips true the result is false, unless
            // ZoneMsgTip is set.
            get 
            {
                return (ShowLoveHomeTips || ShowRewardTips || Singleton<LoveMissionMode>.Instance.ShowTips) && MeVo.instance.loveId != 0 || ZoneMsgTip;
            }
        }
        public bool ShowLoveHomeTips
        {
            get { return Singleton<BabyMode>.Instance.ShowTips && MeVo.instance.loveId != 0 ; }
        }
        /// <summary>
        /// Requests are shown first in, first out; ResetConfirm puts an interrupted request back at
        /// the tail.
        /// </summary>
        private Queue<LoveReqVO> reqLoveList = new Queue<LoveReqVO>();
        /// <summary>
        /// Pending visit notice; ShowLoveReq consumes it and sets it back to null.
        /// </summary>
        public LoveReqVO visitor;
        public bool ShowRewardTips = false;
        /// <summary>
        /// Null until the list overload of UpdateMountInfo runs; the single-id overload does
        /// nothing while it is null.
        /// </summary>
        public List<uint> mountInfo;

        /// <summary>
        /// The dialog currently shown and the request behind it, kept so ResetConfirm can restore
        /// the request if the dialog is still open.
        /// </summary>
        private ConfirmView loveConfirm;
        private ConfirmView visitorConfirm;
        private LoveReqVO loveReqVo;
        private LoveReqVO visitorReqVo;

        /// <summary>
        /// Running lover effect; while it is non-null, PlayLoverEffect returns without doing
        /// anything, and the effect's finish callback clears it.
        /// </summary>
        private LoverSuccEffect mloverEffect;
        public LoverSuccEffect LoverEffect
        {
            get { return mloverEffect; }
            set { mloverEffect = value; }
        }
        /// <summary>
        /// Arguments of a deferred lover effect, set by CacheLoveEffect or when PlayLoverEffect
        /// cannot run yet.
        /// </summary>
        private Tuple<PMapRole, PMapRole, bool> waitPlayEffectRoleVo;
        public float SendTime = 0;
        public ZoneSex curSex;

        /// <summary>
        /// Single gives one fixed word; any other state gives the name, a joining word and
        /// GetLoveCallName, which is empty for states other than Love and Married.
        /// </summary>
        public string GetLoveState(LoveState state, string name)
        {
            if (state == LoveState.Single)
                return LanguageManager.GetWord("LoveMode_100");
            return string.Format(name + LanguageManager.GetWord("LoveMode_200") + GetLoveCallName(state));
        }

        /// <summary>
        /// True when the id is in rewardlist; a null list counts as not claimed.
        /// </summary>
        public bool IsGetReward(byte id)
        {
            if (rewardlist == null)
                return false;
            return !(rewardlist.IndexOf(id) == -1);
        }

        public string GetLoveCallName(LoveState state)
        {
            switch (state)
            {
                case LoveState.Love:
                    return LanguageManager.GetWord("LoveMode_300");
                case LoveState.Married:
                    return LanguageManager.GetWord("LoveMode_400");
            }
            return string.Empty;
        }

        /// <summary>
        /// Married and Love return the same word; every other state returns an empty string.
        /// </summary>
        public string GetStateName(LoveState state)
        {
            switch (state)
            {
                case LoveState.Married:
                    return LanguageManager.GetWord("LoveMode_500");
                case LoveState.Love:
                    return LanguageManager.GetWord("LoveMode_500");
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the relationship of the first row, in dictionary enumeration order, whose
        /// threshold is at least the given intimacy. With rows enumerated as 100 then 500, intimacy
        /// 300 returns the 500 row; intimacy above every threshold returns empty.
        /// </summary>
        public string GetIntimateDesc(uint intimate)
        {
            Dictionary<uint, object> datas = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            foreach (SysIntimateTargetVo vo in datas.Values)
            {
                if (intimate <= vo.intimate)
                {
                    return vo.relationship;
                }
            }
            return string.Empty;
        }

        internal void UpdateZoneInfo(ZoneInfoMsg_76_1 msg)
        {
        }

        internal void UpdateSign(string sign)
        {
            DataUpdateWithParam(UPDATE_SIGN, sign);
        }

        internal void UpdateMountInfo()
        {
            DataUpdateWithParam(UPDATE_MOUNT_INFO, mountInfo);
        }

        /// <summary>
        /// Ignored when no list is loaded yet or the id is already present. Otherwise two updates
        /// fire: the full list, then the new id alone.
        /// </summary>
        internal void UpdateMountInfo(uint id)
        {
            if (mountInfo == null || mountInfo.Contains(id))
                return;
            mountInfo.Add(id);
            DataUpdateWithParam(UPDATE_MOUNT_INFO, mountInfo);
            DataUpdateWithParam(UPDATE_MOUNT, id);
        }

        /// <summary>
        /// Keeps a reference to the caller's list instead of a copy.
        /// </summary>
        internal void UpdateMountInfo(List<uint> data)
        {
            mountInfo = data;
            DataUpdateWithParam(UPDATE_MOUNT_INFO, data);
        }

        internal void UpdateLoveLog(List<PLoveLog> logList)
        {
            listLog = logList;
            DataUpdate(UPDATE_LOVE_LOG);
        }

        /// <summary>
        /// Reward tips are recomputed before the notification, so listeners reading ShowRewardTips
        /// see the new value.
        /// </summary>
        internal void UpdateIntimateReward(List<byte> list)
        {
            foreach (byte id in list)
            {
                if (intimateRewardlist.Contains(id))
                    continue;
                intimateRewardlist.Add(id);
            }
            checkRewardCanGet();
            DataUpdate(UPDATE_INTIMATE_REWARD);
        }

        public void UpdateLoveReward(List<byte> list)
        {
            rewardlist = list;
            DataUpdate(UPDATE_REWARD);
        }

        /// <summary>
        /// Records the claim once, makes this id the marry title and refreshes the title display
        /// before notifying.
        /// </summary>
        public void OnGetReward(byte id)
        {
            if(rewardlist.IndexOf(id) == -1)
                rewardlist.Add(id);
            MeVo.instance.MarryTitleId = id;
            MeVo.instance.UpdateTitleInfo(false);
            DataUpdate(UPDATE_REWARD);
        }

        /// <summary>
        /// Same merge as UpdateIntimateReward for a single id; the update carries the id that was
        /// claimed.
        /// </summary>
        internal void IntimateRewardSucced(byte id)
        {
            if (intimateRewardlist.IndexOf(id) == -1)
                intimateRewardlist.Add(id);
            checkRewardCanGet();
            DataUpdateWithParam(UPDATE_INTIMATE_REWARD_SUCCED,id);
        }

        internal void UpdateCallCount(byte leftCount)
        {
            this.CallCount = leftCount;
            DataUpdate(UPDATE_CALLCOUNT);
        }

        /// <summary>
        /// New messages go in front of the stored ones, and the caller's list then becomes the
        /// stored list.
        /// </summary>
        internal void UpdateMsg(List<PZoneMessage> list)
        {
            list.AddRange(listMsg);
            listMsg = list;
            DataUpdate(UPDATE_MESSAGE);
        }

        internal void UpdateLike(uint popularity)
        {
            DataUpdateWithParam(UPDATE_POPULARITY, popularity);
        }

        /// <summary>
        /// The page is appended after existing entries; nothing is cleared here.
        /// </summary>
        internal void UpdateMsg(byte page, byte pageSum, List<PZoneMessage> list)
        {
            this.page = page;
            this.pageSum = pageSum;
            listMsg.AddRange(list);
            DataUpdate(UPDATE_MESSAGE);
        }

        /// <summary>
        /// Shows a message instead of reloading when the player is already on the love map.
        /// </summary>
        public void EnterLoveScene()
        {
            if (MapParser.Instance.MapId == ID_MAP)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveMode_700"));
                return;
            }
            Singleton<MapMode>.Instance.changeScene(ID_MAP, false, 5.0f, 1.8f);
        }

        /// <summary>
        /// Returns the first diamond price of the cached price row.
        /// </summary>
        public uint GetGiftPrice()
        {
            if (priceVo == null)
                priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4706);
            return priceVo.diam[0];
        }

        internal void UpdateGift(uint gift)
        {
            DataUpdateWithParam(UPDATE_GIFT, gift);
        }

        /// <summary>
        /// The waiting view opens before the request is sent, and only after the player confirms.
        /// </summary>
        public void SayLove(ulong roleID, string name)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("LoveMode_800") + "[c400e1]" + name +
                                                  LanguageManager.GetWord("LoveMode_900"), "OK_CANCEL",
            () =>
            {
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<LoveControl>.Instance.SayLove(roleID);
            });
        }

        /// <summary>
        /// The message shows the lover's name and the normal parting cost; on OK it sends a
        /// non-forced goodbye.
        /// </summary>
        public void SayGoodsBye()
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(
                string.Format(LanguageManager.GetWord("LoveMode_1000"), "[0ea4cf]",
                              MeVo.instance.loveName, "[1aba00]" + PriceConst.NormalPartedCost + "[-]"),
                              "OK_CANCEL",
            () =>
            {
                Singleton<LoveControl>.Instance.SayGoodBye(1, false);
            });
        }

        /// <summary>
        /// Queues the request and notifies; nothing is shown until ShowLoveReq is called.
        /// </summary>
        public void AddLoveReq(LovePushRequestMsg_77_4 msg)
        {
            LoveReqVO vo = new LoveReqVO(msg.roleId, msg.name);
            reqLoveList.Enqueue(vo);
            DataUpdate(UPDATE_REQ_LOVE);
        }

        /// <summary>
        /// Handles one notice per call, in priority order: a queued love request, then a cached
        /// lover effect, then a pending visitor.
        /// </summary>
        public void ShowLoveReq()
        {
            if (reqLoveList.Count > 0)
            {
                // The request is dequeued before its dialog opens; the fields below let
                // ResetConfirm requeue it if the dialog is closed without an answer.
                LoveReqVO vo = reqLoveList.Dequeue();
                loveReqVo = vo;
                loveConfirm = ConfirmMgr.Instance.ShowSelectOneAlert(
                    string.Format("[url=LINK_EVENT_OPEN_ROLE_VIEW#" + vo.roleId + LanguageManager.GetWord("LoveMode_1100"),
                    "[c400e1]", vo.name), "SELECT_ONE",
                () =>
                {
                    Singleton<LoveControl>.Instance.AnwserRequestLove(vo.roleId, true);
                }, LanguageManager.GetWord("LoveMode_1200"), () =>
                {
                    Singleton<LoveControl>.Instance.AnwserRequestLove(vo.roleId, false);
                }, LanguageManager.GetWord("LoveMode_1300"));
            }
            else if (waitPlayEffectRoleVo != null)
            {
                PlayLoverEffect(waitPlayEffectRoleVo.item1, waitPlayEffectRoleVo.item2, waitPlayEffectRoleVo.item3);
                waitPlayEffectRoleVo = null;
            }
            else if (visitor != null)
            {
                // The id is copied to a local because visitor is set to null below, before the OK
                // callback can run.
                ulong roleID = visitor.roleId;
                visitorReqVo = visitor;
                visitorConfirm = ConfirmMgr.Instance.ShowOkAlertClose
                    (string.Format(LanguageManager.GetWord("LoveMode_1400"), "[c400e1]", visitor.name),
                     "OK", () =>
                     {
                         Singleton<global::com.game.module.Community.CommunityView>.Instance.OpenView(roleID);
                     }, string.Empty);
                visitor = null;
            }
        }

        /// <summary>
        /// If a dialog is still open, its request goes back to the queue, or back to visitor, and
        /// the dialog closes; the tracking fields are cleared in every case.
        /// </summary>
        public void ResetConfirm()
        {
            if (loveConfirm != null)
            {
                if (loveReqVo != null && loveConfirm.isOpen)
                {
                    reqLoveList.Enqueue(loveReqVo);
                    loveConfirm.CloseView();
                }
                loveReqVo = null;
                loveConfirm = null;
            }

            if (visitorConfirm != null)
            {
                if (visitorReqVo != null && visitorConfirm.isOpen)
                {
                    visitor = visitorReqVo;
                    visitorConfirm.CloseView();
                }
                visitorReqVo = null;
                visitorConfirm = null;
            }
        }

        /// <summary>
        /// Yes and No both answer the parting request for the sender's role id, with true or false.
        /// </summary>
        public void ShowGoodByeReq(LovePushRequestMsg_77_4 msg)
        {
            ConfirmMgr.Instance.ShowSelectOneAlert(
                string.Format(LanguageManager.GetWord("LoveMode_1500"), "[c400e1]", msg.name), "SELECT_ONE",
            () =>
            {
                Singleton<LoveControl>.Instance.AnwserRequestParted(msg.roleId, true);
            }, LanguageManager.GetWord("LoveMode_1600"), () =>
            {
                Singleton<LoveControl>.Instance.AnwserRequestParted(msg.roleId, false);
            }, LanguageManager.GetWord("LoveMode_1700"));
        }

        /// <summary>
        /// Shows the force-parting cost; on OK it sends a forced goodbye.
        /// </summary>
        public void IsForceParted(LovePushAnwserMsg_77_5 msg)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(
                string.Format(LanguageManager.GetWord("LoveMode_1800"), "[c400e1]", msg.role.name, "[4958c5]" + PriceConst.ForcePartedCost + "[-]"),
                "SELECT_ONE",
            () =>
            {
                Singleton<LoveControl>.Instance.SayGoodBye(1, true);
            });
        }

        /// <summary>
        /// Replaces any effect already cached; ShowLoveReq plays it later.
        /// </summary>
        public void CacheLoveEffect(PMapRole roleVoA = null, PMapRole roleVoB = null, bool isMarry = false)
        {
            waitPlayEffectRoleVo = new Tuple<PMapRole, PMapRole, bool>(roleVoA, roleVoB, isMarry);
        }

        public void PlayLoverEffect(PMapRole roleVoA = null, PMapRole roleVoB = null, bool isMarry = false)
        {
            // && binds tighter than ||, so the effect is deferred while a scene change is running
            // or when the map type is neither 1 nor 4.
            if (Singleton<MapMode>.Instance.IsChangingScene
    || MapParser.Instance.MapVo.type != 1
    && MapParser.Instance.MapVo.type != 4)
            {
                waitPlayEffectRoleVo = new Tuple<PMapRole, PMapRole, bool>(roleVoA, roleVoB, isMarry);
                return;
            }
            // While an effect is running, this call's arguments are dropped rather than queued.
            if (LoverEffect != null)
                return;
            GameObject go = new GameObject("LoverCamera");
            LoverEffect = go.AddComponent<LoverSuccEffect>();
            MeVo meVo = MeVo.instance;
            RoleDisplay role = new RoleDisplay();
            // A missing role is built from the player's own appearance, so either side can show
            // the player.
            if (roleVoA == null)
            {
                roleVoA = ConvertMeVoToMapRole(meVo);
            }
            role.CreateRole(roleVoA.job, roleVoA.weapon, roleVoA.weaponStar, roleVoA.fashion, roleVoA.fashionStar, roleVoA.wing, roleVoA.wingAwakeLevel, (GameObject model) =>
            {
                // The first model is placed under the same parent as the player's base object,
                // with its transform reset and its layer matched, before becoming target A.
                Transform t = model.transform;
                t.parent = AppMap.Instance.me.GoBase.transform.parent;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                model.layer = AppMap.Instance.me.GoBase.layer;
                LoverEffect.SetTargetA(model.transform);

            }, isMarry ? (byte)2 : (byte)1, false, false);
            RoleDisplay role2 = new RoleDisplay();
            if (roleVoB == null)
            {
                roleVoB = ConvertMeVoToMapRole(meVo);
            }
            role2.CreateRole(roleVoB.job, roleVoB.weapon, roleVoB.weaponStar, roleVoB.fashion, roleVoB.fashionStar, roleVoB.wing, roleVoB.wingAwakeLevel, (GameObject model) =>
            {
                LoverEffect.SetTargetB(model.transform);
            }, isMarry ? (byte)2 : (byte)1, false, false);
            // Clearing LoverEffect lets the next effect play; the message uses the name of role A.
            LoverEffect.EffectFinish = () =>
            {
                LoverEffect = null;
                MessageManager.Show(
                    string.Format(LanguageManager.GetWord("LoveMode_1900"), roleVoA.name, Singleton<LoveMode>.Instance.GetStateName(MeVo.instance.loveState))
                    );
            };
        }

        /// <summary>
        /// Copies only the appearance fields and the name; all other PMapRole fields keep their
        /// defaults.
        /// </summary>
        public PMapRole ConvertMeVoToMapRole(MeVo meVo)
        {
            PMapRole roleVo = new PMapRole();
            roleVo.job = meVo.job;
            roleVo.weapon = meVo.WeaponId;
            roleVo.weaponStar = meVo.WeaponStar;
            roleVo.fashion = meVo.fashionId;
            roleVo.fashionStar = meVo.FashionStar;
            roleVo.wing = meVo.WingId;
            roleVo.wingAwakeLevel = meVo.WingStar;
            roleVo.name = meVo.Name;
            return roleVo;
        }

        private void OnModelLoadComplete(GameObject go)
        {
            LoverEffect.SetTargetB(go.transform);
        }

        internal bool InLoveScene()
        {
            return MapParser.Instance.MapId == ID_MAP;
        }

        /// <summary>
        /// False when the player has no lover; otherwise true if any claimed intimacy reward's
        /// table row has type 3.
        /// </summary>
        public bool CanUseCallLover()
        {
            if (MeVo.instance.IsSingleDog)
                return false;
            bool use = false;
            foreach (byte id in intimateRewardlist)
            {
                SysLoveRewardVo reward = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysLoveRewardVo>(id);
                if (reward.type == 3)
                {
                    use = true;
                    break;
                }
            }
            return use;
        }

        /// <summary>
        /// Scans from the end and removes only the first match; the update is raised even when no
        /// message has that id.
        /// </summary>
        internal void DelMsg(uint msgId)
        {
            for (int i = listMsg.Count - 1; i >= 0; i--)
            {
                if (listMsg[i].id == msgId)
                {
                    listMsg.RemoveAt(i);
                    break;
                }
            }
            DataUpdateWithParam(UPDATE_DEL_MSG, msgId);
        }

        internal void SetFriLimit(bool isFriLimit)
        {
            this.IsFriLimit = isFriLimit;
            DataUpdate(UPDATE_SET_FRILIMIT);
        }

        internal void UpdateZoneLog(List<PZoneLog> list)
        {
            listZoneLog = list;
            DataUpdate(UPDATE_ZONE_LOG);
        }

        internal void UpdateCity(string city)
        {
            constName = city;
            DataUpdateWithParam(UPDATE_CITY, city);
        }

        /// <summary>
        /// Stores the cast value and sends it with the update.
        /// </summary>
        internal void UpdateSex(byte sex)
        {
            curSex = (ZoneSex)(sex);
            DataUpdateWithParam(UPDATE_SEX, (ZoneSex)(sex));
        }

        /// <summary>
        /// Returns 0 when there is no lover or the lover is not in the friend list.
        /// </summary>
        public uint GetLoveIntimate()
        {
            if (MeVo.instance.loveId == 0)
                return 0;
            PRelationInfo vo = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (vo == null)
                return 0;
            uint intimate = vo.intimate;
            return intimate;
        }

        /// <summary>
        /// The tip opens only when the map row exists and the player is not already on that map.
        /// </summary>
        public void OpenLoveTipsViewByDie(uint mapId)
        {
            SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(mapId);
            if (vo != null && MapParser.Instance.MapVo.id != mapId)
            {
                string mapName = vo.name;
                string msg = string.Format(LanguageManager.GetWord("LoveMode_2000"), MeVo.instance.loveName, mapName);
                Singleton<LoveTipsView>.Instance.openView(LoveTipsView.LoveTipsType.LoveDie, msg, (uint)vo.id);
            }
        }

        private void checkRewardCanGet()
        {
            // Reset first, so each early return leaves the tip off.
            ShowRewardTips = false;
            if (MeVo.instance.loveId == 0)
                return;
            PRelationInfo info = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (info == null)
                return;
            uint intimate = info.intimate;

            List<SysLoveRewardVo> list = BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>();
            // Rows with id 0 are skipped, and the loop stops at the first reward that can be
            // claimed.
            for (int i = 0; i < list.Count; i++)
            {
                SysLoveRewardVo sysData = list[i];

                if (sysData.id == 0)
                    continue;
                GetStatus state = getRewardGetStatus(sysData, intimate);
                if (state == GetStatus.canGet)
                {
                    ShowRewardTips = true;
                    break;
                }
            }
        }

        public GetStatus getRewardGetStatus(SysLoveRewardVo sysData, uint intimate)
        {
            // The claimed check comes first and compares the id cast to byte, so an id of 256
            // would match a claimed 0.
            if (Singleton<LoveMode>.Instance.intimateRewardlist.IndexOf(((byte)sysData.id)) != -1)
                return GetStatus.geted;
            // For example, intimacy 300 against an unclaimed row with threshold 200 gives canGet,
            // and against threshold 500 gives cannotGet.
            if (intimate >= sysData.intimate)
            {
                return GetStatus.canGet;
            }
            else
            {
                return GetStatus.cannotGet;
            }
        }
    }
}
