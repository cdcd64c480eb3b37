/*
 * Holds client-side guard state: the last guard info message, a particle map, and a show-guard
 * setting stored in local variables with its value inverted. The constructor creates guardInfo at
 * the start, so the equip reply can set equippedId before any info reply arrives.
 */
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.vo;
using Proto;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteMode : BaseMode<GuardSpriteMode>
    {
        public const int UPDATE_GUARD_INFO = 1001;
        public const int UPDATE_GUARD_ACTIVE = 1002;
        public const int UPDATE_GUARD_EQUIPT = 1003;
        public GuardInfoMsg_63_1 guardInfo;
        /// <summary>
        /// Created empty in the constructor and not read or written anywhere else in this class.
        /// </summary>
        public Dictionary<ParticleSystem, float[]> Particles;
        private string IsShowGuardKey = "IsShowGuardKey";

        public bool isShowGuard
        {
            set
            {
                //不显示还是显示的逻辑是反的
                LocalVarManager.SetBool(IsShowGuardKey, !value);
            }

            // Reading inverts the stored bool again, so after setting true the property reads
            // true.
            get { return !LocalVarManager.GetBool(IsShowGuardKey); }

        }

        public GuardSpriteMode()
        {
            guardInfo = new GuardInfoMsg_63_1();
            Particles = new Dictionary<ParticleSystem, float[]>();
        }

    }
}
