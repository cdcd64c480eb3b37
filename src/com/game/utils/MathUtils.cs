namespace com.game.utils
{
    /// <summary>
    /// Chance rolls: rates in the config are in ten-thousandths, so a roll is 1..10000.
    /// </summary>
    public class MathUtils
    {
        public static int Random()
        {
            return UnityEngine.Random.Range(1, 10001);
        }
    }
}
