namespace com.game.consts
{
    /// <summary>
    /// The codes are strings because several of them contain letters: B00, H00, T00 and M00. Each
    /// field name is M_ followed by its code.
    /// </summary>
    public class ModuleConst
    {
        /// <summary>
        /// 对应Logical的IModule的子类(100)
        /// </summary>
        public const string M_100 = "100";
        /// <summary>
        /// 对应Logical的IModule的子类(600)
        /// </summary>
        public const string M_600 = "600";
        /// <summary>
        /// 对应Logical的IModule的子类(B00)
        /// </summary>
        public const string M_B00 = "B00";
        /// <summary>
        /// 对应Logical的IModule的子类(700)
        /// </summary>
        public const string M_700 = "700";
        /// <summary>
        /// 对应Logical的IModule的子类(H00)
        /// </summary>
        public const string M_H00 = "H00";
        /// <summary>
        /// 对应Logical的IModule的子类(T00)
        /// </summary>
        public const string M_T00 = "T00";
        /// <summary>
        /// 对应Logical的IModule的子类(M00)
        /// </summary>
        public const string M_M00 = "M00";
    }
}
