/*
 * Pairs a boss card type config row with total and current counters.
 */
using com.game.data;
using com.game.manager;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookVO
    {
        public SysBossCardTypeVo vo = null;
        public uint total = 0;
        public uint cur = 0;
    }
}
