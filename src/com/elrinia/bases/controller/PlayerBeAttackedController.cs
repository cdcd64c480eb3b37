using com.elrinia.bases.display.character.state;
using com.game.vo;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A player struck by a skill: the hit effect shows and, if the hit stuns, the hit action
    /// plays.
    /// </summary>
    public class PlayerBeAttackedController : BeAttackedControllerBase
    {
        public override void BeAttacked(ActionVo actionVo)
        {
            ShowBeAttackedEffect(actionVo);
            if (CheckHurtStiff(actionVo.SkillId, false) && meController.ACTControler != null)
            {
                meController.ACTControler.SetState(ACTION_TYPE.SUFFERD);
            }
        }
    }
}
