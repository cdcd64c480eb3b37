namespace com.game.data
{
    /// <summary>
    /// Holds two display setups. The second keeps model_radio1 unsigned but makes height1 and
    /// show_angle1 signed, so only those two can hold negatives.
    /// </summary>
    public class SysSpiritSystemVo
    {
        public uint unikey;

        /// <summary>
        /// 精灵id
        /// </summary>
        public uint id;

        /// <summary>
        /// 模型id
        /// </summary>
        public uint model;

        /// <summary>
        /// 资源id
        /// </summary>
        public uint res;

        /// <summary>
        /// 路线
        /// </summary>
        public uint route;

        /// <summary>
        /// 精灵名称
        /// </summary>
        public string name;

        /// <summary>
        /// 图标
        /// </summary>
        public uint icon;

        /// <summary>
        /// 模型缩放
        /// </summary>
        public uint model_radio;

        public uint show_angle;

        public uint[] condition;

        /// <summary>
        /// 模型高度
        /// </summary>
        public uint height;

        /// <summary>
        /// effect is signed, unlike the other ids here.
        /// </summary>
        public int effect;

        public uint model_radio1;

        public int height1;

        public int show_angle1;

        public SysSpiritSystemVo() { }

    }

}
