namespace com.elrinia.bases.display.character.State
{
    /// <summary>
    /// Action states (ActionMgr.State) a figure's controller sets or tests.
    /// </summary>
    public class StateName
    {
        public const int none = -1;
        public const int idel = 0;
        public const int run = 1;
        public const int ridgag = 2;
        public const int fly = 19;
        public const int walk = 44;
        public const int Mount = 45;
    }
}
