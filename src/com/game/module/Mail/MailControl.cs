/*
 * Handles the mail replies and sends the mail requests, passing results to MailMode. Replies
 * carrying a code show the error and stop when it is non-zero. The new-mail push and the notice
 * replies have no code and always update the mode. A box's list reply is filed under the sort
 * GetBox stored. Delete-all and take-all answer by asking for their box again, so the list is
 * redrawn from fresh data.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Mail
{
    /// <summary>
    /// Mail protocol, module 12 (cmd 12*256 + sub): the box list (1), delete (3), take an
    /// attachment (4), the new-mail push (6), delete all (7) and take all (8) of a box, the notice
    /// box's notices (9) and a notice's text (10).
    /// </summary>
    public class MailControl : BaseControl<MailControl>
    {
        protected override void NetListener()
        {
            // 12*256 + 1 = 3073; the others follow the same rule, 3075 for sub 3 up to 3082 for
            // sub 10.
            AppNet.main.addCMD(3073, Fun_12_1);
            AppNet.main.addCMD(3075, Fun_12_3);
            AppNet.main.addCMD(3076, Fun_12_4);
            AppNet.main.addCMD(3078, Fun_12_6);
            AppNet.main.addCMD(3079, Fun_12_7);
            AppNet.main.addCMD(3080, Fun_12_8);
            AppNet.main.addCMD(3081, Fun_12_9);
            AppNet.main.addCMD(3082, Fun_12_10);
        }

        void Fun_12_1(INetData data)
        {
            MailGetBoxListMsg_12_1 msg = new MailGetBoxListMsg_12_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The box is the sort the last GetBox stored in the mode.
            Singleton<MailMode>.Instance.UpdateList(Singleton<MailMode>.Instance.sort, msg.totalCount, msg.mailList);
        }

        void Fun_12_3(INetData data)
        {
            MailDelMailMsg_12_3 msg = new MailDelMailMsg_12_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Passes the deleted ids and the box's new total count; no list is asked for again
            // here.
            Singleton<MailMode>.Instance.DelMails(msg.mailIds, msg.totalCount);
        }

        void Fun_12_4(INetData data)
        {
            MailTakeAttachMsg_12_4 msg = new MailTakeAttachMsg_12_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the taken mail's id goes to the mode.
            Singleton<MailMode>.Instance.TakeAttach(msg.mailId);
        }

        void Fun_12_6(INetData data)
        {
            MailNewMailInformMsg_12_6 msg = new MailNewMailInformMsg_12_6();
            msg.read(data.GetMemoryStream());
            // The counts of new normal and guild mails are passed on as pushed.
            Singleton<MailMode>.Instance.UpdateNewMail(msg.normalCount, msg.guildCount);
        }

        void Fun_12_7(INetData data)
        {
            MailDelAllMsg_12_7 msg = new MailDelAllMsg_12_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Asks for the box again, which also makes it the mode's current sort.
            GetBox(msg.sort);
        }

        void Fun_12_8(INetData data)
        {
            MailGetAllAttachMsg_12_8 msg = new MailGetAllAttachMsg_12_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            GetBox(msg.sort);
        }

        void Fun_12_9(INetData data)
        {
            MailNoticeInfoMsg_12_9 msg = new MailNoticeInfoMsg_12_9();
            msg.read(data.GetMemoryStream());
            Singleton<MailMode>.Instance.UpdateNotices(msg.list);
        }

        void Fun_12_10(INetData data)
        {
            MailGetNoticeContentMsg_12_10 msg = new MailGetNoticeContentMsg_12_10();
            msg.read(data.GetMemoryStream());
            // The text is stored before the update fires, so listeners read the new content.
            Singleton<MailMode>.Instance.noticeContent = msg.content;
            Singleton<MailMode>.Instance.DataUpdate(MailMode.UPDATE_NOTICE_CONTENT);
        }

        public void GetBox(byte sort)
        {
            // Stored before sending, since Fun_12_1 files the reply under this sort.
            Singleton<MailMode>.Instance.sort = sort;
            AppNet.gameNet.send(Module_12.write_12_1(sort));
        }

        /// <summary>
        /// On code 0, Fun_12_7 refreshes the box named in the reply.
        /// </summary>
        public void DelAll(byte sort)
        {
            AppNet.gameNet.send(Module_12.write_12_7(sort));
        }

        /// <summary>
        /// On code 0, Fun_12_8 refreshes the box named in the reply.
        /// </summary>
        public void TakeAll(byte sort)
        {
            AppNet.gameNet.send(Module_12.write_12_8(sort));
        }

        public void TakeMail(uint mailId)
        {
            AppNet.gameNet.send(Module_12.write_12_4(mailId));
        }

        public void DelMail(uint mailId)
        {
            AppNet.gameNet.send(Module_12.write_12_3(mailId));
        }

        public void GetNotices()
        {
            AppNet.gameNet.send(Module_12.write_12_9());
        }

        public void GetNoticeContent(uint id)
        {
            // The text arrives in 12_10 and is stored as noticeContent.
            AppNet.gameNet.send(Module_12.write_12_10(id));
        }
    }
}
