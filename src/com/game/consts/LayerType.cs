/*
 * Names the two layer strings, Default and Mode, as constants.
 */
namespace com.game.consts
{
    /// <summary>
    /// UI层次
    /// </summary>
    public class LayerType
    {
        public const string Default = "Default";
        public const string Mode = "Mode";
    }
}
