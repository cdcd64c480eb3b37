using System;
using UnityEngine;
using System.Xml.Serialization;
using XLua;

namespace com.game.data
{
    //悬赏任务
    [LuaCallCSharp]
    [XLuaHotfix]
    [Serializable]
    public class SysDailyDescVo
    {
        /// <summary>
        /// Serializable record that the hotfix layer can patch.
        /// </summary>
        public uint unikey;

        public int id;

        public int output;//奖励计算公式

        /// <summary>
        /// Documented values are 1, 2 and 3.
        /// </summary>
        public int type;//类型 1-剧情 2-日常 3-修炼

        public int subtype;//子类型 暂时没用

        public String name;//队长名字

        public int lvl;

        /// <summary>
        /// times_min and times_max are both signed ints.
        /// </summary>
        public int times_min;//最小刷新次数（主线）

        public int times_max;//最大刷新次数（日常）

        public int count_down;//倒计时 

        public String npc;//npc头像

        public String entrust;//委托头像

        public String desc;//此处填写任务描述

        public int exp_index;//经验系数

        public int silver_index;//修为系数

        /// <summary>
        /// Unlike exp_index and silver_index, this is a string.
        /// </summary>
        public String item_index;//物品系数

        /// <summary>
        /// Only 0 and 1 are described.
        /// </summary>
        public int show_box;//1-（剧情显示宝箱） 0-（屏蔽宝箱显示）

        public int entrust_id;//委托id
    }
}
