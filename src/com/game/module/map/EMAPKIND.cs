namespace Com.Game.Module.Map
{
    /// <summary>
    /// Map sub kinds (SysMapVo.subtype) the team screen tells apart when entering a team's map;
    /// the shared ones keep the EMapSubType numbers.
    /// </summary>
    public enum EMAPKIND
    {
        EMAPKIND_TEAMCOPY = com.game.module.map.EMapSubType.Team_Copy,
        EMAPKIND_TEAMOFFICIAL = com.game.module.map.EMapSubType.Team_Dungeon,
        EMAPKIND_MYSTERY = com.game.module.map.EMapSubType.Mysterious,
        EMAPKIND_LOVERS = com.game.module.map.EMapSubType.LOVECOPY,
        EMAPKIND_ATTALY = 101,
        EMAPKIND_MYTH = 102,
    }
}
