namespace Com.Game.Module.Summon
{
    /// <summary>
    /// The summon-boss kinds (PSummonNextTime.bossType) the daily activity list tells apart.
    /// </summary>
    public class SummonView
    {
        public enum ESummonType
        {
            Weapon = 1,
            Fashion = 2
        }
    }
}
