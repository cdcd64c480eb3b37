/*
 * Plain data object of public fields with no behaviour; strArg starts empty rather than null,
 * while effects stays null until assigned.
 */
namespace Com.Game.Module.Trump
{
    using XLua;

    [Hotfix]
    public class TrumpSpecialEffectVo
    {
        public int value;
        public int startEffect;
        public bool rotationForMain;
        public float effectTime;
        public int rate;
        public int intArg1;
        public int intArg2;
        public int intArg3;
        public string strArg = string.Empty;
        public int[] effects;
        public int skillId;
    }
}
