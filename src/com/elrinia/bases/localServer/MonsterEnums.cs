namespace com.elrinia.bases.localServer
{
    /// <summary>
    /// Indexes into a monster model's speed list: moving and attacking.
    /// </summary>
    public enum MonsterBaseSpeed
    {
        MonsterBaseSpeed_Move = 0,
        MonsterBaseSpeed_Attack = 1,
    }

    /// <summary>
    /// Monster qualities of the monster table; elite and above show their name and level.
    /// </summary>
    public enum MonsterQuality
    {
        NormalMonster = 0,
        EliteMonster = 1,
    }
}
