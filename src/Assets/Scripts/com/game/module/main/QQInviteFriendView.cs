/*
 * Shows a popup with an invite message and a set of reward goods taken from a
 * GiftQqInviteFriendMsg_29_39. Its two buttons open an in-app web page through
 * AppNet.main.GoQQInvite, but only if the package in YYBPackageName is installed. ShowInfo stores
 * the message and then opens the view. HandleAfterOpenView closes the waiting view, fills the
 * label, and clones the hidden reward template once per good into the grid. bShowProgress must be
 * set before opening, because it decides whether the progress button is shown.
 */
using System.Collections.Generic;
using Proto;
using com.game.vo;
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using com.game;
using com.game.Public.Message;
using com.game.module.main;
using Com.Game.Module.Waiting;

   namespace Assets.Scripts.com.game.module.main
{
    class QQInviteFriendView : global::com.game.module.test.BaseView<QQInviteFriendView>
    {
        UILabel content;
        UIGrid grid;
        GameObject rewardTemp;

        Button goBtn;
        Button btnProgress;
        public bool bShowProgress ;

        /// <summary>
        /// Package name that both buttons look for, by exact string match, in the installed package
        /// list before launching anything.
        /// </summary>
        public string YYBPackageName = "com.tencent.android.qqdownloader";

        public override string url
        {
            get
            {
                return "UI/Main/QQInviteAlert.assetbundle";
            }
        }


        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject go) =>
            {
                CloseView();
            };

            content = FindInChild<UILabel>("name");
            // Cleared so the label stays blank until HandleAfterOpenView copies the message
            // content into it.
            content.text = string.Empty;

            grid = FindInChild<UIGrid>("grid");

            rewardTemp = FindChild("grid/item");
            // The template stays hidden; only the clones made from it in HandleAfterOpenView are
            // made visible.
            rewardTemp.SetActive(false);

            goBtn = FindInChild<Button>("btn_invite");
            btnProgress = this.FindInChild<Button>("btn_progress");

            goBtn.onClick = inviteOnClick;
            btnProgress.onClick = progressOnClick;
        }

        /// <summary>
        /// Scans the installed packages linearly and stops at the first match. If the package is
        /// missing, it shows the "QQInviteFriendView_100" error text and leaves the popup open;
        /// otherwise it closes the popup, records the invite locally, then launches the page.
        /// </summary>
        void inviteOnClick(GameObject temp)
        {
            bool IsInstalled = false;
            List<string> list = AppNet.main.GetInstalledPackages();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == YYBPackageName)
                {
                    IsInstalled = true;
                    break;
                }
            }

            if (!IsInstalled)
            {
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_100"));
                return;
            }
            CloseView();
            // Only the invite path records this value; progressOnClick skips it.
            MainTopRightView.Instance.SetQQInviteLocalValue();

            AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fgameopt.qq.com%2fGetMyappInviteForApp%3faction%3dgetInviteList%26pkgname%3dYOUR_APP_PACKAGE");
        }

        /// <summary>
        /// Same install check as inviteOnClick, but it reports the "QQInviteFriendView_200" text on
        /// failure and launches a different page.
        /// </summary>
        void progressOnClick(GameObject temp)
        {
            bool IsInstalled = false;
            List<string> list = AppNet.main.GetInstalledPackages();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == YYBPackageName)
                {
                    IsInstalled = true;
                    break;
                }
            }

            if (!IsInstalled)
            {
                MessageManager.ShowError(LanguageManager.GetWord("QQInviteFriendView_200"));
                return;
            }
            CloseView();
            AppNet.main.GoQQInvite("tmast://webview?url=http%3a%2f%2fappicsh.qq.com%2fcgi-bin%2fappstage%2fmyapp_welfare_center%3ftpl%3d1%26cmd%3dinvite%26pkgname%3dYOUR_APP_PACKAGE%26entr%3dyybgameinvite");
        }

        GiftQqInviteFriendMsg_29_39 _showData;
        public void ShowInfo(GiftQqInviteFriendMsg_29_39 msg)
        {
            // Must be stored before OpenView, because HandleAfterOpenView reads _showData when the
            // view opens.
            _showData = msg;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.CloseView();
            content.text = _showData.content;
            // Uses bShowProgress as it stands when the view opens, so it has to be set beforehand.
            btnProgress.SetActive(bShowProgress);
            foreach (PGoodsSimple goods in _showData.goodsList)
            {
                // One clone per good, parented under the grid; for example, three goods give three
                // visible items.
                GameObject itemTemp = NGUITools.AddChild(grid.gameObject, rewardTemp);
                itemTemp.SetActive(true);

                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(itemTemp);
                item = item.initContainer();
                // The count is passed here as 0 and set separately on the next line through
                // setItemCount.
                item.setGoods(goods.id, 0, true);
                item.setItemCount(goods.count, true);
                item.SetBind(goods.bind);
                item.updateGoodsSprite();
            }

            // Runs after all clones are added so the grid lays them out together.
            grid.Reposition();
        }
    }
}
