namespace com.game.data
{
    /// <summary>
    /// url and re_url are text; priority and is_tan are unsigned numbers.
    /// </summary>
    public class SysSubcontractVo
    {
        public uint unikey;

        /// <summary>
        /// 类型
        /// </summary>
        public uint id;

        /// <summary>
        /// 外网id
        /// </summary>
        public string url;

        /// <summary>
        /// 内网Id
        /// </summary>
        public string re_url;

        /// <summary>
        /// 优先级
        /// </summary>
        public uint priority;

        /// <summary>
        /// 检测tan
        /// </summary>
        public uint is_tan;

        public SysSubcontractVo() { }

    }

}
