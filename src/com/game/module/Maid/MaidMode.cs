/*
 * Holds the client-side maid state and turns it into red-point flags and UI update codes. The info
 * record Infomaction supplies ids, star and grade. ShowRedPoint checks these against bag counts
 * and the star or break cost tables, ShowTips adds the open-state check, and SetRedTips stores the
 * result in isShowMaid and raises CHECK_RED_TIPS_MAID. ChangeIsOnlineListInfo merges star-up
 * results into Infomaction, and the update and failure methods each pass one of the constant codes
 * to the inherited DataUpdate. Static helpers turn attribute rows into integer property values.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.SystemData;
using com.game.module.test;
using Proto;
using System;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.data;
using Assets.Scripts.com.game.consts;
using com.game.module.map;
using XLua;

namespace Com.Game.Module.Maid
{
    /// <summary>
    /// 女仆
    /// </summary>
    public class MaidMode : BaseMode<MaidMode>
    {
        //女仆界面状态
        public static int CHECK_Maid_RED_TIPS = 10;
        /// <summary>
        /// The red-tip codes 10 and 11 sit apart from the update codes 1 to 6, so one DataUpdate
        /// channel can carry both kinds without overlap.
        /// </summary>
        public static int CHECK_RED_TIPS_MAID = 11;

        public const int UPDATE_ALL_Maid = 1;
        public const int UPDATE_FOLLOW_INFO = 2;
        public const int UPDATE_TRAIN_INFO = 3;  //升星
        public const int UPDATE_BREAK_INFO = 4;
        public const int ELFSTARTUP_FAILED = 5;  //升星失败
        public const int BREAK_FAIL = 6;
        //当前女仆/精灵是否在线
        public List<uint> isOnlineList = new List<uint>();
        public List<uint> IdList = new List<uint>();
        /// <summary>
        /// Shared record read by ShowRedPoint and rewritten field by field by
        /// ChangeIsOnlineListInfo, so it should not be replaced with null.
        /// </summary>
        public MaidInfoMsg_120_1 Infomaction = new MaidInfoMsg_120_1();
        public uint NowFollow;
        public bool isShowMaid;
        public bool isOpenPre;
        public byte buyFlag;
        public byte Grade;

        /// <summary>
        /// 是否为开服第一天
        /// </summary>
        public bool isOneDay {
            // Only the Day component of the two times is compared; month and year are not part of
            // the check.
            get {
                DateTime regTime = TimeUtil.GetTime(MeVo.instance.regTime);
                int RegTime = regTime.Day;
                DateTime timestamp = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                int Timestamp = timestamp.Day;
                return RegTime == Timestamp;
            }
        }

        /// <summary>
        /// The first-day rule: on the registration day, buyFlag 1 gives true even when open state
        /// 325 is locked; otherwise isOpenPre must be false and 325 unlocked. On any other day,
        /// only the 325 check counts.
        /// </summary>
        public bool isShowTipsRed {
            get {
                DateTime regTime = TimeUtil.GetTime(MeVo.instance.regTime);
                int RegTime = regTime.Day;
                DateTime timestamp = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                int Timestamp = timestamp.Day;
                if (RegTime == Timestamp) {
                    if (buyFlag == 1)
                        return true;
                    if (!isOpenPre && OpenLevelLimitManager.CheckOpenState(325, false))
                        return true;
                }
                else if (OpenLevelLimitManager.CheckOpenState(325, false))
                    return true;
                return false;
            }
        }
        /// <summary>
        /// 是否开启女仆功能
        /// </summary>
        public bool isOpen {
            get {
                #region 自动补充代码 2017/5/17 17:04:34
                return true;
                #endregion
            }
        }
        /// <summary>
        /// 设置女仆红点提示
        /// </summary>
        public void SetRedTips()
        {
            #region 自动补充代码 2017/5/17 17:59:45
            // While locked, isShowMaid is cleared and the method returns before DataUpdate, so no
            // CHECK_RED_TIPS_MAID update is sent.
            if (!OpenLevelLimitManager.CheckOpenState(325,false))
            {
                isShowMaid = false;
                return;
            }
            else
            {
                bool tempBool = ShowTips;
                // The bubble effect is switched on only on a false-to-true change, so repeated
                // calls while the tip stays on do not set it again.
                if (!isShowMaid && tempBool)
                {
                    Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
                }
                isShowMaid = tempBool;
            }
            DataUpdate(CHECK_RED_TIPS_MAID);
            #endregion
        }
        /// <summary>
        /// 显示红点
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                #region 自动补充代码 2017/5/17 17:48:05
                // ShowRedPoint runs first and reads the cost tables even when the open state is
                // locked.
                return ShowRedPoint() && OpenLevelLimitManager.CheckOpenState(325,false);
                #endregion
            }
        }
        /// <summary>
        /// 显示暂时对于进阶的红点
        /// </summary>
        /// <returns></returns>
        private bool ShowRedPoint()
        {
            #region 自动补充代码 2017/5/18 10:05:47
            // Grade 10 gives no red point. Below it, star 10 switches from the star cost (looked
            // up by star and grade) to the break cost (looked up by grade). In each table entry,
            // cost[0] is the item checked in the bag and cost[1] the count needed; for example,
            // cost {item, 5} with 5 in the bag gives true.
            if (Infomaction.ids.Count>0)
            {
                if (Infomaction.grade != 10)
                {
                    if (Infomaction.star != 10)
                    {
                        SysMaidStar data = BaseDataMgr.instance.GetMaidStarInfo(Infomaction.star, Infomaction.grade);
                        int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(data.cost[0]);
                        if (count >= data.cost[1])
                        {
                            return true;
                        }
                    }
                    else
                    {
                        SysMaidBreak data = BaseDataMgr.instance.GetDataById<SysMaidBreak>((uint)Infomaction.grade);
                        int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(data.cost[0]);
                        if (count >= data.cost[1])
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
            #endregion
        }
        /// <summary>
        /// 获取战斗力属性map
        /// </summary>
        /// <param name="attr"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetFightSetPropertyDic(uint[][] attr)
        {
            #region 自动补充代码 2017/5/18 11:06:06
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            // Each row is read as {property id, value type, value}, so it needs at least three
            // elements; a repeated property id makes Dictionary.Add throw.
            foreach (uint[] a in attr)
            {
                PropertyConst type = (PropertyConst)a[0];
                dic.Add(type, GetAttrValue(a[0], a[1], a[2]));
            }
            return dic;
            #endregion
        }
        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int GetAttrValue(uint propertyType, uint type, uint value)
        {
            #region 自动补充代码 2017/5/18 10:33:08
            int att = 0;
            // Percent-type properties are forced to case 2 whatever type the row gives. A type
            // outside 0 to 2 leaves att at 0.
            if (IsPercent((PropertyConst)propertyType))
                type = 2;
            switch (type)
            {
                case 0:
                    att = (int)value;
                    break;
                case 1:
                    // Case 1 divides by 100 twice, and integer division runs first: 12345 becomes
                    // 123, then 1.23, then 1 after the int cast. In case 2, 1550 becomes 15.5,
                    // then 15.
                    att = (int)GetAttrPercent(value / 100);
                    break;
                case 2:
                    att = (int)GetAttrPercent(value);
                    break;
            }
            return att;
            #endregion
        }
        /// <summary>
        /// Lists the properties whose stored values are always treated as hundredths, for
        /// GetAttrValue.
        /// </summary>
        private static bool IsPercent(PropertyConst type)
        {
            #region 自动补充代码 2017/5/18 10:35:08
            if (type == PropertyConst.hit || type == PropertyConst.crit || type == PropertyConst.dodge ||
                    type == PropertyConst.flex || type == PropertyConst.hurt_re_p || type == PropertyConst.hurt_re_m ||
                    type == PropertyConst.ratio_fire_wall || type == PropertyConst.ratio_ice_frost || type == PropertyConst.ratio_thunder)
                return true;
            return false;
            #endregion
        }
        /// <summary>
        /// 获取百分比属性值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static float GetAttrPercent(ulong value)
        {
            #region 自动补充代码 2017/5/18 10:48:37
            // Since value is unsigned, both guards only catch 0. Every other value takes the same
            // path whichever branch it reaches: 1550 returns 15.5 and 7 returns 0.07.
            if (value <= 0)
                return 0;
            if (value < 1)
                return 0;
            float att = (float)value / 100;
            if ((att % 100) == 0)
                return att;
            else if ((value % 10) == 0)
                return att;
            else
                return att;
            #endregion
        }


        /// <summary>
        /// 女仆是否出于自动状态
        /// </summary>
        public bool isAuto {
            get {
                #region 自动补充代码 2017/6/26 18:39:05
                // True while either automatic training or automatic breaking is on in the MaidView
                // singleton.
                return Singleton<MaidView>.Instance.isAutoTrain || Singleton<MaidView>.Instance.isAutoBreak;
                #endregion
            }
        }


        /// <summary>
        /// 提示,全部女仆更新
        /// </summary>
        public void UpdateAllMaid()
        {
            #region 自动补充代码 2017/6/29 20:52:23
            // The methods below each wrap one update or failure code, so callers don't pass the
            // raw numbers to DataUpdate.
            DataUpdate(UPDATE_ALL_Maid);
            #endregion
        }

        public void UpdateFollowInfo()
        {
            #region 自动补充代码 2017/7/1 13:10:41
            DataUpdate(UPDATE_FOLLOW_INFO);
            #endregion
        }

        public void UpdateTrainInfo()
        {
            #region 自动补充代码 2017/7/1 13:14:33
            DataUpdate(UPDATE_TRAIN_INFO);
            #endregion
        }

        public void OnMaidStarUpFailed()
        {
            #region 自动补充代码 2017/7/1 13:29:43
            DataUpdate(ELFSTARTUP_FAILED);
            #endregion
        }

        public void OnMaidBreakFailed()
        {
            #region 自动补充代码 2017/7/1 14:56:27
            DataUpdate(BREAK_FAIL);
            #endregion
        }

        public void UpdateBreakInfo()
        {
            #region 自动补充代码 2017/7/1 14:59:28
            DataUpdate(UPDATE_BREAK_INFO);
            #endregion
        }
        /// <summary>
        /// 更新升星信息
        /// </summary>
        public void ChangeIsOnlineListInfo(ElfStarUpMsg_114_2 msg_2 = null,ElfGradeUpMsg_114_3 msg_3 = null)
        {
            #region 自动补充代码 2017/8/5 11:47:42
            // With msg_2 null the record stays as it was; msg_3 is not read.
            if (msg_2 != null)
            {
                // Grade is compared before it is overwritten below, so the grade assignment has to
                // stay after this check. Star and starExp are copied while the grade stays the same;
                // a new grade starts both again at 0.
                if (Infomaction.grade == msg_2.grade)
                {
                    Infomaction.starExp = msg_2.starExp;
                    Infomaction.star = msg_2.star;
                }
                else
                {
                    Infomaction.starExp = 0;
                    Infomaction.star = 0;
                }
                Infomaction.grade = msg_2.grade;
            }
            #endregion
        }
    }
}
