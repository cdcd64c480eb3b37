namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// Ids of activity functions whose rule text the rules window shows (the daily activity id).
    /// </summary>
    public class ActiveEnum
    {
        public enum ActiveFunctionID
        {
            Adventure = 20
        }
    }
}
