/*
 * Data-only holder: a start level, a default 20-to-30 time range, and two string arrays.
 */
namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 精灵对话框数据类
    /// </summary>
    class TipVo
    {
        public int startLevel;
        public int minTime = 20;
        public int maxTime = 30;
        public string[] petWords;
        public string[] quoteStrings;
    }
}
