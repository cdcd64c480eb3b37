/*
 * Public-field data record with no logic; getexp and attr are jagged arrays whose inner lengths
 * nothing here fixes or checks.
 */
namespace com.game.data
{
    public class SysShiShenVo
    {
        public uint unikey;

        public uint lvl;

        public uint exp;

        public uint display;

        public string name;

        public uint active;

        public uint diam;

        public uint[][] getexp;

        public uint[][] attr;

        public SysShiShenVo() { }

    }

}
