namespace com.game.module.Community {
	using com.game.module.test;
	using PCustomDataType;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Shows two lists over one layout: replies to the player's posts under "history" and followed
	/// players under "follow", toggled by the two tabs.
	/// </summary>
	internal class CommunityTipsView : BaseView<CommunityTipsView> {
		private List<TipsItem> items;
		private List<FollowItem> followItems;
		private UIVerticalLayout dynamicLayout;
		private UIGrid followGrid;
		private UIToggle btn_follow;
		private UIToggle btn_history;

		public CommunityTipsView() {
			this.items = new List<TipsItem>();
			this.followItems = new List<FollowItem>();
			return;
		}

		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		protected override void Init() {
			((UIWidgetContainer) this.FindInChild<Button>("top_def/btn_back")).onClick = new UIWidgetContainer.VoidDelegate((GameObject o) => {
				this.gameObject.SetActive(false);
				Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
			});
			this.dynamicLayout = this.FindInChild<UIVerticalLayout>("body/history");
			this.followGrid = this.FindInChild<UIGrid>("body/follow");
			this.FindInChild<UIToggle>("top_def/btn_follow").onStateChange = new UIToggle.OnStateChange(this.OnFollow);
			this.FindInChild<UIToggle>("top_def/btn_history").onStateChange = new UIToggle.OnStateChange(this.OnHistory);
			// The children already placed in the prefab become the first pooled rows and later
			// clones copy the first one, so each container needs at least one child.
			foreach (Transform child in ((Component) this.dynamicLayout).transform) {
				this.items.Add(new TipsItem(child.gameObject, this.dynamicLayout));
			}
			foreach (Transform child2 in ((Component) this.followGrid).transform) {
				this.followItems.Add(new FollowItem(child2.gameObject));
			}
			// Asks for follow data once on open; the rows are filled when UpdateTips runs.
			Singleton<CommunityControl>.Instance.GetFollowInfo(1);
			return;
		}

		public void UpdateTips() {
			List<PZoneMoment> list;
			int num;
			TipsItem item;
			List<PZoneMomentFollow> list2;
			int num2;
			FollowItem item2;
			list = Singleton<CommunityMode>.Instance.zoneMomentCommentTips;
			// Runs to the longer of data and rows: rows past the data are hidden, and missing rows
			// are cloned from row 0 and kept for reuse.
			for (num = 0; num < list.Count || num < this.items.Count; num++) {
				if (num < list.Count) {
					item = null;
					if (num < this.items.Count) {
						item = this.items[num];
					} else {
						item = new TipsItem(NGUITools.AddChild(((Component) this.dynamicLayout).gameObject, this.items[0].gameObject), this.dynamicLayout);
						this.items.Add(item);
					}
					item.gameObject.SetActive(true);
					item.SetData(list[num]);
				} else {
					this.items[num].gameObject.SetActive(false);
				}
			}
			list2 = Singleton<CommunityMode>.Instance.followInfo;
			for (num2 = 0; num2 < list2.Count || num2 < this.followItems.Count; num2++) {
				if (num2 < list2.Count) {
					item2 = null;
					if (num2 < this.followItems.Count) {
						item2 = this.followItems[num2];
					} else {
						item2 = new FollowItem(NGUITools.AddChild(((Component) this.followGrid).gameObject, this.followItems[0].gameObject));
						this.followItems.Add(item2);
					}
					item2.gameObject.SetActive(true);
					item2.SetData(list2[num2]);
				} else {
					this.followItems[num2].gameObject.SetActive(false);
				}
			}
			// The grid is repositioned after all rows change state; the history layout is
			// repositioned by each row instead.
			this.followGrid.Reposition();
			return;
		}

		private void OnFollow(bool state) {
			((Component) this.followGrid).gameObject.SetActive(state);
			return;
		}

		private void OnHistory(bool state) {
			((Component) this.dynamicLayout).gameObject.SetActive(state);
			return;
		}
	}
}
