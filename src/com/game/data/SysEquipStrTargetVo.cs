namespace com.game.data
{
    public class SysEquipStrTargetVo
    {
        public int id;
        public uint[] att;
    }
}
