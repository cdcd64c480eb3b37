/*
 * Shows a dialog for reporting a community moment, with a list of reasons and a free-text box.
 * OpenView stores the moment before opening, and Init reads its name and server into the title, so
 * the moment must be set first. OnReport sends the chosen reason index and the text, then closes.
 */
using com.game.module.test;
using com.game.module.Community;

using UnityEngine;


using com.game;


namespace com.game.module.Community
{
    class CommunityReportView : BaseView<CommunityReportView>
    {
        UIToggle[] togs;
        PCustomDataType.PZoneMoment zoneMoment;
        UIInput inputDesc;
        UILabel labTitle;
        public override string url
        {
            get
            {
                return "UI/Community/CommunityReportView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            labTitle = this.FindInChild<UILabel>("title");
            GameObject toggles = FindChild("togs");
            // One toggle is kept for each child of "togs", in child order, so a toggle's index is
            // the reason type that is sent.
            togs = new UIToggle[toggles.transform.childCount];
            for (int i = 0; i < togs.Length; i++)
            {
                togs[i] = toggles.transform.GetChild(i).gameObject.GetComponent<UIToggle>();
            }

            this.FindInChild<Button>("btn_cancel").onClick = (go) => { CloseView(); };
            this.FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            this.FindInChild<Button>("btn_report").onClick = OnReport;
            inputDesc = this.FindInChild<UIInput>("desc");
            inputDesc.defaultText = LanguageManager.GetWord("CommunityReportView_100");
            labTitle.text = "[5e4641]" + LanguageManager.GetWord("CommunityReportView_200") + "[1aba00]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneMoment.name, zoneMoment.servId);
        }

        void OnReport(GameObject go)
        {
            // The index of the first checked toggle becomes the type. If none is checked, type
            // stays 0, the same value as the first toggle.
            byte type = 0;
            for (byte i = 0; i < togs.Length; i++)
            {
                if (togs[i].value)
                {
                    type = i;
                    break;
                }
            }
            Singleton<CommunityControl>.Instance.ReportMoments(zoneMoment.id, type, inputDesc.value);
            CloseView();
        }

        public void OpenView(PCustomDataType.PZoneMoment zone)
        {
            zoneMoment = zone;
            base.OpenView();
        }
    }
}
