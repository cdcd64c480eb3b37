/*
 * Groups six integer constants, valued one through six, for use as codes.
 */
namespace com.game.module.Trump
{
    public class TrumpTitleConstant
    {
        public const int JING = 1;

        public const int MU = 2;

        public const int SHUI = 3;

        public const int HUO = 4;

        public const int TU = 5;

        public const int XUANXI = 6;
    }
}
