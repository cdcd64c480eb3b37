namespace com.game.consts
{
    /// <summary>
    /// Which buttons an equipment tip shows, by where it was opened from.
    /// </summary>
    public enum EquiptTipsState
    {
        NullState,
        NoBtns,
        FuncBtns,
        BagShow,
        BagShowCompare,
        EquipListShow,
        OtherShow,
        Wear
    }
}
