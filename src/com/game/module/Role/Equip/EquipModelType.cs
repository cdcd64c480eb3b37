namespace com.game.module.Role.Equip
{
    /// <summary>
    /// Equipment kinds (SysEquipVo.type) the bag treats apart: the riding kind holds the
    /// guardian god (守护神), which expires.
    /// </summary>
    public enum EquipModelType
    {
        RIDE = 5,
    }

    /// <summary>
    /// Equipment sub kinds (SysEquipVo.subtype).
    /// </summary>
    public enum EquipSubType
    {
        SHOUHUSHEN = 14,
    }
}
