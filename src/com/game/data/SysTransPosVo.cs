/*
 * Data record of int fields, a name string and a bool flag, with no logic or validation.
 */
namespace com.game.data
{
    public class SysTransPosVo
    {
        public uint unikey;

        /// <summary>
        /// ID
        /// </summary>
        public int id;

        /// <summary>
        /// 类型
        /// </summary>
        public int type;

        public int sub_type;

        public int level;

        public int lvl_show;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// As a bool field, show reads false until something assigns it.
        /// </summary>
        public bool show;

        public SysTransPosVo() { }

    }

}
