/*
 * Shows a popup telling the player someone sent them flowers, and lets them reply either by
 * private chat or by sending flowers back. The flag passed to OpenView picks one of two paths.
 * With the flag set, a flower request is sent and a waiting screen is shown first. Without it, the
 * view opens at once and sends the request after opening. When the view opens with the flag set,
 * updateView reads the received message from FlowerMode, stores its sender and builds the text,
 * and both buttons use that sender's role id before closing the popup.
 */
using System;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Chat;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerAlertView : BaseView<FlowerAlertView>
    {
        private UILabel txtName;

        private UILabel txtContent;

        private Button btnChat;

        private Button btnFeedback;

        /// <summary>
        /// Sender of the message being shown. It is set only in updateView, so the chat and flower
        /// buttons depend on updateView having run first.
        /// </summary>
        private PFlowerRole data;
        /// <summary>
        /// Set in OpenView(bool) and read in HandleAfterOpenView to choose between filling the
        /// content and sending the request.
        /// </summary>
        private bool requsetData;

        public FlowerAlertView() : base()
        {
        }

        public override string url
        {
            get
            {
                return "UI/Flower/FlowerReceiveAlert.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }


        protected override void Init()
        {
            txtContent = FindInChild<UILabel>("content");
            txtName = FindInChild<UILabel>("name");
            btnChat = FindInChild<Button>("btn_chat");
            btnFeedback = FindInChild<Button>("btn_flower");

            FindInChild<Button>("btn_close").onClick = go => { CloseView(); };

            btnChat.onClick = OnPrivateChatClick;
            btnFeedback.onClick = OnFeedBackClick;

        }

        public void OpenView(bool requestdata)
        {
            requsetData = requestdata;
            if (requsetData)
            {
                Singleton<FlowerControl>.Instance.request6();
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // With the flag set, the flower message is expected to be in FlowerMode already, so
            // the text is built straight away.
            if (requsetData)
            {
                updateView();
            }
            else
            {
                Singleton<FlowerControl>.Instance.request6();
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void updateView()
        {
            FlowerReadMsg_52_6 readData = Singleton<FlowerMode>.Instance.ReceiveFlowerMsg;
            data = readData.sender;
            txtName.text = data.name;

            // Maps the message's flower type to an item id, then loads that item's config for its
            // colored name.
            uint itemId = FlowerMode.FlowerDic[(FlowerType)(readData.type)];
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
            string fcm = ColorUtils.GetEquipColor(item.color, item.name);
            fcm = fcm + "×" + readData.times;
            // The total charm is the per-item charm value times the flower count. For example, 10
            // charm and 3 flowers shows 30, wrapped in a green NGUI color tag.
            string charm = string.Format("[1aba00]{0}[-]", (Singleton<FlowerMode>.Instance.getFlowerCharmValue(itemId, true) * readData.times));
            // A job whose sex is 2 picks word FlowerAlertView_100, and any other job picks
            // FlowerAlertView_200.
            string sex = PlayerConst.getSexByJob((PlayerConst.PlayerJobConst)data.job) == 2 ? LanguageManager.GetWord("FlowerAlertView_100") : LanguageManager.GetWord("FlowerAlertView_200");

            string time = TimeUtil.GetTimemmddHhmm(readData.presentTime);
            // All spaces are stripped from the formatted time before it is put into the sentence.
            time = time.Replace(" ", string.Empty);

            txtContent.text = string.Format(LanguageManager.GetWord("FlowerAlertView_300"), time, fcm)
                              + string.Format(LanguageManager.GetWord("FlowerAlertView_400"), charm, sex);
        }

        private void OnPrivateChatClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(data.roleId, false);
            CloseView();
        }

        private void OnFeedBackClick(GameObject go)
        {
            Singleton<FlowerView>.Instance.OpenView(data.roleId);
            CloseView();
        }

    }
}
