namespace Com.Game.Module.Confirm
{
    /// <summary>
    /// Command names of the confirm dialogs (the cmd argument of ConfirmMgr's alerts).
    /// </summary>
    public class DialogTypeConst
    {
        public const string OK_CANCEL = "OK_CANCEL";
        public const string MATERIAL_COMBINE_CONFIRM = "MATERIAL_COMBINE_CONFIRM";
    }
}
