/*
 * Sums bonuses from, and checks for, the player's active buffs for upgrade features. Each method
 * walks every buff held by MeVo.instance and looks up its SysBuffVo by buff id and level. It then
 * acts only on entries whose type matches a fixed code. The rate methods add up a bonus from
 * valueArray, and the Hav methods stop at the first match. Nothing is cached, so each result
 * reflects the buff list at call time.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;

namespace Assets.Scripts.com.game.module
{
    public class GlobalBuffMode : BaseMode<GlobalBuffMode>
    {
        public const int UPDATE_BUFF = 1000;

        /// <summary>
        /// 强化buff增加
        /// </summary>
        public float GetStrengthenRateAdd(float srcRate)
        {
            // Each matching buff adds a flat amount, valueArray[2] / 100, when valueArray[1] is 0;
            // otherwise it adds a share of srcRate, srcRate * valueArray[2] / 10000. Example:
            // srcRate 0.5 with valueArray[2] 2000 adds 0.1, while valueArray[1] 0 with
            // valueArray[2] 500 adds 5. Several matching buffs stack by plain addition, and 0 is
            // returned when none match.
            float ret = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                Com.Game.Module.Buff.BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo tempVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (tempVo.type == 11)                
                    if (tempVo.valueArray[1] == 0)
                        ret += (tempVo.valueArray[2] / 100);
                    else
                        ret += (srcRate * (tempVo.valueArray[2] / 10000f));
            }
            return ret;
        }

        /// <summary>
        /// 是否有强化石buff
        /// </summary>
        /// <returns></returns>
        public  bool HavStrengStoneBuff()
        {
            // Returns true at the first buff whose config type is 14; an empty buff list gives
            // false.
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                Com.Game.Module.Buff.BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo tempVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (tempVo.type == 14)
                    return true;

            }

            return false;
        }
        /// <summary>
        /// 是否有淬火石
        /// </summary>
        /// <returns></returns>
        public bool HavRefineStoneBuff()
        {
            // Same scan as HavStrengStoneBuff, matching type 17.
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                Com.Game.Module.Buff.BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo tempVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (tempVo.type == 17)
                    return true;
            }
             
            return false;
        }
        /// <summary>
        /// 是否有打磨石
        /// </summary>
        /// <returns></returns>
        public bool HavPolishStoneBuff()
        {
            // Same scan as HavStrengStoneBuff, matching type 19.
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                Com.Game.Module.Buff.BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo tempVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (tempVo.type == 19)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 精炼buff增加
        /// </summary>
        public float GetRefineRateAdd(PEquipPos equiptPos, float srcRate)
        {
            float ret = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                Com.Game.Module.Buff.BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo tempVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                // valueArray[0] is an upper bound on the current refine level: refine 5 with
                // valueArray[0] 10 counts, refine 11 does not. The bonus follows the same
                // flat-or-share rule as GetStrengthenRateAdd.
                if (tempVo.type == 12 && equiptPos.refine <= tempVo.valueArray[0])
                    if (tempVo.valueArray[1] == 0)
                        ret += (tempVo.valueArray[2] / 100);
                    else
                        ret += (srcRate * (tempVo.valueArray[2] / 10000f));
            }
            return ret;
        }
        /// <summary>
        /// 升级坐骑星级增加
        /// </summary>
        public  float GetMountEvolveRateAdd(int star, float srcRate)
        {
            float ret = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                Com.Game.Module.Buff.BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo tempVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                // Same bound check as GetRefineRateAdd but against star; a star equal to
                // valueArray[0] still qualifies.
                if (tempVo.type == 13 && star <= tempVo.valueArray[0])
                    if (tempVo.valueArray[1] == 0)
                        ret += (tempVo.valueArray[2] / 100);
                    else
                        ret += (srcRate * (tempVo.valueArray[2] / 10000f));
            }
            return ret;
        }

        public string ToAddString(float val)
        {
            // Only positive values produce text, e.g. 5 gives a green-tagged " +5%"; zero or a
            // negative value gives an empty string, so nothing is shown.
            if (val > 0)
            {
                return ColorUtils.GetColorText("[1aba00]", " +" + val + "%");
            }
            return string.Empty;
        }
    }
}
