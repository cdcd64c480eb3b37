/*
 * Binds one comment-tip row to a PZoneMoment. SetData fills the author details, the time and the
 * replies addressed to the current player. Clicking the base area opens the moment in the reply
 * view and marks it read. The row's own vertical layout forwards repositioning to the parent
 * history layout, so a height change also re-lays the whole list.
 */
namespace com.game.module.Community {
	using Com.Game.Module.Role;
	using com.game.module.main;
	using com.game.module.test;
	using com.game.utils;
	using com.game.vo;
	using PCustomDataType;
	using System;
	using UnityEngine;

	internal class TipsItem {
		private UILabel labName;
		private UILabel labAge;
		private UILabel labSex;
		private UILabel labDesc;
		private UILabel labTime;
		private UILabel labComment;
		private UISprite spSex;
		private HeadSpriteIcon headSprite;
		private UIVerticalLayout layout;
		public GameObject gameObject;
		private PZoneMoment zoneMomentTips;

		public TipsItem(GameObject obj, UIVerticalLayout dynamicLayout) {
			this.gameObject = obj;
			obj.SetActive(false);
			this.layout = obj.GetComponent<UIVerticalLayout>();
			// Chaining this row's reposition to the parent's keeps the rows below it in place when
			// this row grows or shrinks.
			this.layout.onReposition = new UIVerticalLayout.OnReposition(dynamicLayout.Reposition);
			this.labName = NGUITools.FindInChild<UILabel>(obj, "base/name");
			this.labAge = NGUITools.FindInChild<UILabel>(obj, "base/age");
			this.labSex = NGUITools.FindInChild<UILabel>(obj, "base/age/sex");
			this.spSex = NGUITools.FindInChild<UISprite>(obj, "base/age/Sprite");
			this.labDesc = NGUITools.FindInChild<UILabel>(obj, "base/desc");
			this.labTime = NGUITools.FindInChild<UILabel>(obj, "base/time");
			this.headSprite = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "base/head"));
			NGUITools.FindInChild<UIWidgetContainer>(obj, "base").onClick = new UIWidgetContainer.VoidDelegate(this.OnZoneClick);
			this.labComment = NGUITools.FindInChild<UILabel>(obj, "comment");
			this.labComment.text = null;
			return;
		}

		private void OnZoneClick(GameObject go) {
			// The tips view is hidden, not closed, and is handed to the reply view; zoneMomentTips
			// must already be set by SetData.
			Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
			Singleton<CommunityDynamicsView>.Instance.CloseHis_layout();
			Singleton<CommunityReplyView>.Instance.SetPZoneMoment(this.zoneMomentTips, Singleton<CommunityTipsView>.Instance);
			Singleton<CommunityControl>.Instance.MomentsRead(this.zoneMomentTips.id);
			return;
		}

		public void SetData(PZoneMoment zoneTips) {
			string headIcon;
			this.zoneMomentTips = zoneTips;
			if (zoneTips.roleId == 0) {
				this.labName.text = LanguageManager.GetWord("CommunityTipsView_100");
			} else {
				this.labName.text = "[5e4641]" + Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(zoneTips.name, zoneTips.servId);
			}
			// Role id 0 rows also get no age label.
			NGUITools.SetActive(this.labAge, zoneTips.roleId != 0);
			CommunityView.SetBirthday(this.labAge, zoneTips.birthday);
			// Sex 1 selects ♂ and sprite kj_ditu_2. Any other value gives ♀ and kj_ditu_1.
			this.labSex.text = (zoneTips.sex != 1) ? "♀" : "♂";
			this.spSex.spriteName = (zoneTips.sex != 1) ? "kj_ditu_1" : "kj_ditu_2";
			this.labDesc.text = zoneTips.content;
			this.labTime.text = TimeUtil.GetTimeYyyymmddHhmmss(zoneTips.time);
			headIcon = Singleton<RoleMode>.Instance.HeadIconCheck(zoneTips.customIcon);
			this.headSprite.SetInfo(zoneTips.roleId, zoneTips.job, headIcon, true);
			// Cleared before the loop so the empty check below can tell the first matching comment
			// from later ones.
			this.labComment.text = null;
			foreach (PZoneMomentComment comment in zoneTips.comments) {
				// Keeps only comments that have at least two roleName entries and whose second
				// entry's id is the player's own id. Entries 0 and 1 and the content then fill the
				// localized template.
				if (comment.roleName.Count <= 1 || comment.roleName[1].id != MeVo.instance.Id) {
					continue;
				}
				// The first match gets the prefix tag, and each later match starts on a new line.
				// Two matches give the prefix and first text, a newline, then the second text.
				if (string.IsNullOrEmpty(this.labComment.text)) {
					this.labComment.text = "[5e4641]";
				} else {
					this.labComment.text = this.labComment.text + "\n";
				}
				this.labComment.text = this.labComment.text + string.Format(LanguageManager.GetWord("CommunityTipsView_200"), new object[] { string.Format("[1aba00]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[0])), string.Format("[1aba00]{0}[-]", Singleton<CommunityMode>.Instance.GetPZoneMomentRoleName(comment.roleName[1])), comment.content });
			}
			// Recomputes the row height after the text changes, which re-lays the parent list
			// through onReposition.
			this.layout.Reposition();
			return;
		}
	}
}
