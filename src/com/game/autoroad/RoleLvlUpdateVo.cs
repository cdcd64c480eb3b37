namespace com.game.autoroad
{
    /// <summary>
    /// A level-up just taken: the levels before and after, while isRoleLvlUpdate holds.
    /// </summary>
    public class RoleLvlUpdateVo
    {
        public bool isRoleLvlUpdate;
        public int oldLvl;
        public int newLvl;

        public RoleLvlUpdateVo(bool isRoleLvlUpdate, int oldLvl, int newLvl)
        {
            this.isRoleLvlUpdate = isRoleLvlUpdate;
            this.oldLvl = oldLvl;
            this.newLvl = newLvl;
        }
    }
}
