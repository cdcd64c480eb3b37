namespace com.game.Public.Tip
{
    /// <summary>
    /// The state of a prize (a stage chest): not reached, ready to claim, claimed.
    /// </summary>
    public enum ENPrizeType
    {
        PI_PRIZE_STATUS_NONE = 0,
        PI_PRIZE_STATUS_CAN_CLAIM = 1,
        PI_PRIZE_STATUS_CLAIMED = 2
    }
}
