namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>Which top three KingWarTop3View shows: the qualifying ranking's or the finals'.</summary>
    public enum KingWarTop3Type
    {
        rank = 1,
        finals
    }
}
