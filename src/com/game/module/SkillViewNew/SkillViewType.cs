/*
 * Skill view kinds with explicit values one to three; zero is undefined.
 */
namespace com.game.module.SkillViewNew
{
    public enum SkillViewType
    {
        Normal = 1,
        Pet = 2,
        Refine = 3,
    }
}
