namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Action states a role's action controller is compared with (ActionControler.State).
    /// </summary>
    public static class ActionControlMode
    {
        public const int Death = com.elrinia.bases.display.character.state.ACTION_TYPE.DEAD;
    }
}
