namespace com.game
{
    /// <summary>
    /// Character facing names; a Direction value is the angle (degrees around the up axis) that
    /// BaseDisplay.ChangeDire takes.
    /// </summary>
    public class CharacterAction
    {
        public enum Direction
        {
            RIGHT_JUST = 90
        }
    }
}
