namespace com.game.data
{
    /// <summary>
    /// model_url is a byte (0–255). map is a flat array rather than one id, and speed and
    /// model_ratio are unsigned.
    /// </summary>
    public class SysTaskConveyVo
    {
        public uint unikey;

        /// <summary>
        /// 任务ID
        /// </summary>
        public uint taskId;

        /// <summary>
        /// 名称
        /// </summary>
        public string name;

        /// <summary>
        /// 模型来自资源地址
        /// </summary>
        public byte model_url;

        /// <summary>
        /// 模型ID
        /// </summary>
        public uint model;

        /// <summary>
        /// 有多少生成量
        /// </summary>
        public uint print;

        /// <summary>
        /// 模型比例
        /// </summary>
        public uint model_ratio;

        /// <summary>
        /// 移动速度
        /// </summary>
        public uint speed;

        /// <summary>
        /// 目的地地图
        /// </summary>
        public uint[] map;

        public SysTaskConveyVo() { }

    }

}
