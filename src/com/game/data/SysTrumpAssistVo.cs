/*
 * Data record; unlock is a one-level array, pet_attr and role_attr are two-level uint arrays.
 */
namespace com.game.data
{
    public class SysTrumpAssistVo
    {
        public uint unikey;

        public uint lvl;

        public uint[] unlock;

        public uint[][] pet_attr;

        public uint[][] role_attr;

        public SysTrumpAssistVo() { }

    }

}
