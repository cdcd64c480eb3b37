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
        // a worn piece, as the companion equipment panel names it: the tip shows it as on the equipment list (take off)
        Wear = EquipListShow
    }
}
