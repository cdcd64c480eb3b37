/*
 * Config row pairing a jagged reward table with a model array and model_type.
 */
namespace com.game.data
{
    public class SysLoginGiftVo
    {
        public uint unikey;
        public uint id;
        public uint[][] reward;
        public uint[] model;
        public uint model_type;
    }
}
