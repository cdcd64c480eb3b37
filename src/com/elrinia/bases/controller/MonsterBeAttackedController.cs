using com.elrinia.bases.display.character.state;
using com.game.vo;

namespace com.elrinia.bases.controller
{
    /// <summary>
    /// A monster struck by a skill: the hit effect shows, the hit action plays if it stuns, and
    /// its AI counts it as fighting.
    /// </summary>
    public class MonsterBeAttackedController : BeAttackedControllerBase
    {
        public override void BeAttacked(ActionVo actionVo)
        {
            ShowBeAttackedEffect(actionVo);
            if (CheckHurtStiff(actionVo.SkillId, false) && meController.ACTControler != null)
            {
                meController.ACTControler.SetState(ACTION_TYPE.SUFFERD);
            }
            MonsterAiController ai = meController.AiController as MonsterAiController;
            if (ai != null)
            {
                ai.SetLastFightTime();
            }
        }
    }
}
