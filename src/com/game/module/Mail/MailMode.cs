using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail box of each kind (MailType): its mails and count, and the new-mail marks the main
    /// screen shows (the function menu's red dot, the small mail icon).
    /// </summary>
    public class MailMode : BaseMode<MailMode>
    {
        public const int UPDATE_LIST = 1;
        public const int UPDATE_NEW = 2;

        public byte sort = (byte)MailType.mail;
        public byte totalCount;
        public List<PMailBasicInfo> mailList = new List<PMailBasicInfo>();
        public byte newNormalCount;
        public byte newGuildCount;
        public bool ShowMainViewSmallIconTips;

        public override bool ShowTips
        {
            get { return newNormalCount + newGuildCount > 0; }
        }

        public void UpdateList(byte sort, byte totalCount, List<PMailBasicInfo> list)
        {
            this.sort = sort;
            this.totalCount = totalCount;
            mailList = list;
            if (sort == (byte)MailType.guild)
                newGuildCount = 0;
            else
                newNormalCount = 0;
            ShowMainViewSmallIconTips = false;
            DataUpdate(UPDATE_LIST);
        }

        public void UpdateNewMail(byte normalCount, byte guildCount)
        {
            newNormalCount = normalCount;
            newGuildCount = guildCount;
            ShowMainViewSmallIconTips = normalCount + guildCount > 0;
            DataUpdate(UPDATE_NEW);
        }
    }
}
