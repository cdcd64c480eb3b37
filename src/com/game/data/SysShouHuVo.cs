/*
 * Public-field data record without behaviour; name is held as a uint, and attr is a jagged array
 * of unchecked shape.
 */
namespace com.game.data
{
    public class SysShouHuVo
    {
        public uint unikey;

        public uint id;

        public uint name;

        public uint model;

        public uint model_res;

        public uint model_ratio;

        public uint title;

        public uint[][] attr;

        public uint skill;

        public SysShouHuVo() { }

    }

}
