/*
 * Method-free data record of buff settings exposed to Lua; every field is public and stays at
 * zero, false or null until assigned.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    //Buff属性配置
    [LuaCallCSharp]
    [XLuaHotfix]
    public class SysBuffVo
    {
        public uint unikey;

        public int id;                   //ID 

        public string name;              //中文名

        public string desc;              //技能描述

        public int lvl;                  //层数

        public bool is_debuff;           //是否为减益BUFF

        public int type;                 //类型

        /// <summary>
        /// Variable-length list of ints; this class fixes neither its length nor the meaning of
        /// each entry.
        /// </summary>
        public int[] valueArray;     //数值列表

        public int last_type;            //持续时间类型

        public int last_val;             //持续时间值 

        public int last_val_pet;         //伙伴持续时间值 

        public int last_interval;        //任务触发时间间隔

        /// <summary>
        /// Like the other bool flags here, this stays false when a row leaves it unset.
        /// </summary>
        public bool dead_remove;         //死亡解除

        public int res;                  //资源                                

        public bool show;                //是否显示

        public int effect;               //特效

        public int eff_position;         //技能期间特效作用位置

        public bool can_turn;            //是否可转移

        public int target;               //目标类型

        public int state_perform;        //Buff类型
				
			
    }
}
