namespace com.game.manager
{
    /// <summary>A reward row's state: not reached yet, ready to take, taken.</summary>
    public enum StatusReward
    {
        canNotGet = 0,
        Get = 1,
        hadGet = 2,
    }
}
