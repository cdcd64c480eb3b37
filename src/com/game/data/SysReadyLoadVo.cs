/*
 * Public-field record; mainid and subid are strings, while maintype, subtype, priority and job are
 * ints.
 */
namespace com.game.data
{
    public class SysReadyLoadVo
    {
        public uint unikey;

        public int id;

        public int maintype;

        public int subtype;

        public string mainid;

        public string subid;

        public int priority;

        public int job;
    }
}
