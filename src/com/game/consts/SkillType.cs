/*
 * Skill categories with explicit values one to six; zero has no member.
 */
namespace com.game.consts
{
    public enum SkillType
    {
        RoleSkill = 1,
        PetSkill = 2,
        MonsterSkill = 3,
        SPE_Skill = 4,
	    GUILD_SKILL = 5,
	    EQUIPT_SKILL = 6,
    }
}
