/*
 * Data holders for private and GM chat history: each conversation is a role id with its list of
 * records, and ChatSoundGetVo carries a sound key together with the tween and button tied to its
 * playback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    public class PriGmChatVo
    {
        public ulong roleId = 0;
        public List<PrivChatRecord> contentList = new List<PrivChatRecord>();
    }

    public class PrivChatVo
    {
        public ulong roleId = 0;
        public List<PrivChatRecord> contentList = new List<PrivChatRecord>();
    }

    public class PrivChatRecord
    {
        public int time = 0;
        public byte soundLen = 0;
        public string soundId;
        public string content;
        public bool isSelf = false;
        public bool isRead = false;
        public bool isDaulf = false;
    }

    public class ChatSoundGetVo
    {
        public string key;
        public bool playCover = true;
        public TweenAlpha progress;
        public Button btnSound;
    }
}
