namespace com.game.module.map
{
    /// <summary>
    /// Map kinds of the map table (SysMapVo.type).
    /// </summary>
    public enum EMapType
    {
        World = 1,
        Copy = 2,
        Daily = 3,
        Party = 4,
    }

    /// <summary>
    /// Map sub kinds of the map table (SysMapVo.subtype).
    /// </summary>
    public enum EMapSubType
    {
        PK = 1,
        Team_Copy,
        Team_Dungeon,
        Guild_Siege,
        Guild_PreBattle,
        Star_War,
        WorldBossCopy,
        WorldConvoy,
        CrossBoss,
        Cross_TeamDuel,
        Brave_Duel,
        UIIn1VS1,
        Maze,
        Mysterious,
        Bounty,
        HolyCup,
        RedTower,
        TeamHook,
        LOVECOPY,
        ZHFB,
        MP_DropAble,
        DAILY_EQUIP,
        ExpCopy,
        GoldCopy,
        FightAwakeCopy,
        MaidCopy,
        MountCopy,
        PolishCopy,
        RefineCopy,
        RelicCopy,
        TrumpCopy,
        WingCopy,
        ArtifactMaterial,
        BladeMaterial,
        EquipMaterial,
        MaidMaterial,
        MountMaterial,
        PetMaterial,
        TrumpMaterial,
        WingMaterial,
        MemoryStream,
    }

    /// <summary>
    /// Kinds of the elements placed in a map's data.
    /// </summary>
    public enum EMapItemType
    {
        NPC = 4,
        Monster = 5,
    }
}

namespace com.game.module.map
{
    /// <summary>
    /// The kinds of copy the copy tips tell apart.
    /// </summary>
    public enum mapTYpe
    {
        fuben,
        exp,
        gold,
        Material,
        team,
    }
}
