/*
 * Plain record with no logic; reward and prompt are strings, null until assigned.
 */
namespace com.game.data
{
    /// <summary>
    /// 子弗位置解锁配置表
    /// </summary>
	public class SysZifuUnlockVo
    {
        public uint unikey;
        public int order;
        public int type;
        public int value;
        public string reward;
        public string prompt;
    }
}
