/*
 * Keeps the client-side achievement state: the full achievement message, the achievement point
 * total and lists of claimable ids. It turns server updates into view notifications through
 * DataUpdate codes. UpdateInfo, UpdateAchieve, OnGetReward and OnGetRewardAll edit the PAchieve
 * entries in Info, matched by type and subtype, moving ids between doList and doneList and then
 * recomputing the claimable flag, while UpdatePoint and UpdateLvl recompute the title flag.
 * ShowTips recomputes both flags on every read, and SetRedTips uses it to drive the red point and
 * the bubble effect. UpdateMessageAchieve seeds the seen ids, OpenMessageView queues popups for
 * newly claimable ids, and the timer methods close them one by one; Info must be set before the
 * reward handlers or GetFightDoListPoint run.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using Com.Game.Module.Role;

namespace com.game.module.Achievement
{
    /// <summary>
    /// Other code in this file reaches the shared instance through
    /// Singleton&lt;AchievementMode&gt;.Instance.
    /// </summary>
    class AchievementMode : BaseMode<AchievementMode>
    {
        // 达成成就
        public const byte UPDATE_ACHIEVE = 1;
        // 提升成就点
        public const byte UPDATE_POINT = 2;
        // 提升成就榜称号
		public const byte UPDATE_LVL = 3;

        // 标记 开启界面红点
        public static byte CHECK_STRONGBTN_INMAINVIEW = 10;
        // 标记 开启界面红点
        public static int CHECK_ACHIEVEMENT_RED_POINT = 5;
        // 标记 开启界面红点
        public static int CHECK_RED_TIPS_ACHIEVE = 6;

        /// <summary>
        /// Set only by CheckTitleTips: true when the point total reaches the requirement of the
        /// next achievement title.
        /// </summary>
        public bool isTitleTips;
        /// <summary>
        /// True when at least one achievement entry has claimable ids; set only by CheckViewTips.
        /// </summary>
        private bool _isViewTips;

        /// <summary>
        /// Last full achievement message; its list of PAchieve entries is searched by type and
        /// subtype and edited in place by the update handlers.
        /// </summary>
        private AchieveAchieveMsg_37_1 _info;

        /// <summary>
        /// Point total from UpdatePoint, compared against the next title's achievement requirement.
        /// </summary>
        private uint _point;

        /// <summary>
        /// Reassigned from the title table on every call to GetFightPointDic.
        /// </summary>
        private Dictionary<uint, object> dictFameVo;

        public override bool ShowTips
        {
            get
            {
                // Both checks run before the flags are read, so the result reflects the current
                // level, Info and points rather than older flag values.
                CheckViewTips();
                CheckTitleTips();
                return isViewTips || isTitleTips;
            }
        }

        public bool isViewTips
        {
            get { return _isViewTips; }
            private set { _isViewTips = value; }
        }

        public AchieveAchieveMsg_37_1 Info
        {
            get { return _info; }
            private set { _info = value; }
        }

        public uint MyPoint
        {
            get { return _point; }
            set { _point = value; }
        }

        public AchievementMode()
        {

        }

        /// <summary>
        /// 更新界面
        /// </summary>
        public void UpdateInfo(AchieveAchieveMsg_37_1 msg)
        {
            Info = msg;
            CheckViewTips();
        }

        public bool isShowAchievement;

        /// <summary>
        /// 是否需要红点
        /// </summary>
        public void SetRedTips()
        {
            // While entry 283 is not open, the red point is cleared and no DataUpdate is sent.
            if (!OpenLevelLimitManager.CheckOpenState(283, false))
            {
                isShowAchievement = false;
                return;
            }

            bool tempCheck = ShowTips;
            // The bubble only fires on a false-to-true change: previously false and now true shows
            // it, while true staying true does not show it again.
            if (isShowAchievement == false && tempCheck)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowAchievement = tempCheck;
            DataUpdate(CHECK_RED_TIPS_ACHIEVE);
        }

        /// <summary>
        /// 领取奖励成功
        /// </summary>
        public void OnGetReward(ushort id)
        {
            SysAchievementVo vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(id);
            if (vo != null)
            {
                // The entry for the reward's type and subtype gets the id moved from claimable
                // doList to claimed doneList.
                PAchieve pac = Info.list.Find((PAchieve ac) =>
                {
                    return ac.type == vo.type && ac.subtype == vo.subtype;
                });
                pac.doList.Remove(id);
                pac.doneList.Add(id);
                CheckViewTips();
            }

            // Sent even when the id has no config row, so the view still refreshes.
            DataUpdate(UPDATE_ACHIEVE);
        }

        /// <summary>
        /// 一键领取奖励
        /// </summary>
        public void OnGetRewardAll(List<ushort> list)
        {
            // Same move as OnGetReward for each id, with CheckViewTips after each one but a single
            // UPDATE_ACHIEVE notification at the end.
            foreach (var id in list)
            {
                SysAchievementVo vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(id);
                if (vo != null)
                {
                    PAchieve pac = Info.list.Find((PAchieve ac) =>
                    {
                        return ac.type == vo.type && ac.subtype == vo.subtype;
                    });
                    pac.doList.Remove(id);
                    pac.doneList.Add(id);
                    CheckViewTips();
                }
            }

            DataUpdate(UPDATE_ACHIEVE);
        }

        /// <summary>
        /// 更新成就信息
        /// </summary>
        public void UpdateAchieve(AchieveUpdateMsg_37_3 msg)
        {
            // 更新进度及可领取成就列表
            if (Info == null)
            {
                // Updates that arrive before the full message has been stored by UpdateInfo are
                // dropped.
                return;
            }
            PAchieve pac = Info.list.Find((PAchieve ac) =>
            {
                return ac.type == msg.type && ac.subtype == msg.subtype;
            });
            // Progress and doList are replaced with the server's values, not merged with the old
            // list.
            pac.n = msg.n;
            pac.doList = msg.doList;
            CheckViewTips();
            DataUpdate(UPDATE_ACHIEVE);
        }
        /// <summary>
        /// 上面更新之后重新检查状态
        /// </summary>
        void CheckViewTips()
        {
            //检查当前条件开启状态
            SysGuideLimitVo guideVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(283);
            // Below the level in guide limit row 283 there is never a tip, whatever Info holds.
            if (MeVo.instance.Level < guideVo.lvl)
            {
                isViewTips = false;
                return;
            }
            if (Info != null)
            {
                // The tip shows when at least one entry still has a non-empty doList.
                if (Info.list.FindIndex(delegate(PCustomDataType.PAchieve ac) { return ac.doList.Count > 0; }) >= 0)
                {
                    isViewTips = true;
                }
                else
                {
                    isViewTips = false;
                }
            }
            else
            {
                isViewTips = false;
            }
        }

        void CheckTitleTips()
        {
            SysGuideLimitVo guideVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(283);
            if (MeVo.instance.Level < guideVo.lvl)
            {
                isTitleTips = false;
                return;
            }
            // At or above AchieveLvlMax there is no further title to reach.
            if (MeVo.instance.AchieveLvl >= AchieveLvlMax)
            {
                isTitleTips = false;
                return;
            }
            // The next title is looked up by id AchieveLvl + 1; for example, at level 2 row 3 is
            // read, and the tip shows when MyPoint is at least its achievement value.
            SysAchievementTitleVo info = BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>((uint)(MeVo.instance.AchieveLvl + 1));
            if (MyPoint >= info.achievement)
            {
                isTitleTips = true;
            }
            else
            {
                isTitleTips = false;
            }
        }

        /// <summary>
        /// 成就点更新
        /// </summary>
        public void UpdatePoint(uint point)
        {
            MyPoint = point;
            CheckTitleTips();
            DataUpdate(UPDATE_POINT);
        }

        /// <summary>
        /// 成就等级更新
        /// </summary>
        public void UpdateLvl(byte lvl)
        {
            // The new level is written to MeVo before UpdateTitleInfo and CheckTitleTips so that
            // both read it.
            MeVo.instance.AchieveLvl = lvl;
            MeVo.instance.UpdateTitleInfo(false);
            CheckTitleTips();
            DataUpdate(UPDATE_LVL);
        }

        /// <summary>
        /// 获取当前等级的战斗力
        /// </summary>
        public uint GetFightPoint()
        {
            // Fight power of the attributes granted by the current title only.
            return GoodsConst.CalcFightPoint(GetFightPointDic(), false);
        }

        /// <summary>
        /// Sums attribute rewards over claimed achievements: each config row finds its PAchieve
        /// entry, and if its id is in doneList, attr[0] names the property and attr[1] is added.
        /// For example, claimed rows giving {x,50} and {x,30} produce atts[x] = 80.
        /// </summary>
        public uint GetFightDoListPoint()
        {
            Dictionary<PropertyConst, int> atts = new Dictionary<PropertyConst, int>();
            List<SysAchievementVo> achiList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>();
            PAchieve pac;
            PropertyConst pc;
            AchieveAchieveMsg_37_1 achieveMsg = Singleton<AchievementMode>.Instance.Info;
            int p = 0;
            for (int i = 0; i < achiList.Count; ++i)
            {
                //今现在已完成的成就
                pac = achieveMsg.list.Find((PAchieve ac) =>
                {
                    return ac.type == achiList[i].type && ac.subtype == achiList[i].subtype;
                });

                // Only claimed ids in doneList count; ids still waiting in doList add nothing.
                if (pac.doneList.Contains((uint)achiList[i].id)) // 成就达成
                {
                    pc = (PropertyConst)achiList[i].attr[0];
                    if (atts.ContainsKey(pc))
                    {
                        atts[pc] = (int)achiList[i].attr[1] + atts[pc];
                    }
                    else
                    {
                        atts[pc] = (int)achiList[i].attr[1];
                    }
                }
            }

            return GoodsConst.CalcFightPoint(atts, false);
        }

        /// <summary>
        /// 获取当前等级的属性
        /// </summary>
        public Dictionary<PropertyConst, int> GetFightPointDic()
        {
            Dictionary<PropertyConst, int> atts = new Dictionary<PropertyConst, int>();
            dictFameVo = BaseDataMgr.instance.GetDicByType<SysAchievementTitleVo>();
            byte lvl = MeVo.instance.AchieveLvl;
            // i is a 1-based position in the dictionary enumeration, so level 3 takes the third
            // entry; level 0 matches nothing and returns an empty dictionary.
            int i = 0;
            foreach (var kv in dictFameVo)
            {
                i++;
                if (lvl == i)
                {
                    for (int j = 0; j < (kv.Value as SysAchievementTitleVo).att.Length; j++)
                    {
                        PropertyConst pataConst = (PropertyConst)((kv.Value as SysAchievementTitleVo).att[j][0]);
                        // Each att row is [property, value]; a repeated property within one title
                        // overwrites the earlier value instead of adding to it.
                        atts[pataConst] = (int)(kv.Value as SysAchievementTitleVo).att[j][1];
                    }
                    break;
                }
            }
            return atts;
        }

        /// <summary>
        /// 更新成就到本地数组
        /// </summary>
        public void UpdateMessageAchieve(AchieveAchieveMsg_37_1 msg)
        {
            // Every claimable id in the full message is appended to both lists, on top of whatever
            // they already hold.
            List<PAchieve> achievementlist = msg.list;
            for (int i = 0; i < achievementlist.Count; i++)
            {
                if (achievementlist[i].doList.Count != 0)
                {
                    doList.AddRange(achievementlist[i].doList);
                    newDolist.AddRange(achievementlist[i].doList);
                }
            }
        }

        private List<uint> doList = new List<uint>();
        /// <summary>
        /// Ids already known or already queued for a popup, so OpenMessageView skips them.
        /// </summary>
        private List<uint> newDolist = new List<uint>();

        /// <summary>
        /// 获取当前成就并且弹出到界面
        /// </summary>
        public void OpenMessageView(AchieveUpdateMsg_37_3 msg)
        {
            //检查当前条件开启状态
            SysGuideLimitVo guidevo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(283);
            if (MeVo.instance.Level < guidevo.lvl) { return; }

            //获得当前成就
            List<SysAchievementTypeVo> achievementTypelist = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
            // For each claimable id not yet seen, a view is built for every matching type row,
            // shown and hidden to prepare it, queued, and the id is marked as seen.
            for (int i = 0; i < msg.doList.Count; i++)
            {
                if (!newDolist.Contains(msg.doList[i]))
                {
                    SysAchievementVo achievementVo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(msg.doList[i]);
                    for (int j = 0; j < achievementTypelist.Count; j++)
                    {
                        if (achievementTypelist[j].type == achievementVo.type)
                        {
                            AchievementMessageView showview = new AchievementMessageView();

                            showview.Show(achievementVo.name, achievementVo.dec, achievementTypelist[j].icon, achievementVo);

                            showview.Hide();

                            messageList.Add(showview);

                            newDolist.Add(msg.doList[i]);
                        }
                    }
                }
            }

            // Only the most recently queued view is opened and taken off the list; earlier ones
            // stay in messageList.
            if(messageList.Count > 0)
            {
                messageList[messageList.Count-1].OpenView();
                messageList.RemoveAt(messageList.Count-1);
            }
        }

        /// <summary>
        /// Counts the title rows in a field initializer, so the title table must be loaded before
        /// this mode is constructed.
        /// </summary>
        public readonly int AchieveLvlMax = BaseDataMgr.instance.GetDataListByType<SysAchievementTitleVo>().Count;

        public List<AchievementMessageView> messageList = new List<AchievementMessageView>();

        /// <summary>
        /// 等待一定时间后关闭成就提示
        /// </summary>
        public void DelayAutoClose()
        {
            // Cancels the pending close and schedules a new one, so one popup closes 5 seconds
            // after the most recent call.
            RemoveAutoEquip();
            vp_Timer.In(5.0f, messageListClsoe);
        }

        /// <summary>
        /// 移除自动关闭计时器
        /// </summary>
        public void RemoveAutoEquip()
        {
            vp_Timer.CancelAll("messageListClsoe");
        }

        /// <summary>
        /// 关闭一个成就提示
        /// </summary>
        public void messageListClsoe()
        {
            // Closes the last view in the list, taking from the end in the same order as
            // OpenMessageView.
            if(messageList.Count > 0)
            {
                messageList[messageList.Count - 1].CloseView();
                messageList.RemoveAt(messageList.Count - 1);
            }
        }
    }
}
