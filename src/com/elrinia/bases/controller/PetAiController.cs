using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A pet's AI: it keeps near its master, and fights the figure its master fights or that
    /// strikes its master or itself (the targets the pet's display records). A pet the player's
    /// own elf owns reports where it goes to the server.
    /// </summary>
    public class PetAiController : AiControllerBase
    {
        /// <summary>
        /// How far from its master a pet may be before it runs back.
        /// </summary>
        private const float FollowDistance = 3f;

        public ActionDisplay _currentTarget;

        private float nextThinkTime;

        public bool needSendPosition
        {
            get
            {
                TrumpVo vo = MeController == null ? null : MeController.Me.GetMeVoByType<TrumpVo>();
                return MeController != null && MeController.Me.Type == EntityType.ELFMAN && vo != null && vo.MasterVo == MeVo.instance;
            }
        }

        public void SendPosition(float x, float z)
        {
            Singleton<MapMode>.Instance.SendElfPoint((ushort)(x * 100), (ushort)(z * 100));
        }

        /// <summary>
        /// The pet drops its target and runs back to its master (to the given offset from it).
        /// </summary>
        public void ReturnToMaster(bool immediately, float offsetX, float offsetZ)
        {
            _currentTarget = null;
            TrumpVo vo = MeController.Me.GetMeVoByType<TrumpVo>();
            if (vo == null || vo.MasterDisplay == null || vo.MasterDisplay.GoBase == null)
            {
                return;
            }
            Vector3 pos = vo.MasterDisplay.GoBase.transform.position;
            if (immediately)
            {
                MeController.transform.position = new Vector3(pos.x + offsetX, MeController.transform.position.y, pos.z + offsetZ);
            }
            else
            {
                MeController.MoveTo(pos.x + offsetX, pos.z + offsetZ);
            }
        }

        public override void Reset()
        {
            base.Reset();
            _currentTarget = null;
        }

        private void Update()
        {
            if (MeController == null || Time.time < nextThinkTime)
            {
                return;
            }
            nextThinkTime = Time.time + 0.2f;
            PetDisplay pet = MeController.Me as PetDisplay;
            TrumpVo vo = MeController.Me.GetMeVoByType<TrumpVo>();
            if (pet == null || vo == null || vo.CurHp == 0 || vo.MasterDisplay == null || vo.MasterDisplay.GoBase == null)
            {
                return;
            }
            if (_currentTarget == null || _currentTarget.GoBase == null || _currentTarget.GetMeVoByType<BaseRoleVo>().CurHp == 0)
            {
                _currentTarget = pet.masterAttackDisplay ?? pet.attackMasterDisplay ?? pet.attackPetDisplay;
            }
            Vector3 master = vo.MasterDisplay.GoBase.transform.position;
            if (_currentTarget == null || _currentTarget.GoBase == null)
            {
                if (Vector3.Distance(master, MeController.transform.position) > FollowDistance)
                {
                    MeController.MoveTo(master.x, master.z);
                }
                return;
            }
            ActionVo actionVo = new ActionVo();
            actionVo.ActionType = "attack";
            actionVo.TargetPoint = _currentTarget.GoBase.transform.position;
            MeController.AttackController.AddAttackList(actionVo);
        }
    }
}
