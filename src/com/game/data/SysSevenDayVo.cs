/*
 * Holds one record as public fields with no logic; unset uint fields stay zero, and name, dec and
 * reward stay null.
 */
namespace com.game.data
{
    public class SysSevenDayVo
    {
        public uint unikey;

        public uint id;

        public string name;

        public uint type;

        public uint subtype;

        public uint level;

        public uint tran;

        public uint condition;

        public uint[][] reward;

        public string dec;

        public SysSevenDayVo() { }

    }

}
