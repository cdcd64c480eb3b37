namespace Com.Game.Module.Activity
{
    /// <summary>
    /// Update codes of ActivityMode that other views switch on.
    /// </summary>
    public enum ActivityEvent
    {
        SEVERACTIVITY = 1
    }
}
