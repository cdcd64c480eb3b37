/*
 * Plain record with no logic; every field except unikey is a signed int.
 */
namespace com.game.data
{
    /// <summary>
    /// 子弗位置限制表
    /// </summary>
	public class SysZifuLimitVo
    {
        public uint unikey;
        public int num;
        public int attack_limit;
        public int loss_limit;
    }
}
