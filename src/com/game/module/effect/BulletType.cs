namespace com.game.module.effect
{
    /// <summary>
    /// bullet.Type与XML配置必须一致
    /// </summary>
    public enum BulletType
    {
        /// <summary>
        /// 正常子弹
        /// </summary>
        Normal = 1,    
        /// <summary>
        /// 弹开
        /// </summary>
        Push = 2,
        /// <summary>
        /// :穿透
        /// </summary>
        Penetration = 3,
        /// <summary>
        ///伤害一次穿透
        /// </summary>
        Penetration_OneDamage = 4,              
        /// <summary>
        /// 指定位置升空（左右飞近/远）
        /// </summary>
        Auto = 5,      
        /// <summary>
        /// 指定位置警告自动升空（左右飞近/远）
        /// </summary>
        Auto_Warning = 6,   
        /// <summary>
        /// 自由发射[鼠标选择位置](左右飞近/远)
        /// </summary>
        Use_Warning = 7,      
       /// <summary>
        /// 自由发射[目标跟踪]（左右飞近/远）
        /// </summary>
        Trace = 8,       
        /// <summary>
        /// 正弦运动 - 位置自动（Width）左右飞近/远
        /// </summary>
        SinPath = 9,     
        /// <summary>
        /// 跟随人物飞（位置左右不可变）
        /// </summary>
        FollowOwner = 10,   
        /// <summary>
        /// 指定位置，自动到相应的Width（左右飞近/远）
        /// </summary>
        AutoWidth = 11,      
        /// <summary>
        /// 指定位置自动（左右飞近/远）[需要动态配置子弹个数]连续（暂时不要用）
        /// </summary>
        Link = 12,     
       /// <summary>
        /// 指定位置直接飞出——不需要飞行子弹（左右飞近/远）
        /// </summary>
        Rotation = 13,    
        /// <summary>
        /// 警告区域随机放子弹
        /// </summary>
        Random_Warning = 14,
        /// <summary>
        /// 从某位置飞出直线，再返回
        /// </summary>
        Return = 15,
        /// <summary>
        /// 射线
        /// </summary>
        Ray = 16,
        /// <summary>
        /// 弹射
        /// </summary>
        Ejection = 17,
    }
}
