namespace Com.Game.Module.Chat
{
    public class ChatConst
    {
        /// <summary>
        /// Chat types of the lines that carry a link the reader can click (beyond the channels of
        /// ChatType).
        /// </summary>
        public class ChatLinkType
        {
            public const byte CONVOY_HELP = 20;
        }
    }
}
