/*
 * Holds the player's spirit state taken from an ElfInfoMsg_114_1, decides whether the spirit red
 * point should show, and converts configured attribute tuples to integer values. State changes
 * reach listeners through DataUpdate with one of the class's numeric codes. SetRedTips reads
 * ShowTips, which reads ShowRedPoint, which compares the star or break cost from BaseDataMgr with
 * the item count in GoodsMode's bag. ChangeIsOnlineListInfo writes star progress into Infomaction,
 * and those fields drive the next red-point check.
 */
using Proto;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Spirit
{
    class SpiritMode : BaseMode<SpiritMode>
    {
        /// <summary>
        /// 精灵修炼界面的红点刷新
        /// </summary>
        public static int CHECK_SPIRIT_RED_TIPS = 10;
        /// <summary>
        /// 精灵主界面的红点刷新
        /// </summary>
        public static int CHECK_RED_TIPS_SPIRIT = 11;
        public const int UPDATE_ALL_SPIRIT = 1;
        public List<uint> isOnlineList;
        public List<uint> IdList;
        public ElfInfoMsg_114_1 Infomaction;
        public uint NowFollow;
        public bool isShowSpirit;
        public byte Grade;

        public const int UPDATE_FOLLOW_INFO = 2;

        public const int UPDATE_TRAIN_INFO = 3;

        public const int UPDATE_BREAK_INFO = 4;

        public const int ELFSTARTUP_FAILED = 5;

        public const int BREAK_FAIL = 6;

        public SpiritMode()
        {
            isOnlineList = new List<uint>();
            IdList = new List<uint>();
            Infomaction = new ElfInfoMsg_114_1();
        }
        /// <summary>
        /// 精灵红点提示
        /// </summary>
        public void SetRedTips()
        {

            // When this feature gate is closed, the flag is cleared and the method returns before
            // DataUpdate, so no red-tip refresh is sent.
            if (!OpenLevelLimitManager.CheckOpenState(293, false))
            {
                isShowSpirit = false;
                return;
            }

            var now = ShowTips;

            // The bubble effect fires only when the tip goes from hidden to shown, not on every
            // refresh while it stays shown.
            if (!isShowSpirit && now)//判断精灵的红点是否被显示
                GoodsMode.Instance.ShowBubbleEffect = true;//精灵飘泡泡的触发

            isShowSpirit = now;

            // This is sent on every call that passes the gate, even when isShowSpirit did not
            // change.
            DataUpdate(CHECK_RED_TIPS_SPIRIT);
        }

        /// <summary>
        /// 主界面精灵 判断界面显示
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                // ShowRedPoint runs first, so its table lookups happen even when the gate then
                // turns the result false.
                return ShowRedPoint() && OpenLevelLimitManager.CheckOpenState(293, false);
            }
        }
        /// <summary>
        /// 精灵按钮
        /// </summary>
        /// <returns></returns>
        bool ShowRedPoint()
        {
            // 进阶到满级时 没有提示
            if (Infomaction.ids.Count > 0 && Infomaction.grade != 10)
            {
                // Below star 10 the cost comes from the star table for the current star and grade;
                // at star 10 it comes from the break table for the grade. In both, cost[0] is the
                // item id and cost[1] the count needed, so cost {item, 5} with 5 in the bag gives
                // true. With no ids or at grade 10 the result is false.
                if (Infomaction.star != 10)
                {
                    SysSpiritStar data = BaseDataMgr.instance.GetSpiritStarInfo(Infomaction.star, Infomaction.grade);

                    int count = GoodsMode.Instance.getGoodsCountInBag(data.cost[0], -1);//拥有物品数量
                    if (count >= data.cost[1])
                        return true;
                }
                else
                {
                    SysSpiritBreak data = BaseDataMgr.instance.GetDataById<SysSpiritBreak>(Singleton<SpiritMode>.Instance.Infomaction.grade);
                    int count = GoodsMode.Instance.getGoodsCountInBag(data.cost[0], -1);//拥有物品数量
                    if (count >= data.cost[1])
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each row must have at least three entries: property, type and value. A property repeated
        /// in attr makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Dictionary<PropertyConst, int> GetFightSetPropertyDic(uint[][] attr)
        {
            Dictionary<PropertyConst, int> tmpdic = new Dictionary<PropertyConst, int>();
            foreach (var tuple in attr)
            {
                var propertyType = (PropertyConst)(int)tuple[0];
                tmpdic.Add(propertyType, GetAttrValue(tuple[0], tuple[1], tuple[2]));
            }
            return tmpdic;
        }

        public static int GetAttrValue(uint propertyType, uint type, uint value)
        {
            int attrValue = 0;
            // Percent properties always use type 2, whatever type the row gives.
            if (IsPercent((PropertyConst)propertyType))
            {
                type = 2;
            }
            switch (type)
            {
                case 0:
                    attrValue = (int)value;
                    break;
                // Integer division runs before GetAttrPercent divides by 100 again, so 12345 with
                // type 1 gives 123, then 1.23, then 1 after the int cast. With type 2, 12345 gives
                // 123.45, then 123. Types other than 0, 1 and 2 give 0.
                case 1:
                    attrValue =(int)GetAttrPercent(value / 100);
                    break;
                case 2:
                    attrValue =(int)GetAttrPercent(value);
                    break;
            }

            return attrValue;
        }
        /// <summary>
        /// 是否属性百分比
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static bool IsPercent(PropertyConst type)
        {
            if (type == PropertyConst.hit ||
                type == PropertyConst.crit ||
                type == PropertyConst.dodge ||
                type == PropertyConst.flex ||
                type == PropertyConst.hurt_re_p ||
                type == PropertyConst.hurt_re_m ||
                type == PropertyConst.ratio_fire_wall ||
                type == PropertyConst.ratio_ice_frost ||
                type == PropertyConst.ratio_thunder
                )
            {
                return true;
            }
            return false;
        }

        public static float GetAttrPercent(ulong value)
        {
            // value is unsigned, so only 0 takes these early returns.
            if (value <= 0)
                return 0;
            if (value < 1)
                return 0;

            // Every later path returns this same value / 100, so 250 gives 2.5.
            var basic = value / 100.0f;
            if (basic % 100 == 0) return basic;
            if (value % 10 == 0) return basic;

            return basic;
        }

        public bool isAuto
        {
            get
            {
                // Reads SpiritView's flags, so it is true while either auto train or auto break is
                // running.
                return Singleton<SpiritView>.Instance.isAutoTrain || Singleton<SpiritView>.Instance.isAutoBreak;
            }
        }

        /// <summary>
        /// These methods only send their matching code through DataUpdate; listeners do the actual
        /// refresh.
        /// </summary>
        public void UpdateAllSpirit()
        {

            DataUpdate(UPDATE_ALL_SPIRIT);
        }

        public void UpdateFollowInfo()
        {

            DataUpdate(UPDATE_FOLLOW_INFO);
        }

        public void UpdateTrainInfo()
        {

            DataUpdate(UPDATE_TRAIN_INFO);
        }

        public void OnElfStarUpFailed()
        {

            DataUpdate(ELFSTARTUP_FAILED);
        }

        public void OnBreakFailed()
        {
            DataUpdate(BREAK_FAIL);
        }

        public void UpdateBreakInfo()
        {

            DataUpdate(UPDATE_BREAK_INFO);
        }

        public void ChangeIsOnlineListInfo(ElfStarUpMsg_114_2 msg_2 = null, ElfGradeUpMsg_114_3 msg_3=null)
        {
            // When msg_2 is null the method changes nothing.
            if (msg_2 != null)
            {
                // An unchanged grade keeps the star progress sent in the message; a new grade
                // starts star and starExp again at zero. Grade is written last, so this comparison
                // sees the old value.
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
        }

    }
}
