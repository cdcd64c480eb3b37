/*
 * Holds one wave and reward progress snapshot, built by UpdateDungeonProcess and sent with
 * UPDATE_PROCESS.
 */
namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonProcessVo
    {
        public byte type;
        public byte wave;
        public byte waveSum;
        public uint rewardValue;
        public uint rewardData;
        public uint extraParam;
        public byte addAttr;
    }
}
