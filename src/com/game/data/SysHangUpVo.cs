/*
 * Small config row of three uint fields, found through BaseDataMgr by class.
 */
namespace com.game.data
{
    public class SysHangUpVo
    {
        public uint unikey;
        public uint id;
        public uint map;
    }
}
