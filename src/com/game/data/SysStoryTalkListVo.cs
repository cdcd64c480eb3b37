using System;

namespace com.game.data
{
    /// <summary>
    /// effectShowTime is in milliseconds, so 1500 shows the expression for 1.5 seconds. Comparing
    /// chapter_id or bgId with the int ids of the chapter and background tables widens both to
    /// long.
    /// </summary>
    [System.Serializable]
    public class SysStoryTalkListVo
    {
        public uint unikey;

        /// <summary>
        /// 对话ID
        /// </summary>
        public int talkId;

        /// <summary>
        /// 章节ID
        /// </summary>
        public uint chapter_id;

        /// <summary>
        /// 背景Id
        /// </summary>
        public uint bgId;

        /// <summary>
        /// NpcId
        /// </summary>
        public uint npcId;

        /// <summary>
        /// Npc对象位置
        /// </summary>
        public int npcAlign;

        /// <summary>
        /// 表情图Id
        /// </summary>
        public uint effectId;

        /// <summary>
        /// 表情显示位置
        /// </summary>
        public int effectAlign;

        /// <summary>
        /// 表情显示时长（毫秒）
        /// </summary>
        public int effectShowTime;

        /// <summary>
        /// 话语
        /// </summary>
        public string words;

        public SysStoryTalkListVo() { }

    }

}
