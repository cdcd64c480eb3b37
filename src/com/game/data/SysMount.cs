namespace com.game.data {
    /// <summary>
    /// type, compound_soul and resolve_soul are bytes, so values above 255 cannot be stored. Array
    /// columns such as model, mount_res and head_pic are null until assigned, so check them before
    /// indexing.
    /// </summary>
    public class SysMount {
        /// <summary>
        /// 唯一码
        /// </summary>
        public uint unikey;

        /// <summary>
        /// 坐骑ID
        /// </summary>
        public uint id;

        /// <summary>
        /// 形象
        /// </summary>
        public uint[] model;

        /// <summary>
        /// 坐骑资源
        /// </summary>
        public uint[] mount_res;

        /// <summary>
        /// 头像
        /// </summary>
        public uint[] head_pic;

        /// <summary>
        /// 坐骑模型放大比例
        /// </summary>
        public int[] model_ratio;

        /// <summary>
        /// An int array like model_ratio but held separately, so either may be null.
        /// </summary>
        public int[] model_ratio2;
        public int model_angle;

        /// <summary>
        /// 类型
        /// </summary>
        public byte type;

        /// <summary>
        /// 名称
        /// </summary>
        public string name;

        /// <summary>
        /// 注灵目标
        /// </summary>
        public uint soul_id;

        /// <summary>
        /// 合成物
        /// </summary>
        public byte compound_soul;

        /// <summary>
        /// 分解物
        /// </summary>
        public byte resolve_soul;

        /// <summary>
        /// 属性
        /// </summary>
        public uint[][] att;

        /// <summary>
        /// 速度
        /// </summary>
        public int[] speed;

        /// <summary>
        /// 骨骼名称
        /// </summary>
        public string bone_path;

        /// <summary>
        /// 骨骼名称
        /// </summary>
        public string bone_path1;

        /// <summary>
        /// 特效
        /// </summary>
        public uint[] effect;

        public bool isDouble;
        public uint price;

        public bool is_wing;

        public uint[][] fixed_att;

        /// <summary>
        /// 转生丹
        /// </summary>
        public uint[] rebirth_cost;
        /// <summary>
        /// Jagged, while rebirth_cost is flat; each inner array may differ in length.
        /// </summary>
        public uint[][] rebirth_limit;

        public int image_size;
    }

}
