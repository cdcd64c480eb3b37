using UnityEngine;
using com.game.module.test;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail window: a tab per box (mail, guild), the box's mail count, and the take-all and
    /// delete-all buttons. Opening it (or a tab) asks for the box.
    /// </summary>
    public class MailView : BaseView<MailView>
    {
        private UILabel countLabel;
        private UIToggle tabMail;
        private UIToggle tabGuild;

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
            EventDelegate.Add(tabMail.onChange, () => { if (tabMail.value) Singleton<MailControl>.Instance.GetBox((byte)MailType.mail); });
            EventDelegate.Add(tabGuild.onChange, () => { if (tabGuild.value) Singleton<MailControl>.Instance.GetBox((byte)MailType.guild); });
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

        protected override void HandleAfterOpenView()
        {
            Singleton<MailControl>.Instance.GetBox(Singleton<MailMode>.Instance.sort);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == MailMode.UPDATE_LIST)
                countLabel.text = Singleton<MailMode>.Instance.totalCount.ToString();
        }
    }
}
