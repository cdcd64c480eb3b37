/*
 * String codes naming the kinds of task action, collected as public constants on one class that
 * has no other members.
 */
namespace com.game.module.Task
{
	using XLua;
	[Hotfix]
    public class TaskAction
    {
        /// <summary>
        /// Being const, each value is copied into calling code at compile time, so code that uses
        /// these must be rebuilt after an edit.
        /// </summary>
        public const string Npc = "n";
        public const string MONSTER = "m";
        public const string FB = "fb";
        public const string FBT = "fbt";
        public const string FB_Normal = "pfb";
        public const string FB_Elite = "jfb";
        public const string FB_Hard = "kfb";
        public const string Draw = "cj";
        public const string HouDong = "hd";
        public const string Flower_Give = "zs";
        public const string Flower_Recive = "sd";
        public const string Mall_Limit = "sh";
        public const string Item = "gm";
        public const string Collect = "t";
        public const string SilkRoad = "sr";
        public const string Protect = "protect";
        public const string TzNpc = "tznpc";
        public const string MapEnter = "fbjq";
        public const string QiangHua = "qh";
        public const string Guide = "gd";
        public const string Special = "ts";

    }
}
