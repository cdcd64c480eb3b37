using com.game.data;
using com.game.manager;
using com.game.vo;

namespace com.game.Public.Message
{
    /// <summary>
    /// The skill screen's checks before an upgrade is asked for: the skill has a next level, the
    /// player's level reaches it and the gold covers its cost (beiley); a failed check says why.
    /// </summary>
    public class SkillViewLogic
    {
        public static bool IsMoneyEnough(SysSkillBaseVo skill)
        {
            return skill != null && MeVo.instance.gold >= skill.beiley;
        }

        public static bool CheckSkillCanUpgrade(SysSkillBaseVo skill)
        {
            SysSkillBaseVo next = skill == null || skill.next == 0 ? null : BaseDataMgr.instance.GetSysSkillBaseVo((uint)skill.next);
            if (next == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewLogic_100"));
                return false;
            }
            if (MeVo.instance.Level < next.lvl)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("SkillViewLogic_200"), next.lvl));
                return false;
            }
            if (!IsMoneyEnough(skill))
            {
                ErrorCodeManager.ShowError(4);
                return false;
            }
            return true;
        }
    }
}
