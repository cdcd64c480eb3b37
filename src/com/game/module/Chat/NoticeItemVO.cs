using com.game.module.main;

namespace com.game.module.Chat
{
    /// <summary>
    /// A notice or rumour waiting to scroll across the screen.
    /// </summary>
    public class NoticeItemVO
    {
        public NoticeType type;
        public string content;

        public NoticeItemVO(NoticeType type, string content)
        {
            this.type = type;
            this.content = content;
        }
    }
}
