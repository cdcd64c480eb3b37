using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail window: a tab per box (mail, guild, notices), the box's mail count and its mails,
    /// a row each with its take and delete buttons, and the take-all and delete-all buttons.
    /// Opening it (on the mail tab) or a tab asks for the box; the notice tab lists the notices in
    /// place of the mails, and a notice's row asks for its text.
    /// </summary>
    public class MailView : BaseView<MailView>
    {
        private UILabel countLabel;
        private UIToggle tabMail;
        private UIToggle tabGuild;
        private UIToggle tabNotice;
        private UIGrid mailGrid;
        private GameObject mailTemplate;
        private GameObject noticeBox;
        private UIGrid noticeGrid;
        private GameObject noticeTemplate;
        private UILabel noticeContent;

        public override string url
        {
            get { return "UI/Mail/MailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 17; }
        }

        protected override void Init()
        {
            countLabel = FindInChild<UILabel>("count");
            tabMail = FindInChild<UIToggle>("tabs/mail");
            tabGuild = FindInChild<UIToggle>("tabs/guild");
            tabNotice = FindInChild<UIToggle>("tabs/notice");
            mailGrid = FindInChild<UIGrid>("list/grid");
            mailTemplate = FindChild("list/grid/item");
            noticeBox = FindChild("notice");
            noticeGrid = FindInChild<UIGrid>("notice/grid");
            noticeTemplate = FindChild("notice/grid/item");
            noticeContent = FindInChild<UILabel>("notice/content");
            EventDelegate.Add(tabMail.onChange, () => { if (tabMail.value) Singleton<MailControl>.Instance.GetBox((byte)MailType.mail); });
            EventDelegate.Add(tabGuild.onChange, () => { if (tabGuild.value) Singleton<MailControl>.Instance.GetBox((byte)MailType.guild); });
            EventDelegate.Add(tabNotice.onChange, () =>
            {
                noticeBox.SetActive(tabNotice.value);
                FindChild("list").SetActive(!tabNotice.value);
                if (tabNotice.value)
                    Singleton<MailControl>.Instance.GetNotices();
            });
            FindInChild<Button>("btn_takeAll").onClick = go => Singleton<MailControl>.Instance.TakeAll(Singleton<MailMode>.Instance.sort);
            FindInChild<Button>("btn_delAll").onClick = go => Singleton<MailControl>.Instance.DelAll(Singleton<MailMode>.Instance.sort);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>It opens on the mail tab, whose turning on asks for the box; a tab already on asks here.</summary>
        protected override void HandleAfterOpenView()
        {
            if (tabMail.value)
                Singleton<MailControl>.Instance.GetBox((byte)MailType.mail);
            tabMail.value = true;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == MailMode.UPDATE_LIST)
            {
                countLabel.text = Singleton<MailMode>.Instance.totalCount.ToString();
                ShowMails();
            }
            else if (code == MailMode.UPDATE_NOTICE)
                ShowNotices();
            else if (code == MailMode.UPDATE_NOTICE_CONTENT)
                noticeContent.text = Singleton<MailMode>.Instance.noticeContent;
        }

        /// <summary>
        /// A row per mail of the box (the template is the grid's first child): its title, its take
        /// button (while it has items to take) and its delete button.
        /// </summary>
        private void ShowMails()
        {
            List<PMailBasicInfo> list = Singleton<MailMode>.Instance.mailList;
            int i = 0;
            for (; i < list.Count; i++)
            {
                GameObject item = i + 1 < mailGrid.transform.childCount
                    ? mailGrid.transform.GetChild(i + 1).gameObject
                    : NGUITools.AddChild(mailGrid.gameObject, mailTemplate);
                item.name = i.ToString();
                item.SetActive(true);
                uint id = list[i].id;
                NGUITools.FindInChild<UILabel>(item, "title").text = list[i].title;
                Button take = NGUITools.FindInChild<Button>(item, "btn_take");
                take.SetActive(list[i].hasAttach);
                take.onClick = go => Singleton<MailControl>.Instance.TakeMail(id);
                NGUITools.FindInChild<Button>(item, "btn_del").onClick = go => Singleton<MailControl>.Instance.DelMail(id);
            }
            for (i = i + 1; i < mailGrid.transform.childCount; i++)
                mailGrid.transform.GetChild(i).gameObject.SetActive(false);
            mailGrid.Reposition();
        }

        /// <summary>A row per notice, its title; a click on it asks for its text.</summary>
        private void ShowNotices()
        {
            List<PMailNotice> list = Singleton<MailMode>.Instance.noticeList;
            int i = 0;
            for (; i < list.Count; i++)
            {
                GameObject item = i + 1 < noticeGrid.transform.childCount
                    ? noticeGrid.transform.GetChild(i + 1).gameObject
                    : NGUITools.AddChild(noticeGrid.gameObject, noticeTemplate);
                item.name = i.ToString();
                item.SetActive(true);
                uint id = list[i].id;
                NGUITools.FindInChild<UILabel>(item, "title").text = list[i].title;
                item.GetComponent<Button>().onClick = go => Singleton<MailControl>.Instance.GetNoticeContent(id);
            }
            for (i = i + 1; i < noticeGrid.transform.childCount; i++)
                noticeGrid.transform.GetChild(i).gameObject.SetActive(false);
            noticeGrid.Reposition();
        }
    }
}
