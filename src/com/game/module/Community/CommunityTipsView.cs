/*
 * Shows two switchable lists built from CommunityMode data: comment tips on moments, and follow
 * entries. Init wraps the rows already placed under each container as TipsItem or FollowItem
 * objects and requests follow info. UpdateTips later fills those rows, cloning or hiding rows to
 * match the data counts. The toggles show or hide each container, and back returns to the dynamics
 * view.
 */
namespace com.game.module.Community {
	using com.game.module.test;
	using PCustomDataType;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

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
			// Back only hides this view and reactivates the dynamics view; nothing is closed.
			this.FindInChild<Button>("top_def/btn_back").onClick = new UIWidgetContainer.VoidDelegate((GameObject o) => {
				this.gameObject.SetActive(false);
				Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);
			});
			this.dynamicLayout = this.FindInChild<UIVerticalLayout>("body/history");
			this.followGrid = this.FindInChild<UIGrid>("body/follow");
			this.FindInChild<UIToggle>("top_def/btn_follow").onStateChange = new UIToggle.OnStateChange(this.OnFollow);
			this.FindInChild<UIToggle>("top_def/btn_history").onStateChange = new UIToggle.OnStateChange(this.OnHistory);
			// The pre-built child rows become the reusable pool. At least one row must exist,
			// because UpdateTips clones the first row when the data outgrows the pool.
			foreach (Transform child in this.dynamicLayout.transform) {
				this.items.Add(new TipsItem(child.gameObject, this.dynamicLayout));
			}
			foreach (Transform child in this.followGrid.transform) {
				this.followItems.Add(new FollowItem(child.gameObject));
			}
			Singleton<CommunityControl>.Instance.GetFollowInfo(1);
			return;
		}

		public void UpdateTips() {
			List<PZoneMoment> tips;
			int tipRow;
			TipsItem tipsItem;
			List<PZoneMomentFollow> follows;
			int followRow;
			FollowItem followItem;
			tips = Singleton<CommunityMode>.Instance.zoneMomentCommentTips;
			// Loops to the larger of the data count and the pool size. With 3 tips and 5 rows,
			// rows 0 to 2 get data and rows 3 and 4 are hidden. With 7 tips, two clones of row 0
			// are added.
			for (tipRow = 0; tipRow < tips.Count || tipRow < this.items.Count; tipRow++) {
				if (tipRow < tips.Count) {
					tipsItem = null;
					if (tipRow < this.items.Count) {
						tipsItem = this.items[tipRow];
					} else {
						// A clone copies row 0's current state. The TipsItem constructor hides it
						// until the next lines reactivate and fill it.
						tipsItem = new TipsItem(NGUITools.AddChild(this.dynamicLayout.gameObject, this.items[0].gameObject), this.dynamicLayout);
						this.items.Add(tipsItem);
					}
					tipsItem.gameObject.SetActive(true);
					tipsItem.SetData(tips[tipRow]);
				} else {
					this.items[tipRow].gameObject.SetActive(false);
				}
			}
			follows = Singleton<CommunityMode>.Instance.followInfo;
			for (followRow = 0; followRow < follows.Count || followRow < this.followItems.Count; followRow++) {
				if (followRow < follows.Count) {
					followItem = null;
					if (followRow < this.followItems.Count) {
						followItem = this.followItems[followRow];
					} else {
						followItem = new FollowItem(NGUITools.AddChild(this.followGrid.gameObject, this.followItems[0].gameObject));
						this.followItems.Add(followItem);
					}
					followItem.gameObject.SetActive(true);
					followItem.SetData(follows[followRow]);
				} else {
					this.followItems[followRow].gameObject.SetActive(false);
				}
			}
			// Only the grid is repositioned here, because history rows reposition their layout
			// themselves from TipsItem.SetData.
			this.followGrid.Reposition();
			return;
		}

		private void OnFollow(bool state) {
			this.followGrid.gameObject.SetActive(state);
			return;
		}

		private void OnHistory(bool state) {
			this.dynamicLayout.gameObject.SetActive(state);
			return;
		}
	}
}
