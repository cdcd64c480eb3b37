namespace com.game.module.Compose
{
    /// <summary>
    /// Promotions of the first open days; a GiftType value is the open day its gift ends on
    /// (GiftSevenDayMode.GetDayCountDwon counts down to it).
    /// </summary>
    public class PromoteType
    {
        public enum GiftType
        {
            BLOOD = 3
        }
    }
}
