namespace com.game.module.UI
{
    /// <summary>
    /// A span of time split into days, hours, minutes and seconds.
    /// </summary>
    public class TimeProp
    {
        public int Days;
        public int Hours;
        public int Minutes;
        public int Seconds;
    }
}
