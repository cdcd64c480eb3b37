using PCustomDataType;

namespace Com.Game.Module.Role.Equip
{
    /// <summary>
    /// Told which piece of the equipment list was picked for a forge screen.
    /// </summary>
    public delegate void AlchemyEquipNotification(PGoods goods);
}
