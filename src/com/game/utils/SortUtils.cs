/*
 * Comparison functions for List.Sort: titles by config type, ring attributes by type, and upgrade
 * entries by whether their daily activity is exhausted, then whether it is open, then id. The
 * title and upgrade comparers read config through BaseDataMgr and player progress through
 * ExperienceMode.
 */
namespace com.game.utils
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.Experience;
    using com.game.module.test;
    using System;
    using System.Collections.Generic;

    public class SortUtils
    {
        private static Comparison<PCustomDataType.PRingAttr> hst;

        /// <summary>
        /// Titles whose config type is 9 sort first; otherwise, including when both configs are
        /// missing, falls back to id order. E.g. a=5 (type 9), b=2 (type 1) gives -1.
        /// </summary>
        public static int SortTitle(uint a, uint b)
        {
            if (a == b)
            {
                return 0;
            }
            SysTitleVo titleData = BaseDataMgr.instance.GetDataById<SysTitleVo>(a);
            SysTitleVo vo2 = BaseDataMgr.instance.GetDataById<SysTitleVo>(b);
            if ((titleData != null) || (vo2 != null))
            {
                // A missing config sorts after a present one.
                if (titleData == null)
                {
                    return 1;
                }
                if (vo2 == null)
                {
                    return -1;
                }
                if (titleData.type != vo2.type)
                {
                    if (titleData.type == 9)
                    {
                        return -1;
                    }
                    if (vo2.type == 9)
                    {
                        return 1;
                    }
                }
            }
            // Equal ids already returned 0, so here a > b gives 1.
            return ((a >= b) ? 1 : -1);
        }

        public static void sortPRingAttrList(List<PCustomDataType.PRingAttr> list)
        {
            list.Sort(new Comparison<PCustomDataType.PRingAttr>(SortUtils.compareAttr));
        }

        private static int compareAttr(PCustomDataType.PRingAttr a, PCustomDataType.PRingAttr b)
        {
            // Ascending by type; equal types compare as 0, so List.Sort may reorder them.
            return ((a.type <= b.type) ? ((a.type < b.type) ? -1 : 0) : 1);
        }

        public static int SortListSysUpgrade(SysUpgrade a, SysUpgrade b)
        {
            bool isEnda = CheckIsEnd(BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)a.guild));
            bool isEndb = CheckIsEnd(BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)b.guild));
            // Exhausted activities go after active ones, before the open-state check.
            if (isEnda != isEndb) return isEnda ? 1 : -1;
            bool is_open_a = OpenLevelLimitManager.CheckOpenState(a.guild, false);
            bool is_open_b = OpenLevelLimitManager.CheckOpenState(b.guild, false);
            int r = 0;
            if (is_open_a != is_open_b) return is_open_a ? -1 : 1;
            r = a.id < b.id ? -1 : a.id == b.id ? 0 : 1;
            return r;
        }

        private static bool CheckIsEnd(SysDailyActivityVo vo)
        {
            // An activity with no config, or with no recorded progress, counts as not ended.
            if (vo == null) return false;
            if(Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PCustomDataType.PLiveness liveness = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                // Ended when the count or value reaches its cap; a cap of 0 disables that check.
                if(vo.limit > 0 && liveness.count >= vo.limit)
                    return true;
                if(vo.max > 0 && liveness.value >= vo.max)
                    return true;
            }
            return false;
        }
    }
}
