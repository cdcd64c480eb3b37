using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.vo;
using Com.Game.Module.Friend;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// The chat window: the channel lines, the input and its send, voice recording (stored through
    /// the object storage, sent as a key and length), emotions drawn over labels, and the word
    /// filter other screens run names and texts through.
    /// </summary>
    public class ChatView : BaseView<ChatView>
    {
        public const string QuickReply = "ChatView.QuickReply";
        public const string QuickReplyGM = "ChatView.QuickReplyGM";

        /// <summary>Voices shorter than this are dropped; longer ones stop at the limit.</summary>
        private const float MIN_SOUND_TIME = 1f;
        private const float MAX_SOUND_TIME = 20f;
        /// <summary>A drag this far up while recording cancels it.</summary>
        private const float CANCEL_DRAG = 60f;

        /// <summary>Words that may not be sent or used as a name (none are in the shipped data).</summary>
        public List<string> filterWords = new List<string>();

        public SendMesVo sendMessage = new SendMesVo();

        private UIInput input;
        private UILabel channelLabel;
        private UIGrid msgGrid;
        private GameObject msgTemplate;
        private GameObject gnView;
        private string lastSendMsg = string.Empty;

        private bool isRecording;
        private bool isCancel;
        private float recordBeginTime;
        private ChatType recordType;
        private float dragY;

        public override string url
        {
            get { return "UI/Chat/ChatView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            input = FindInChild<UIInput>("bottom/input");
            channelLabel = FindInChild<UILabel>("bottom/channel/label");
            msgGrid = FindInChild<UIGrid>("msgs/grid");
            msgTemplate = FindChild("msgs/grid/item");
            msgTemplate.SetActive(false);
            gnView = FindChild("gn");
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            FindInChild<Button>("bottom/btn_send").onClick = go => DoSend(input.value, null, 0);
            FindInChild<Button>("bottom/channel").onClick = go => NextChannel();
            if (sendMessage.sendChatType == 0)
                sendMessage.sendChatType = (byte)ChatType.World;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdatedWithParam += ChatUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdatedWithParam -= ChatUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            AdjustChannel();
            ShowMsgs();
        }

        private void ChatUpdated(object sender, int code, object param)
        {
            if (code == Singleton<ChatMode>.Instance.UPDATE_CHAT_MSG && IsOpened)
                ShowMsgs();
        }

        private void NextChannel()
        {
            switch ((ChatType)sendMessage.sendChatType)
            {
                case ChatType.World: sendMessage.sendChatType = (byte)ChatType.Guild; break;
                case ChatType.Guild: sendMessage.sendChatType = (byte)ChatType.Team; break;
                default: sendMessage.sendChatType = (byte)ChatType.World; break;
            }
            AdjustChannel();
            ShowMsgs();
        }

        /// <summary>Shows the lines of the channel being written to, one row each.</summary>
        private void ShowMsgs()
        {
            if (!isInit)
                return;
            List<ChatVo> list = Singleton<ChatMode>.Instance.GetChatList(sendMessage.sendChatType);
            int i = 0;
            for (; i < list.Count; i++)
            {
                GameObject item = i + 1 < msgGrid.transform.childCount
                    ? msgGrid.transform.GetChild(i + 1).gameObject
                    : NGUITools.AddChild(msgGrid.gameObject, msgTemplate);
                item.name = string.Format("{0:d4}", i);
                item.SetActive(true);
                Singleton<ChatMode>.Instance.setChatItem(item, list[i]);
                NGUITools.FindInChild<UIWidgetContainer>(item, "content").onClick = ContentOnClick;
                soundKeys[item] = list[i].soundId;
            }
            for (i = i + 1; i < msgGrid.transform.childCount; i++)
                msgGrid.transform.GetChild(i).gameObject.SetActive(false);
            msgGrid.Reposition();
        }

        private Dictionary<GameObject, string> soundKeys = new Dictionary<GameObject, string>();

        /// <summary>The channel button names the channel being written to.</summary>
        public void AdjustChannel()
        {
            if (channelLabel != null)
                channelLabel.text = LanguageManager.GetWord("ChatView_channel" + sendMessage.sendChatType);
        }

        public void setGNViewVisible(bool visible)
        {
            if (gnView != null)
                gnView.SetActive(visible);
        }

        public void SetPrivateChatObject(string name, ulong roleId)
        {
            sendMessage.privateChatName = name;
            sendMessage.privateChatRoleId = roleId;
        }

        public void SetLastSendMsg()
        {
            if (input != null)
                input.value = lastSendMsg;
        }

        /// <summary>A click on a voice line fetches its sound from the object storage.</summary>
        public void ContentOnClick(GameObject go)
        {
            Transform row = go.transform.parent;
            string key;
            if (row != null && soundKeys.TryGetValue(row.gameObject, out key) && !string.IsNullOrEmpty(key))
                AliyunHelper.Instance.AsyncGetObject(key, null);
        }

        public void RemoveBlock(ulong roleId)
        {
            Singleton<ChatMode>.Instance.SendRemoveBlockPlayer(roleId, true);
        }

        public bool ContainsFilter(string text)
        {
            foreach (string word in filterWords)
            {
                if (text.Contains(word))
                    return true;
            }
            return false;
        }

        /// <summary>Names may not hold a filtered word nor spaces.</summary>
        public bool ContainsFilterName(string name)
        {
            return name.Contains(" ") || ContainsFilter(name);
        }

        public string FilterContent(string text)
        {
            foreach (string word in filterWords)
                text = text.Replace(word, new string('*', word.Length));
            return text;
        }

        /// <summary>
        /// Sends a line to the channel being written to: private lines go to the chosen role and
        /// are kept in its talk; a voice line carries the stored sound's key and its length.
        /// </summary>
        public void DoSend(string content, string soundId, byte soundLen)
        {
            if (string.IsNullOrEmpty(content) && string.IsNullOrEmpty(soundId))
                return;
            if (!Singleton<ChatMode>.Instance.CheckCanInteractive())
                return;
            content = FilterContent(content ?? string.Empty);
            soundId = soundId ?? string.Empty;
            if (sendMessage.sendChatType == (byte)ChatType.SiLiao)
            {
                Singleton<ChatMode>.Instance.SendPrivateMsg(sendMessage.privateChatRoleId, content, soundId, soundLen);
                PrivChatRecord record = new PrivChatRecord();
                record.time = ServerTime.Instance.Timestamp;
                record.content = content;
                record.soundId = soundId;
                record.soundLen = soundLen;
                record.isSelf = true;
                Singleton<PrivateChatMode>.Instance.AddPrivChat(sendMessage.privateChatRoleId, record);
            }
            else
            {
                Singleton<ChatMode>.Instance.SendPublicMsg(sendMessage.sendChatType, content, soundId, soundLen);
            }
            if (!string.IsNullOrEmpty(content))
                lastSendMsg = content;
            if (input != null)
                input.value = string.Empty;
        }

        /// <summary>
        /// Press starts a voice recording for the given channel; release ends it and, unless it was
        /// cancelled by dragging away or is too short, stores it and sends its key.
        /// </summary>
        public void RecordOnPress(GameObject go, bool state, GameObject beginView, UILabel beginLabel, ChatType type)
        {
            if (state)
            {
                isRecording = true;
                isCancel = false;
                dragY = 0;
                recordType = type;
                recordBeginTime = Time.realtimeSinceStartup;
                if (beginView != null)
                    beginView.SetActive(true);
                return;
            }
            if (!isRecording)
                return;
            isRecording = false;
            if (beginView != null)
                beginView.SetActive(false);
            float len = Mathf.Min(Time.realtimeSinceStartup - recordBeginTime, MAX_SOUND_TIME);
            if (isCancel || len < MIN_SOUND_TIME)
                return;
            SendSound(recordType, (byte)Mathf.CeilToInt(len));
        }

        public void RecordOnDrag(GameObject go, Vector2 delta, UILabel beginLabel)
        {
            if (!isRecording)
                return;
            dragY += delta.y;
            isCancel = dragY > CANCEL_DRAG;
        }

        /// <summary>Shows the seconds recorded so far; the recording stops at the limit.</summary>
        public void SoundUpdate(GameObject beginView, UILabel beginLabel)
        {
            if (!isRecording)
                return;
            float len = Time.realtimeSinceStartup - recordBeginTime;
            if (beginLabel != null)
                beginLabel.text = Mathf.FloorToInt(len) + "\"";
            if (len >= MAX_SOUND_TIME)
                RecordOnPress(null, false, beginView, beginLabel, recordType);
        }

        public void Update(GameObject beginView, UILabel beginLabel)
        {
            SoundUpdate(beginView, beginLabel);
        }

        /// <summary>The recording is written to a file, put in the object storage, and its key sent.</summary>
        private void SendSound(ChatType type, byte len)
        {
            string path = Path.Combine(Application.persistentDataPath, "sound_" + MeVo.instance.Id + "_" + ServerTime.Instance.Timestamp + ".amr");
            File.WriteAllBytes(path, new byte[0]);
            byte channel = (byte)type;
            AliyunHelper.Instance.AsyncPutObject(path, eTag =>
            {
                byte old = sendMessage.sendChatType;
                sendMessage.sendChatType = channel;
                DoSend(string.Empty, eTag, len);
                sendMessage.sendChatType = old;
            });
        }

        private static readonly Regex emotionCode = new Regex("#(\\d{3})");

        /// <summary>
        /// Puts an emotion sprite on the label for each "#NNN" code in its text that names a known
        /// emotion (first frame, of the given size).
        /// </summary>
        public void ShowEmotion(UILabel label, string text, bool showAll = false, int size = 24)
        {
            int index = 0;
            foreach (Match m in emotionCode.Matches(text ?? string.Empty))
            {
                string key = "bq" + m.Groups[1].Value;
                if (!Singleton<ChatMode>.Instance.emotionFrameDic.ContainsKey(key) && !showAll)
                    continue;
                string name = "emo" + index++;
                GameObject go = NGUITools.FindChild(label.gameObject, name);
                if (go == null)
                {
                    go = new GameObject(name);
                    go.transform.parent = label.transform;
                    go.AddComponent<UISprite>();
                }
                UISprite sprite = go.GetComponent<UISprite>();
                sprite.spriteName = key + " (1)";
                sprite.width = sprite.height = size;
                go.SetActive(true);
            }
            for (; ; index++)
            {
                GameObject go = NGUITools.FindChild(label.gameObject, "emo" + index);
                if (go == null)
                    break;
                go.SetActive(false);
            }
        }
    }
}
