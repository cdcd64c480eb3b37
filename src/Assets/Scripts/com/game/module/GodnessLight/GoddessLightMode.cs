/*
 * Holds the client state of the goddess-light activity, filled by GoddessLightControl from server
 * messages, and raises DataUpdate codes for listeners. UpdateInfo drives two local vp_Timer loops.
 * One is a one-second countdown of the remaining bless time while blessing in a Normal activity.
 * The other is a half-second exp tick while blessing, which sums per-source bonuses from a price
 * table chosen by the last non-Over activity type. The class also answers area queries and sends
 * the player to a random point in the activity map.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Hud;
using com.game.manager;
using com.game.Public.Message;
using UnityEngine;
using com.game.autoroad;
using com.game.vo;
using com.game.data;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightMode : BaseMode<GoddessLightMode>
    {
        
        /**  更新信息 */
        public const int UPDATE_INFO = 0;
        /**   更新经验 */
        public const int UPDATE_EXP = 1;
        /**   更新祈祷状态  */
        public const int UPDATE_BLESS_STATE = 2;
        /**   更新状态  */
        public const int UPDATE_STATE = 3;

        /// <summary>
        /// Couple flag from the info message; a value of 1 enables the couple bonus.
        /// </summary>
        private byte couple;




        /**  女神幸运之光活动类型 */
        public enum Type : byte
        {
            /**  活动结束 */
            Over = 0,
            /**  普通祈祷 */
            Normal = 1,
            /**  特殊祈祷 */
            Special = 2
        }
        /// <summary>
        /// Values double as indexes into SysPriceVo.gold in GetAdd, except Lv, which is computed
        /// from the player's level.
        /// </summary>
        public enum AddType : byte
        {
            Godness = 0,
            Mount = 1,
            LegendPet = 2,
            Couple = 3,
            Lv = 4,
        }

        /// <summary>
        /// Last activity type other than Over, kept so that GetAdd still picks the Normal or
        /// Special table after the activity ends; it starts as Normal.
        /// </summary>
        private Type godnessType = Type.Normal;
        private Type _type;

        /**  女神幸运之光活动类型 */
        public Type type
        {
            get { return _type; }
            private set
            {
                _type = value;
                if (_type != Type.Over)
                {
                    godnessType = _type;
                }
            }
        }

        /// <summary>
        /// A value of 1 means blessing is in progress, as read by IsBlessBegin.
        /// </summary>
        private byte blessState;





        /** 经验值，类型：int */
        public uint exp { get; private set; }
        /** 活动结束时间，类型：Number */
        public uint endTime { get; private set; }
        /** 进入祈祷的剩余时间，类型：Number */
        public uint blessLeftTime { get; private set; }





        

        private SysPriceVo priceVo = null;
        private SysPriceVo priceVoSpecial = null;

        public const int AREA_X_1 = 20;
        public const int AREA_X_2 = 35;
        public const int AREA_Z_1 = 25;
        public const int AREA_Z_2 = 40;
        public const uint MAP_ID_AREA = 42000;
        public const string EFFECT_ID = "20060";
        public const string GODDESS_EFFECT_ID = "20059";

        public GoddessLightMode() : base()
        {

        }

        /// <summary>
        /// Turns the relative remaining time into an absolute end timestamp by adding the current
        /// server time, e.g. 600 left at timestamp 1000 gives endTime 1600.
        /// </summary>
        internal void UpdateState(byte type, uint leftTime)
        {
            this.type = (Type)type;
            endTime = leftTime + (uint)ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_STATE);
        }

        internal void UpdateInfo(byte type, uint leftTime, uint exp, byte blessState, byte couple)
        {
            this.type = (Type)type;
            blessLeftTime = leftTime;
            this.exp = exp;
            this.blessState = blessState;
            this.couple = couple;
            DataUpdate(UPDATE_INFO);
            DataUpdate(UPDATE_BLESS_STATE);
           
            // The countdown runs only in a Normal activity while blessing, and any other
            // combination stops it; the exp tick below depends only on the bless state.
            if(IsBlessBegin() && this.type == Type.Normal)
            {
                beginTimeR();
            }else
            {
                endTimeR();
            }
            updateExpAdd(IsBlessBegin());
        }
        /// <summary>
        /// Cancelling by method name before starting keeps a single exp tick loop alive even when
        /// info arrives repeatedly.
        /// </summary>
        private void updateExpAdd(bool isBlessBegin)
        {
            if(isBlessBegin)
            {
                vp_Timer.CancelAll("godessExpAdd");
                vp_Timer.In(0.5f, godessExpAdd, 999999999);
            }else
            {
                vp_Timer.CancelAll("godessExpAdd");
            }
        }

        /// <summary>
        /// Sums the bonus of every source that applies: Godness and Lv always count, Mount needs a
        /// mount, LegendPet needs a legend pet, and Couple needs the couple flag.
        /// </summary>
        private void godessExpAdd()
        {
            uint adds = (HasGodnessAdd() ? GetAdd(AddType.Godness) : 0)
                + (HasMountAdd() ? GetAdd(AddType.Mount) : 0)
                + (HasLegendPetAdd() ? GetAdd(AddType.LegendPet) : 0)
                + (HasCoupleAdd() ? GetAdd(AddType.Couple) : 0)
                + (HasLvAdd() ? GetAdd(AddType.Lv) : 0);
            updateExp(adds);
        }

        private void beginTimeR()
        {
            vp_Timer.CancelAll("godnessLightTimeReduce");
            vp_Timer.In(1, godnessLightTimeReduce, 100000000);
        }
        private void endTimeR()
        {
            vp_Timer.CancelAll("godnessLightTimeReduce");
        }

        /**   减少剩余时间(避免15秒才更新一次)  */
        private void godnessLightTimeReduce()
        {
            // Stops at zero instead of decrementing, so the unsigned value cannot wrap around.
            if (blessLeftTime == 0)
            {
                endTimeR();
                return;
            }
            blessLeftTime--;
        }

        /// <summary>
        /// Shows the gain as floating text over the player only when the player and its controller
        /// exist, but always adds to exp and raises UPDATE_EXP.
        /// </summary>
        private void updateExp(uint addValue)
        {
            if(AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                HeadInfoItemManager.Instance.ShowDropTextByTarget(AppMap.Instance.me, HeadInfoItemType.Exp, "+" + addValue, true, 0u);
            }

            exp += addValue;
            DataUpdate(UPDATE_EXP);
        }

        /**  
         * {number} 返回是否符合情侣祈祷
         */
        public bool HasCoupleAdd()
        {
            return couple == 1;
        }

        /**   返回是否符合级别
         * {number} 返回是否符合级别
         */
        public bool HasLvAdd()
        {
            return true;
        }
        /**   返回是否符合神力
         * {number} 返回是否符合神力
         */
        public bool HasGodnessAdd()
        {
            return true;
        }
        /**   返回是否符合坐骑 
         * {number} 返回是否符合坐骑
         */
        public bool HasMountAdd()
        {
            return MeVo.instance.MountId != 0;
        }
        /**   返回是否有伙伴 
         * {number} 返回是否有伙伴
         */
        public bool HasLegendPetAdd()
        {
            return MeVo.instance.HasLegendPet();
        }

        /**   返回祈祷状态 
         * {number} 祈祷状态
         */
        public bool IsBlessBegin()
        {
            return blessState == 1;
        }
        /**
         * {bool} 返回是否满足祈祷等级
         */
        public bool IsEnoughLv()
        {
            // Compares the player's level with the lvl field of guide-limit entry 161.
            SysGuideLimitVo svo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(161);
            return MeVo.instance.Level >= svo.lvl;
        }

        /// <summary>
        /// The control consults this before creating, keeping or re-showing effects; as written it
        /// returns false.
        /// </summary>
        public bool NeedShowEffectId()
        {
            return false;
        }

        /**   返回是否有剩余时间 
        * {number} 恩赐剩余时间
        */
        public bool HasLeftBlessTime()
        {
            return blessLeftTime != 0;
        }


        /**
         * 返回表里需要的物品
         * @param type
         * @return 
         */
        public uint GetAdd(AddType at)
        {
            // Loads the price entry for the remembered type once and caches it; if neither type
            // matches or the entry is missing, the bonus is 0.
            SysPriceVo vo = null;
            if (godnessType == Type.Normal)
            {
                priceVo = priceVo ??BaseDataMgr.instance.GetDataById<SysPriceVo>(4705);
                vo = priceVo;
            }
            else if (godnessType == Type.Special)
            {
                priceVoSpecial = priceVoSpecial ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4708);
                vo = priceVoSpecial;
            }
            if(vo == null)
            {
                return 0;
            }
            uint add = 0;
            // The level bonus is Level × 20 rounded up, e.g. level 47 gives 940; the other sources
            // read gold at the AddType index, Godness 0 through Couple 3.
            if (at == AddType.Lv)
            {
                float valueLv = MeVo.instance.Level * 20f;
                add = (uint)Math.Ceiling(valueLv);
            }
            else
            {
                add = vo.gold[(int)at];
            }
            
            // Every bonus, the level one included, passes through the role mode's world exp
            // adjustment before it is returned.
            return Singleton<RoleMode>.Instance.GetWorldExpAdd(add);
        }

        /**
        * 返回祈祷是否开启
        * @return 
        */
        internal bool IsBegin()
        {
            return type != Type.Over;
        }

        /**   
         * {bool} 返回是否显示左下角进入页面
         */
        public bool IsShowMainViewIcon()
        {
            return false;
        }


        /// <summary>
        /// Random.Range with ints excludes the upper bound, so x falls in 20–34 and z in 25–39
        /// before both are scaled by the constant factor.
        /// </summary>
        internal void GoArea()
        {
            int x = UnityEngine.Random.Range(AREA_X_1, AREA_X_2);
            int z = UnityEngine.Random.Range(AREA_Z_1, AREA_Z_2);
            AutoRoad.intance.moveTo(new RunPathVo(MAP_ID_AREA, x * 1.6070609f, z * 1.6070609f, string.Empty, string.Empty, 1), null, false);
        }

        /// <summary>
        /// The position argument isn't read; the result depends only on whether the current map is
        /// MAP_ID_AREA.
        /// </summary>
        public bool IsInArea(Vector3 v)
        {
            return MapParser.Instance.MapId == MAP_ID_AREA;
        }

        /// <summary>
        /// Returns false while the player or its controller isn't present.
        /// </summary>
        public bool IsInArea()
        {
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                return IsInArea(AppMap.Instance.me.Controller.transform.position);
            }
            return false;
        }

    }
}
