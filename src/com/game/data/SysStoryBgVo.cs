using System;

namespace com.game.data
{
    /// <summary>
    /// [Serializable]; bgId is int here while SysStoryTalkListVo.bgId is uint.
    /// </summary>
    [System.Serializable]
    public class SysStoryBgVo
    {
        public uint unikey;

        /// <summary>
        /// 背景Id
        /// </summary>
        public int bgId;

        /// <summary>
        /// 半身背景图集
        /// </summary>
        public int halfBgAtlas;

        /// <summary>
        /// 半身图片名
        /// </summary>
        public string halfBgSprite;

        public SysStoryBgVo() { }

    }

}
