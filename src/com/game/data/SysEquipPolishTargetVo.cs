namespace com.game.data
{
    public class SysEquipPolishTargetVo
    {
        public int id;
        public uint[] att;
    }
}
