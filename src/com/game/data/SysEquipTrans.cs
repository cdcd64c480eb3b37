/*
 * Data row holding an exp value and a silver amount per unikey.
 */
namespace com.game.data
{
    public class SysEquipTrans
    {
        public uint unikey;
        public uint exp;
        public int silver;
    }
}
