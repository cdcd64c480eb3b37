/*
 * Shows the latest two chat lines in a strip that lives on a GameObject the caller passes in, and
 * opens the full chat window when the text is clicked. OpenView(go, type) stores the object before
 * the base open runs, so Init can find its "msg" label. While the view is registered, every
 * ChatMode update carrying UPDATE_CHAT_MSG is pushed into a small rolling buffer and the label
 * text is rebuilt from it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// The chat strip on a screen (the main screen's bottom): the latest lines of any channel;
    /// a click on it opens the chat window.
    /// </summary>
    public class ChatSmallView : BaseView<ChatSmallView>
    {
        /// <summary>
        /// Upper bound on the rolling buffer; the label never shows more than this many messages.
        /// </summary>
        private const int LINES = 2;

        private ChatSmallViewType type;
        private UILabel msgLabel;
        /// <summary>
        /// Oldest message first; the rebuild walks it in this order, so the newest line is at the
        /// bottom.
        /// </summary>
        private List<ChatVo> lines = new List<ChatVo>();

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public void OpenView(GameObject go, ChatSmallViewType type)
        {
            // Assigned before OpenView, so the view works on this existing object.
            gameObject = go;
            this.type = type;
            OpenView();
        }

        protected override void Init()
        {
            msgLabel = FindInChild<UILabel>("msg");
            UIEventListener.Get(msgLabel.gameObject).onClick = go => Singleton<ChatView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdatedWithParam += ChatUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ChatMode>.Instance.dataUpdatedWithParam -= ChatUpdated;
        }

        private void ChatUpdated(object sender, int code, object param)
        {
            // Other codes are ignored, and param is cast to ChatVo only for this code.
            if (code != Singleton<ChatMode>.Instance.UPDATE_CHAT_MSG)
                return;
            lines.Add((ChatVo)param);
            // With LINES = 2, a third message drops the first, so the buffer holds the second and
            // third.
            if (lines.Count > LINES)
                lines.RemoveAt(0);
            string chatText = string.Empty;
            foreach (ChatVo vo in lines)
            {
                if (chatText.Length > 0)
                    chatText += "\n";
                // Only a senderId above 1 gets the "name: " prefix; ids 0 and 1 show the content
                // alone, e.g. "name: text" versus "text".
                chatText += (vo.senderId > 1 ? vo.senderName + ": " : string.Empty) + vo.content;
            }
            msgLabel.text = chatText;
        }
    }
}
