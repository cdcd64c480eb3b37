using System;

namespace com.game.data
{
    /// <summary>
    /// [Serializable]; chapterId is int while SysStoryTalkListVo.chapter_id is uint.
    /// </summary>
    [System.Serializable]
    public class SysStoryChapterVo
    {
        public uint unikey;

        /// <summary>
        /// 章配置ID
        /// </summary>
        public int chapterId;

        /// <summary>
        /// 章名称
        /// </summary>
        public string chapterName;

        /// <summary>
        /// 剧情名称
        /// </summary>
        public string storyName;

        public SysStoryChapterVo() { }

    }

}
