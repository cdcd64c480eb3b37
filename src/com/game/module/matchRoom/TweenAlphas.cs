namespace com.game.module.matchRoom
{
    /// <summary>
    /// A TweenAlpha the click and top-message fades add by this name, so removing it leaves the
    /// object's other alpha tweens alone.
    /// </summary>
    public class TweenAlphas : TweenAlpha
    {
    }
}
