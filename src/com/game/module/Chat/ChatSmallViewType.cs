namespace Com.Game.Module.Chat
{
    /// <summary>The screen a small chat strip sits on.</summary>
    public enum ChatSmallViewType
    {
        MainView = 1,
    }
}
