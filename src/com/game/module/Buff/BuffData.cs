using com.elrinia.bases.display;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Buff
{
    /// <summary>
    /// A buff held by a role: the record from the server or made from its config row, the config
    /// row itself, and when it ends. Types 2 and 5 last val milliseconds from when they are made;
    /// endTime is on the realtimeSinceStartup clock, in seconds.
    /// </summary>
    public class BuffData
    {
        public PBuff pBuff;
        public SysBuffVo buffVo;
        public float endTime;

        /// <summary>
        /// When the buff's timed effect (every pBuff.lastEffectTime milliseconds) next fires.
        /// </summary>
        private float nextEffectTime;

        public BuffData(PBuff pBuff)
        {
            this.pBuff = pBuff;
            buffVo = BaseDataMgr.instance.GetSysBuffVo(pBuff.id, pBuff.lvl);
            endTime = Time.realtimeSinceStartup + pBuff.val / 1000f;
            nextEffectTime = Time.realtimeSinceStartup + pBuff.lastEffectTime / 1000f;
        }

        public uint id
        {
            get { return pBuff.id; }
        }

        public byte type
        {
            get { return pBuff.type; }
        }

        /// <summary>
        /// Called about twice a second while the buff lasts: a buff with an effect interval works
        /// on its holder again each time the interval passes (its attributes are counted anew;
        /// the local player's come from the server).
        /// </summary>
        public void TriggerEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay)
        {
            if (pBuff.lastEffectTime == 0 || Time.realtimeSinceStartup < nextEffectTime)
            {
                return;
            }
            nextEffectTime = Time.realtimeSinceStartup + pBuff.lastEffectTime / 1000f;
            if (roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }
    }
}
