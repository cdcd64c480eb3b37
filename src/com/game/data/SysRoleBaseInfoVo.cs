/*
 * Public-field record with no logic; SkillList is held as a single string rather than a
 * collection.
 */
namespace com.game.data
{
    public class SysRoleBaseInfoVo
    {
        public uint unikey;
        public int JobId;
        public string Name;
        public string Model;
        public int print;//0 为男, 1 为女
        public string SkillList;
        public int weapon;
    }
}
