/*
 * Tells whether a system function may be used by looking up the current map's type, but the
 * two-argument overload returns true for every input.
 */
namespace com.game.manager
{
    using com.game.utils;

    public class SysFunMgr
    {
        public static SysFunMgr instance = new SysFunMgr();

        public bool operable(string sysFunId)
        {
            uint mapId = MapParser.Instance.MapId;
            int mapType = BaseDataMgr.instance.GetMapVo(mapId).type;
            return this.operable(mapType, sysFunId);
        }

        public bool operable(int mapType, string sysFunId)
        {
            return true;
        }
    }
}
