/*
 * Binds one follow-list row to a PZoneMomentFollow. SetData fills the name, the head icon and the
 * desc marker. Clicking the home widget reopens the community view for that role.
 */
namespace com.game.module.Community {
	using Com.Game.Module.Role;
	using com.game.module.main;
	using com.game.module.test;
	using PCustomDataType;
	using UnityEngine;

	internal class FollowItem {
		private UILabel labName;
		private UILabel labAge;
		private UILabel labSex;
		private GameObject desc;
		private HeadSpriteIcon headSprite;
		private UIWidgetContainer container;
		private UISprite spSex;
		public GameObject gameObject;
		private PZoneMomentFollow zoneFollow;

		public FollowItem(GameObject obj) {
			this.gameObject = obj;
			// Rows start hidden, and the owning list activates a row before calling SetData.
			obj.SetActive(false);
			this.labName = NGUITools.FindInChild<UILabel>(obj, "name");
			this.labAge = NGUITools.FindInChild<UILabel>(obj, "age");
			this.labSex = NGUITools.FindInChild<UILabel>(obj, "age/sex");
			this.spSex = NGUITools.FindInChild<UISprite>(obj, "age/Sprite");
			this.headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "head"));
			this.desc = NGUITools.FindChild(obj, "desc");
			this.container = NGUITools.FindInChild<UIWidgetContainer>(obj, "home");
			this.container.onClick = new UIWidgetContainer.VoidDelegate(this.OnHome);
			return;
		}

		private void OnHome(GameObject go) {
			Singleton<CommunityView>.Instance.CloseView();
			// Closes the view first, then reopens it with the stored role id. SetData must have
			// run before this, since zoneFollow is unset until then.
			Singleton<CommunityView>.Instance.OpenView(this.zoneFollow.roleId, false, false);
			Singleton<CommunityMode>.Instance.OtherRoleID = this.zoneFollow.roleId;
			return;
		}

		public void SetData(PZoneMomentFollow zoneFollow) {
			string headIcon;
			this.zoneFollow = zoneFollow;
			// Role id 0 shows a fixed localized name instead of a looked-up one.
			if (zoneFollow.roleId == 0) {
				this.labName.text = LanguageManager.GetWord("CommunityTipsView_100");
			} else {
				this.labName.text = "[5e4641]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneFollow.name, zoneFollow.servId);
			}
			headIcon = Singleton<RoleMode>.Instance.HeadIconCheck(zoneFollow.customIcon);
			this.headSprite.SetInfo(zoneFollow.roleId, zoneFollow.job, headIcon, true);
			this.desc.SetActive(zoneFollow.isFollowMe == 1);
			return;
		}
	}
}
