using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;

namespace Com.Game.Module.Buff
{
    /// <summary>
    /// Counts a role's attributes anew from its buffs. A buff row's valueArray is [attribute id,
    /// 1 for a rate in ten-thousandths or else a flat value, the value]; ids of 1000 and above are
    /// states (stun, freeze ...) that set the role's state flag instead. The role's attributes
    /// without buffs are the ones it had the first time it was counted here.
    /// </summary>
    public class BuffAttr
    {
        private Dictionary<BaseRoleVo, Dictionary<PropertyConst, ulong>> baseAttrs = new Dictionary<BaseRoleVo, Dictionary<PropertyConst, ulong>>();

        public void CalcAttr(BaseRoleVo vo)
        {
            Dictionary<PropertyConst, ulong> baseAttr;
            if (!baseAttrs.TryGetValue(vo, out baseAttr))
            {
                baseAttr = new Dictionary<PropertyConst, ulong>();
                foreach (KeyValuePair<PropertyConst, UlongMixer> item in vo.AllAtts)
                {
                    baseAttr[item.Key] = item.Value.Value;
                }
                baseAttrs[vo] = baseAttr;
            }
            foreach (KeyValuePair<PropertyConst, ulong> item in baseAttr)
            {
                vo.SetAttrValueById(item.Key, item.Value);
            }
            uint stateFlag = 0;
            for (int i = 0; i < vo.BufferCount; i++)
            {
                SysBuffVo buffVo = vo.GetBuff(i).buffVo;
                if (buffVo == null || buffVo.valueArray == null || buffVo.valueArray.Length < 3)
                {
                    continue;
                }
                int attrId = buffVo.valueArray[0];
                if (attrId >= 1000)
                {
                    stateFlag |= Singleton<BuffMode>.Instance.GetBuffStateFlag(attrId);
                }
                else if (buffVo.valueArray[1] == 1)
                {
                    vo.AddAttrById(attrId, buffVo.valueArray[2], 0);
                }
                else
                {
                    vo.AddAttrById(attrId, 0, buffVo.valueArray[2]);
                }
            }
            vo.StateFlag = stateFlag;
        }
    }
}
