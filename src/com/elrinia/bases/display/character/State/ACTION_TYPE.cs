/*
 * Integer action-state codes that monster controllers compare against ActionMgr.State; the values
 * are not contiguous, so new codes must avoid those already used.
 */
namespace com.elrinia.bases.display.character.state
{
    /// <summary>
    /// Action states (ActionMgr.State) the monster controllers test.
    /// </summary>
    public class ACTION_TYPE
    {
        public const int NONE = 0;
        public const int RUN = 1;
        /// <summary>
        /// The four spell codes run consecutively from 3 to 6.
        /// </summary>
        public const int SPELL1 = 3;
        public const int SPELL1_3 = 4;
        public const int SPELL1_4 = 5;
        public const int SPELL1_5 = 6;
        public const int SUFFERD = 10;
        public const int DEAD = 11;
    }
}
