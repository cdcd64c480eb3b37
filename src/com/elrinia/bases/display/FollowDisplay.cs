using com.elrinia.bases.display.character;

namespace com.elrinia.bases.display
{
    /// <summary>
    /// A follower drawn as a player figure (EntityType_Follow).
    /// </summary>
    public class FollowDisplay : PlayerDisplay
    {
    }
}
