/*
 * Data record whose mon and reward strings stay unparsed here; group_1 and group are separate int
 * fields.
 */
namespace com.game.data
{
    public class SysTeamDungeonVo
    {
        public uint unikey;

        public int id;

        public string mon;

        public string reward_show;

        public string first_reward;

        public int group_1;

        public int group;

        public string group_name;

        public SysTeamDungeonVo() { }

    }

}
