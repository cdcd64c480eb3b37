/*
 * Shows a pop-up of actions on another role. SetData stores the target's id, name, server and
 * optional content, shows the private chat, details, add-friend and flower buttons only when the
 * target is on the player's server, and then relays the grid. Each click handler acts on the
 * stored values and mostly hides the pop-up by deactivating its own object. SetData uses buttons
 * found in Init, so it must run after Init.
 */
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Community
{
	internal class CommunityInteractiveView : BaseView<CommunityInteractiveView>
	{
		private Button btn_gn_sl;
		private Button btn_gn_xxzl;
		private Button btn_add;
		private Button btn_flower;
		private Button btn_block;
		private Button btn_report;
		private Button btn_gn_close;
		private Button btn_personalZone;
		private Button btn_copy;
		/// <summary>
		/// Set by SetData and read by the click handlers.
		/// </summary>
		private ulong roleId;
		private string roleName;
		/// <summary>
		/// Sent with a report; defaults to an empty string.
		/// </summary>
		private string content;
		private ushort servId;
		private UIGrid grid;

		public CommunityInteractiveView()
		{
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public void SetData(ulong roleId, string roleName, ushort servId, string content = "")
		{
			this.roleId = roleId;
			this.roleName = roleName;
			this.content = content;
			this.servId = servId;
			// Block, report, copy and personal-zone buttons stay visible for any server.
			bool sameServer = servId == MeVo.instance.servId;
			this.btn_gn_sl.SetActive(sameServer);
			this.btn_gn_xxzl.SetActive(sameServer);
			this.btn_add.SetActive(sameServer);
			this.btn_flower.SetActive(sameServer);
			// Relays the grid so the hidden buttons leave no gaps.
			this.grid.Reposition();
		}

		protected override void Init()
		{
			this.grid = this.FindInChild<UIGrid>("grid");
			// Action buttons are searched under the grid, while the close button is searched from
			// the view root.
			Transform transform = this.grid.gameObject.transform;
			this.btn_gn_sl = NGUITools.FindInChild<Button>(transform.gameObject, "btn_siliao");
			this.btn_gn_sl.onClick = new UIWidgetContainer.VoidDelegate(this.OnPrivateChatClick);
			this.btn_gn_xxzl = NGUITools.FindInChild<Button>(transform.gameObject, "btn_xiangxi");
			this.btn_gn_xxzl.onClick = new UIWidgetContainer.VoidDelegate(this.XXZLOnClick);
			this.btn_add = NGUITools.FindInChild<Button>(transform.gameObject, "btn_add");
			this.btn_add.onClick = new UIWidgetContainer.VoidDelegate(this.AddOnClick);
			this.btn_flower = NGUITools.FindInChild<Button>(transform.gameObject, "btn_flower");
			this.btn_flower.onClick = new UIWidgetContainer.VoidDelegate(this.SendFlowerOnClick);
			this.btn_block = NGUITools.FindInChild<Button>(transform.gameObject, "btn_pingbi");
			this.btn_block.onClick = new UIWidgetContainer.VoidDelegate(this.BlockOnClick);
			this.btn_report = NGUITools.FindInChild<Button>(transform.gameObject, "btn_jubao");
			this.btn_report.onClick = new UIWidgetContainer.VoidDelegate(this.ReportOnClick);
			this.btn_gn_close = this.FindInChild<Button>("btn_close");
			this.btn_gn_close.onClick = new UIWidgetContainer.VoidDelegate(this.GnCloseOnClick);
			this.btn_personalZone = NGUITools.FindInChild<Button>(transform.gameObject, "btn_PersonalZone");
			this.btn_personalZone.onClick = new UIWidgetContainer.VoidDelegate(this.onPersonalZoneClick);
			this.btn_copy = NGUITools.FindInChild<Button>(transform.gameObject, "btn_fuzhi");
			this.btn_copy.onClick = new UIWidgetContainer.VoidDelegate(this.CopyOnClick);
		}

		private void OnPrivateChatClick(GameObject go)
		{
			Singleton<ChatMode>.Instance.requestChatRoleInfo(this.roleId, false);
			base.gameObject.SetActive(false);
		}

		private void XXZLOnClick(GameObject go)
		{
			// Closes CommunityView first when it is open, before showing the role details.
			if (Singleton<CommunityView>.Instance.IsOpened)
			{
				Singleton<CommunityView>.Instance.CloseView();
			}
			Singleton<OtherInfoView>.Instance.OpenView(this.roleId);
			base.gameObject.SetActive(false);
		}

		private void SendFlowerOnClick(GameObject go)
		{
			Singleton<FlowerView>.Instance.OpenView(this.roleId);
			base.gameObject.SetActive(false);
		}

		private void AddOnClick(GameObject go)
		{
			Singleton<FriendControl>.Instance.SendFriendAskInfo(this.roleId);
			base.gameObject.SetActive(false);
		}

		private void BlockOnClick(GameObject go)
		{
			string tips = string.Format(LanguageManager.GetWord("ChatView_5600"), this.roleName);
			// Blocking is sent only if the player confirms, but the pop-up is hidden right after
			// the alert opens, whatever the choice.
			ConfirmMgr.Instance.ShowOkCancelAlert(tips, "OK_CANCEL", delegate
			{
				Singleton<ChatMode>.Instance.SendBlockPlayer(this.roleId, this.roleName, true);
			}, NGUIText.Alignment.Automatic);
			base.gameObject.SetActive(false);
		}

		private void ReportOnClick(GameObject go)
		{
			string tips = string.Format(LanguageManager.GetWord("ChatView_5800"), this.roleName);
			// Here the hide is inside both callbacks, so the pop-up stays visible until the player
			// answers.
			ConfirmMgr.Instance.ShowCommonAlert(tips, "OK_CANCEL", delegate
			{
				Singleton<ChatMode>.Instance.SendReportPlayer(this.roleId, this.content);
				base.gameObject.SetActive(false);
			}, LanguageManager.GetWord("ConfirmView.Ok"), delegate
			{
				base.gameObject.SetActive(false);
			}, LanguageManager.GetWord("ConfirmView.Cancel"));
		}

		private void GnCloseOnClick(GameObject go)
		{
			base.gameObject.SetActive(false);
		}

		private void onPersonalZoneClick(GameObject go)
		{
			// Reopens CommunityView for the target role, and only afterwards sets OtherRoleID;
			// this handler does not hide the pop-up.
			Singleton<CommunityView>.Instance.CloseView();
			Singleton<CommunityView>.Instance.OpenView(this.roleId, false, false);
			Singleton<CommunityMode>.Instance.OtherRoleID = this.roleId;
		}

		private void CopyOnClick(GameObject go)
		{
			// Copies the role name, not the id, then hides the pop-up and shows a notice.
			AppNet.main.CopyToClickboard(this.roleName);
			base.gameObject.SetActive(false);
			MessageManager.Show(LanguageManager.GetWord("CommunityInteractiveView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
		}
	}
}
