/*
 * LabaView shows queued chat lines one at a time in a top-layer strip, each for Laba_Duration
 * seconds, and hides once the queue runs dry. AddLabaMsg appends to labaList and starts the cycle
 * only when nothing is showing and the view is initialized. ShowItem then takes the front entry,
 * renders it through ChatMode.setChatItem and re-arms itself with vp_Timer. The namespace below
 * holds the chat data shapes and ChatVoFactory, which stamps each new ChatVo with a wrapping id
 * and the server time.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.module.SystemData;

[Hotfix(HotfixFlag.Stateless)]
public class LabaView : SimpleView
{
    public static LabaView INSTANCE = new LabaView();

    /// <summary>
    /// FIFO queue: entries are appended at the end, and ShowItem removes index 0.
    /// </summary>
    public List<Com.Game.Module.Chat.ChatVo> labaList = new List<Com.Game.Module.Chat.ChatVo>();
    public const float Laba_Duration = 5;
    public bool isShowLaba = false;
    private GameObject msg;
    private UISprite TipIcon;
    /// <summary>
    /// Set by the latest AddLabaMsg call and used for whichever item ShowItem renders next, so one
    /// flag covers every queued entry.
    /// </summary>
    private bool isOpenChat;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }


    protected override void Init()
    {
        msg = FindInChild<Transform>("view/zy").gameObject;
        TipIcon = FindInChild<UISprite>("view/TipIcon");
        TipIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
        TipIcon.spriteName = "900144";
        ShowItem();
    }

    public void AddLabaMsg(Com.Game.Module.Chat.ChatVo recChat, bool isopenChat = true)
    {
        labaList.Add(recChat);
        isOpenChat = isopenChat;

        // Before Init has run, messages only queue; Init calls ShowItem itself to start the cycle.
        if (!isShowLaba&& isInit)
        {
            ShowItem();
        }
    }

    private void ShowItem()
    {
        // An empty queue ends the cycle: the view hides, and clearing isShowLaba lets the next
        // AddLabaMsg restart it.
        if (labaList.Count == 0)
        {
            Hide();
            isShowLaba = false;
            return;
        }
        
        isShowLaba = true;
        Show();
        Com.Game.Module.Chat.ChatVo recChatVo = labaList[0];
        labaList.RemoveAt(0);
        Com.Game.Module.Chat.ChatMode.Instance.setChatItem(msg, recChatVo, true, isOpenChat);
        UILabel _label = msg.transform.Find("content").GetComponent<UILabel>();
        // With a label 400 wide and an icon 40 wide, the message goes to x = -200 + 40 = -160 and
        // the icon to -160 - 40 = -200, just left of the text; width is an int, so halving
        // truncates.
        msg.transform.localPosition = new Vector3(-_label.width / 2 + TipIcon.width, 0);
        TipIcon.transform.localPosition = new Vector3(msg.transform.localPosition.x - TipIcon.width, 2);
        vp_Timer.In(Laba_Duration, ShowItem);
        NGUITools.SetLayer(_label.gameObject, LayerMask.NameToLayer("TopLayer"));
    }
}

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// One chat line: its channel, who sent it (name, look, level, vip, love state, head icon),
    /// the text and, for a voice line, the stored sound's key and length in seconds.
    /// </summary>
    public class ChatVo
    {
        public uint id;
        public int time;
        public byte chatType;
        public ulong senderId;
        public string senderName = string.Empty;
        public byte senderSex;
        public byte senderJob;
        public ushort senderLvl;
        public byte senderVip;
        public byte senderLoveState;
        public string customIcon = string.Empty;
        public string content = string.Empty;
        public string soundId = string.Empty;
        public byte soundLen;
    }

    public class ChatVoFactory
    {
        private static uint chatVoId = 0;

        public static ChatVo GetChatVo()
        {
            ChatVo _chatVo = new ChatVo();
            if (chatVoId == uint.MaxValue)
            {
                chatVoId = 0;
            }
            // Post-increment hands out the value before the bump; the reset above means
            // uint.MaxValue itself is never assigned as an id.
            _chatVo.id = chatVoId++;
            _chatVo.time = ServerTime.Instance.Timestamp;
            return _chatVo;
        }
    }

    public class SendMesVo
    {
        public byte sendChatType;
        public string content;
        public string privateChatName;
        public ulong privateChatRoleId;
        public byte[] sound;
        public string soundKey;
        public byte soundLen;
    }

    public class EmotionVo
    {
        public Vector3 loacalPos;
        public string emoName;

        public EmotionVo(Vector3 Pos, string Name)
        {
            loacalPos = Pos;
            emoName = Name;
        }
    }
}
