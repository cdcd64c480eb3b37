using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail box of each kind (MailType): its mails and count, the notice box's notices and the
    /// text of the one read, and the new-mail marks the main screen shows (the function menu's red
    /// dot, the small mail icon).
    /// </summary>
    public class MailMode : BaseMode<MailMode>
    {
        public const int UPDATE_LIST = 1;
        public const int UPDATE_NEW = 2;
        public const int UPDATE_NOTICE = 3;
        public const int UPDATE_NOTICE_CONTENT = 4;

        public byte sort = (byte)MailType.mail;
        public byte totalCount;
        public List<PMailBasicInfo> mailList = new List<PMailBasicInfo>();
        public byte newNormalCount;
        public byte newGuildCount;
        public bool ShowMainViewSmallIconTips;
        public List<PMailNotice> noticeList = new List<PMailNotice>();
        public string noticeContent = string.Empty;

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

        /// <summary>Mails deleted (12_3): their rows go, and the box's count is the one given.</summary>
        public void DelMails(List<uint> ids, byte totalCount)
        {
            mailList.RemoveAll(m => ids.Contains(m.id));
            this.totalCount = totalCount;
            DataUpdate(UPDATE_LIST);
        }

        /// <summary>A mail's items taken (12_4): its row has nothing more to take.</summary>
        public void TakeAttach(uint mailId)
        {
            foreach (PMailBasicInfo mail in mailList)
            {
                if (mail.id == mailId)
                    mail.hasAttach = false;
            }
            DataUpdate(UPDATE_LIST);
        }

        public void UpdateNotices(List<PMailNotice> list)
        {
            noticeList = list;
            DataUpdate(UPDATE_NOTICE);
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
