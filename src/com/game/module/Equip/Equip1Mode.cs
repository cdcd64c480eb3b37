using com.game.module.test;

namespace Com.Game.Module.Equip
{
    /// <summary>
    /// Equipment smelting (destroy): tells the smelt screen when a smelt went through.
    /// </summary>
    public class Equip1Mode : BaseMode<Equip1Mode>
    {
        public readonly int UPDATE_EQUIP_DESTORY = 1;

        public void UpdateEquipDestroy()
        {
            DataUpdate(UPDATE_EQUIP_DESTORY);
        }
    }
}
