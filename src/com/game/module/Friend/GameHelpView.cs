/*
 * Runs the in-game customer service chat with the GM. The player picks a question category, types
 * or quick-picks a message, and sees a scrolling bubble log built from PrivateChatMode.gmChatList.
 * Opening the view shows a waiting view, requests GM messages through ChatControl and rebuilds the
 * whole log. After that, PrivateChatMode events with code 24 append the newest record. Sending
 * adds the player's own record, appends it to the log and sends the text with the chosen category
 * through ChatMode. Bubble layout lives in running fields (next y, total height, message index);
 * ShowMsgs resets them on a full rebuild and advances them on each append.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// 游戏客服面板
    /// </summary>
    public class GameHelpView : ChatTopPanelView<GameHelpView>
    {
        /// <summary>
        /// Values run from 0 to 3 and match the toggles Type/1 to Type/4. The chosen value is sent
        /// as a byte with each feedback message.
        /// </summary>
        public enum questionType { Bug = 0, Answer, Suggest, Other }
        private UIInput inp_msg;
        private Button btn_send;
        private Button btn_quickReply;
        private Button btn_close;
        private GameObject ServiceText, MyTxt, GmTxt;
        private UIScrollView TXT;
        private UIPanel MsgPannel;
        private List<UIToggle> TogList = new List<UIToggle>();
        private questionType curType = questionType.Bug;

        private List<GameObject> msgList = new List<GameObject>();
        private float objY = 60f;
        private float lineY = 22f;            //每行高度估计
        private float itemHeight;
        /// <summary>
        /// This is the y position of the next bubble. It starts at startPosY, moves down by each
        /// bubble's height, and moves up again when the log is scrolled.
        /// </summary>
        private float nextPosY;
        private float startPosY = 105f;
        private float magTotalHeight;   //总高度
        private int msgIndex; //上个聊天记录
        public override string url { get { return "UI/Friend/GameHelpView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return false; } }

        protected override void Init()
        {
            btn_send = FindInChild<Button>("btn_send");
            inp_msg = FindInChild<UIInput>("inp_msg");
            inp_msg.characterLimit = 100;
            btn_close = FindInChild<Button>("btn_close");

            MyTxt = FindChild("My"); MyTxt.SetActive(false);
            GmTxt = FindChild("GM"); GmTxt.SetActive(false);
            InitTopPanel();

            TXT = FindInChild<UIScrollView>("TXT");
            // Both lookups use the same child, so the bubbles added under TXT are the children
            // that ShowMsgs destroys and shifts through MsgPannel.
            MsgPannel = FindInChild<UIPanel>("TXT");

            btn_close.onClick = e => base.CloseView();
            btn_send.onClick = OnSendClick;

            //类型checkbox
            for (var i = 0; i < 4; i++)
            {
                // Collects the toggles Type/1 to Type/4. The Contains check keeps a repeated Init
                // from adding the same toggle twice.
                var item = FindInChild<UIToggle>("Type/" + (i + 1));
                if (!TogList.Contains(item)) TogList.Add(item);
            }
            btn_quickReply = FindInChild<Button>("btn_reply");
            btn_quickReply.onClick = BtnQuickReplyOnClick;
        }

        internal void BtnQuickReplyOnClick(GameObject go)
        {
            // The new visibility is taken from the current state before the GM phrase list is
            // loaded, so each click flips the panel.
            var isActive = !quickReplyView.activeSelf;
            initQuickReplyLang("ChatView.QuickReplyGM");
            quickReplyView.SetActive(isActive);
        }

        private void UpdateTogList()
        {
            foreach (var tog in TogList)
            {
                // The toggle's own name sets its type, so it must parse as a byte; "1" maps to
                // questionType.Bug.
                var index = Byte.Parse(tog.name) - 1;
                // The handler is reassigned on every open, which replaces the previous one instead
                // of stacking. Only a toggle turning on changes curType.
                tog.onStateChange = (s) =>
                {
                    if (s)
                    {
                        curType = (questionType)index;
                    }
                };
            }
            // Selects the first toggle, so each opening starts in the Bug category.
            TogList[0].value = true;
        }

        public void AddPriGmChatMsg(string text)
        {
            // Records an incoming GM message as unread and not the player's own. It adds the
            // record to the shared list, then lets PrivateChatMode handle the new-log update.
            var _PrivChatRecord = new PrivChatRecord();
            _PrivChatRecord.content = text;
            _PrivChatRecord.isRead = false;
            _PrivChatRecord.isSelf = false;
            _PrivChatRecord.time = com.game.module.SystemData.ServerTime.Instance.Timestamp;
            _PrivChatRecord.soundLen = 0;

            Singleton<PrivateChatMode>.Instance.gmChatList.Add(_PrivChatRecord);
            Singleton<PrivateChatMode>.Instance.UpdateNewGmLog(_PrivChatRecord);
        }

        protected override void HandleAfterOpenView()
        {
            // The waiting view stays up until updateMsg receives code 24 from PrivateChatMode.
            Singleton<WaitingView>.Instance.OpenView();
            Singleton<ChatControl>.Instance.ReqGMOnew();

            Singleton<PrivateChatMode>.Instance.HasGetGmMessage = false;

            Singleton<ChatMode>.Instance.HaveAnswer = false;
            UpdateTogList();
            // Full rebuild: destroys the old bubbles and lays out the whole stored list.
            ShowMsgs(false);
        }
        protected override void HandleBeforeCloseView()
        {
            // Only the references are dropped here. The bubble objects themselves are destroyed by
            // the next full rebuild when the view reopens.
            msgList.Clear();
            if (Singleton<FriendView>.Instance.IsOpened)
            {
                Singleton<FriendView>.Instance.SelectAfterCloseHelper();
            }
            Singleton<PrivateChatMode>.Instance.CheckWriteGMchatLog();
        }

        void OnSendClick(GameObject go)
        {
            string content = inp_msg.value;
            content = content.Trim();

            // Length is counted in bytes of the default encoding, so a single ASCII character (1
            // byte) is rejected with a message.
            int length = UTF8Encoding.Default.GetBytes(content).Length;
            if (length < 2)
            {
                MessageManager.Show(LanguageManager.GetWord("GameHelpView_100"));
                return;
            }

            if (string.Empty == content)
            {
                inp_msg.value = string.Empty;
                return;
            }

            // The filtered text is what gets stored and shown in the log.
            content = Singleton<ChatView>.Instance.FilterContent(content);
            var _PrivChatRecord = new PrivChatRecord();
            _PrivChatRecord.content = content;
            _PrivChatRecord.isRead = true;
            _PrivChatRecord.isSelf = true;
            _PrivChatRecord.time = com.game.module.SystemData.ServerTime.Instance.Timestamp;
            _PrivChatRecord.soundLen = 0;

            if(!Singleton<PrivateChatMode>.Instance.gmChatList.Contains(_PrivChatRecord))
                Singleton<PrivateChatMode>.Instance.gmChatList.Add(_PrivChatRecord);
            // Appends only the newest record, the one added above, to the bubble log.
            ShowMsgs(true);

            // The input is cleared only after its text has been handed to ChatMode.
            Singleton<ChatMode>.Instance.SendGMfeedback((byte)curType, inp_msg.value);
            inp_msg.value = string.Empty;

            Singleton<PrivateChatMode>.Instance.CheckWriteGMchatLog();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdatedWithParam += UpdateNewLogInfo;
            Singleton<PrivateChatMode>.Instance.dataUpdated += updateMsg;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<PrivateChatMode>.Instance.dataUpdatedWithParam -= UpdateNewLogInfo;
            Singleton<PrivateChatMode>.Instance.dataUpdated -= updateMsg;
        }
        /// <summary>
        /// 收到私聊消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        /// <param name="param"></param>
        public void UpdateNewLogInfo(object sender, int code, object param)
        {
            // Unlike updateMsg, this does nothing while the view is hidden and never closes the
            // waiting view.
            if (sender == Singleton<PrivateChatMode>.Instance && code == 24 && gameObject != null && gameObject.activeSelf)
            {
                ShowMsgs(true);
            }
        }

        public void updateMsg(object sender, int code)
        {
            if (sender == Singleton<PrivateChatMode>.Instance && code == 24 && gameObject != null)
            {
                // Code 24 is the answer that the waiting view opened by HandleAfterOpenView is
                // waiting for.
                if (Singleton<WaitingView>.Instance.IsOpened == true)
                {
                    Singleton<WaitingView>.Instance.CloseView();
                }

                if(gameObject.activeSelf)
                    ShowMsgs(true);
            }
        }

        private void ShowMsgs(bool isAddOne = false)
        {
            // A full rebuild resets the layout: the total height goes back to 50, the index to 0,
            // and the next bubble to startPosY.
            if (isAddOne == false)
            {
                for (int i = MsgPannel.transform.childCount - 1; i >= 0; i--)
                {
                    GameObject.Destroy(MsgPannel.transform.GetChild(i).gameObject);
                }

                msgList.Clear();
                magTotalHeight = 50f;
                msgIndex = 0;
                nextPosY = startPosY;
            }

            var chatList = new List<PrivChatRecord>();

            // In append mode only the last record of gmChatList is laid out. Otherwise the shared
            // list itself is iterated.
            if (isAddOne && Singleton<PrivateChatMode>.Instance.gmChatList.Count > 0)
                chatList.Add(Singleton<PrivateChatMode>.Instance.gmChatList[Singleton<PrivateChatMode>.Instance.gmChatList.Count - 1]);
            else
                chatList = Singleton<PrivateChatMode>.Instance.gmChatList;

            float addItemHeight = 0;
            foreach (var info in chatList)
            {
                msgIndex++;
                GameObject item;
                if (msgIndex >= msgList.Count)
                {
                    item = NGUITools.AddChild(TXT.gameObject, info.isSelf ? MyTxt : GmTxt);
                    item.name = info.isSelf ? "friend/right" : "friend/left";
                    msgList.Add(item);
                }
                else
                    item = msgList[msgIndex];
                item.gameObject.SetActive(true);
                item.transform.localPosition = new Vector3(-390, nextPosY, 0f);

                SetItemInfomation(item, info);
                // Each bubble's height is its widget bounds plus a 6-unit gap. For example, a
                // 36-high bubble moves nextPosY down by 42 and adds 42 to the total.
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(item.transform, item.transform);

                addItemHeight = b.size.y + 6;
                magTotalHeight += addItemHeight;
                nextPosY -= addItemHeight;
            }

            // When the content is taller than the panel's clip height, every child is shifted up
            // by the overflow. For example, a clip height of 400 and a total of 430 shift all
            // bubbles up by 30. In append mode the shift is capped at the new bubble's height,
            // because earlier overflow was already scrolled away. nextPosY moves with the bubbles,
            // so the next bubble lands below the last one.
            if (magTotalHeight - MsgPannel.clipRange.w > 0)
            {
                var addHeight = magTotalHeight - MsgPannel.clipRange.w;
                if (isAddOne && addHeight > addItemHeight)
                {
                    addHeight = addItemHeight;
                }
                nextPosY += addHeight;
                for (int j = 0; j < MsgPannel.transform.childCount; j++)
                {
                    var trans = MsgPannel.transform.GetChild(j);
                    Vector3 vec = trans.localPosition;
                    vec.y += addHeight;
                    trans.localPosition = vec;
                }
            }
        }

        private void SetItemInfomation(GameObject item, PrivChatRecord info)
        {
            var dimmed = NGUITools.FindInChild<UISprite>(item, "bg");
            var talktext = NGUITools.FindInChild<UILabel>(item, "content");
            var content = NGUITools.FindInChild<UISprite>(item, "head/icon");

            NGUITools.SetActive(dimmed, true);
            NGUITools.SetActive(talktext, true);
            NGUITools.SetActive(content, true);

            content.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The player's bubble shows the head sprite for their job. GM bubbles use the
            // GameManager sprite from the same atlas.
            content.spriteName = info.isSelf ? Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job) : "GameManager";
            // Wraps the text in an NGUI colour tag.
            talktext.text = string.Format("[5e4641]{0}[-]", info.content);

            Vector2 dPos = NGUIText.CalculatePrintedSize(talktext.text);

            // A multi-line bubble takes the label's width plus 20 and the printed height plus 16.
            // A single-line bubble shrinks to the printed width plus 20 at a fixed height of 36.
            // The player's own text is left-aligned when wrapped and right-aligned when it fits on
            // one line.
            if (isMutiline(talktext))
            {
                dimmed.SetDimensions(talktext.width + 20, (int)dPos.y + 16);
                if (info.isSelf)
                    talktext.alignment = NGUIText.Alignment.Left;
            }
            else
            {
                dimmed.SetDimensions((int)dPos.x + 20, 36);
                if (info.isSelf)
                    talktext.alignment = NGUIText.Alignment.Right;
            }
        }

        private bool isMutiline(UILabel txt)
        {
            // A label at least twice its font size high counts as wrapped. For example, with font
            // size 20 the label needs a height of 40 or more.
            if (txt.height < txt.fontSize * 2) return false;
            return true;
        }

        protected override void OnQuickReply(string reply)
        {
            // The reply goes through the normal send path, including its length check and
            // filtering. OnSendClick ignores its argument, so null is passed.
            inp_msg.value = reply;
            OnSendClick(null);
        }

        protected override void EmotionOnClick(GameObject obj)
        {
        }
    }
}
