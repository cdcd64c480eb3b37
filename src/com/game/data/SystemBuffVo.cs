/*
 * Plain record marked Serializable so runtime serialization can store its fields; it has no logic.
 */
using System;

namespace com.game.data
{
    /// <summary>
    /// 特殊效果
    /// </summary>
    [Serializable]
    public class SystemBuffVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string desc;
    }
}
