/*
 * Shows a dialog for forwarding a community post with a remark. OpenView builds the quote from the
 * chosen post and then opens the view. Init wires the buttons, the text input and the emotion
 * panel, and HandleAfterOpenView fills the quote from what OpenView stored. Sending passes the
 * post id and typed text to CommunityControl, tells CommunityMode to refresh, and closes the
 * dialog.
 */
using UnityEngine;

using com.game.module.test;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.net;

namespace com.game.module.Community
{
    class CommunityForwardView : BaseView<CommunityForwardView>
    {
        QuoteItem quoteItem;
        /// <summary>
        /// Quote shown in the dialog. OpenView(zone) sets it before the view opens, so
        /// HandleAfterOpenView and OnSend need that call to come first.
        /// </summary>
        PCustomDataType.PZoneMomentForwardInfo openInfo;
        UIInput input;
        GameObject emotionPkgView;

        public override string url
        {
            get
            {
                return "UI/Community/CommunityForwardView.assetbundle";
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
            FindInChild<Button>("btn_cancel").onClick = (o) => { CloseView(); };
            FindInChild<Button>("btn_send").onClick = OnSend;


            quoteItem = new QuoteItem(FindChild("quote"));
            input = FindInChild<UIInput>("desc");



            // The emotion panel starts hidden and CommunityView fills it. The emotion button then
            // lets CommunityView open it against the text input.
            emotionPkgView = FindInChild<Transform>("bq").gameObject;
            emotionPkgView.SetActive(false);
            Singleton<CommunityView>.Instance.initEmotions(emotionPkgView);

            FindInChild<Button>("btn_biaoqing").onClick = (o) =>
            {
                Singleton<CommunityView>.Instance.OpenEmotions(input, emotionPkgView);
            };
        }
        protected override void HandleAfterOpenView()
        {

            quoteItem.SetData(openInfo);
        }

        void OnSend(GameObject go)
        {
            // In both branches of OpenView, openInfo.id holds the id of the post whose forward
            // button was pressed. That post is the one forwarded, with input.value as the remark.
            Singleton<CommunityControl>.Instance.Forward(openInfo.id, input.value);
            Singleton<CommunityMode>.Instance.DataUpdate(14);
            CloseView();
        }

        public void OpenView(PCustomDataType.PZoneMoment zone)
        {
            // If the post is itself a forward, the dialog quotes the first post it forwards but
            // keeps the outer post's id. Otherwise the post's own fields are copied into a new
            // quote object.
            if (zone.forwardMoment.Count > 0)
            {
                openInfo = zone.forwardMoment[0];
                openInfo.id = zone.id;
            }
            else
            {
                openInfo = new PCustomDataType.PZoneMomentForwardInfo();
                openInfo.birthday = zone.birthday;
                openInfo.content = zone.content;
                openInfo.customIcon = zone.customIcon;
                openInfo.id = zone.id;
                openInfo.job = zone.job;
                openInfo.name = zone.name;
                openInfo.roleId = zone.roleId;
                openInfo.servId = zone.servId;
                openInfo.sex = zone.sex;
                openInfo.time = zone.time;
            }

            OpenView();
        }


    }
}
