/*
 * Shows the couple of the wedding held in MarryMode.Instance.MarryWeddingStateMsg: both head
 * sprites, both names, and a description filled with marrySeq. Clicking a head opens OtherInfoView
 * for that partner's id. Send opens MarryPrayChatView, and join moves the player to marryMapId.
 * Join is enabled only while the wedding state is 2 or 3, and it is rechecked whenever MarryMode
 * raises data code 2 between RegisterUpdateHandler and CancelUpdateHandler.
 */
namespace com.game.module.marry
{
using com.game.module.test;
using com.game.module.map;
using UnityEngine;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using Com.Game;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using Com.Game.Module.Friend;

    public class MarryPrayView : BaseView<MarryPrayView>
    {
        public override string url
        {
            get
            {
                return "UI/Marry/MarryPray.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        Button btn_send;
        Button btn_join;

        /// <summary>
        /// Every field of MarryWeddingStateMsg is read once here. Later updates refresh only the
        /// join button, so heads, names and desc keep their values from open time.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
            {
                this.CloseView();
            };
            UISprite sp = this.FindInChild<UISprite>("head1");
            sp.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            sp.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(MarryMode.Instance.MarryWeddingStateMsg.aJob);
            sp = this.FindInChild<UISprite>("head2");
            sp.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            sp.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(MarryMode.Instance.MarryWeddingStateMsg.bJob);

            btn_send = this.FindInChild<Button>("btn_send");
            btn_send.onClick = OnSend;

            btn_join = this.FindInChild<Button>("btn_join");
            btn_join.onClick = OnJoin;
            // The same state test appears in DataUpdated, so keep the two in step. For example,
            // state 1 leaves join disabled, and state 2 or 3 enables it.
            btn_join.isEnabled = MarryMode.Instance.MarryWeddingStateMsg.state == 2 || MarryMode.Instance.MarryWeddingStateMsg.state == 3;

            FindInChild<UILabel>("name1").text = "[0ea4cf]" + MarryMode.Instance.MarryWeddingStateMsg.aName;

            FindInChild<UILabel>("name2").text = "[0ea4cf]" + MarryMode.Instance.MarryWeddingStateMsg.bName;

            FindInChild<UIWidgetContainer>("head1").onClick = (GameObject obj) =>
            {
                OtherInfoView.Instance.OpenView(MarryMode.Instance.MarryWeddingStateMsg.aId);
            };
            FindInChild<UIWidgetContainer>("head2").onClick = (GameObject obj) =>
            {
                OtherInfoView.Instance.OpenView(MarryMode.Instance.MarryWeddingStateMsg.bId);
            };

            // The localized word is a format string whose {0} receives marrySeq.
            FindInChild<UILabel>("desc").text = string.Format(LanguageManager.GetWord("MarryPrayView_100"), MarryMode.Instance.MarryWeddingStateMsg.marrySeq);
        }

        public override void RegisterUpdateHandler()
        {
            MarryMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            MarryMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only code 2 is handled, and it touches nothing but btn_join. Any other code from
        /// MarryMode is ignored by this view.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case 2:
                    btn_join.isEnabled = MarryMode.Instance.MarryWeddingStateMsg.state == 2 || MarryMode.Instance.MarryWeddingStateMsg.state == 3;
                    break;
            }
        }

        private void OnSend(GameObject obj)
        {
            MarryPrayChatView.Instance.OpenView();
        }
        private void OnJoin(GameObject obj)
        {
            // The scene id comes from MarryMode, not from the wedding message. The second argument
            // is passed as false.
            MapMode.Instance.changeScene(MarryMode.Instance.marryMapId, false);
        }
    }
}
