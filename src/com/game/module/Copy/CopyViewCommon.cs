/*
 * Shows a paged list of dungeon maps, five per page, from the map list that CopyPointMode
 * supplies, and a title section for titles of type 9. Showing the panel works out the page that
 * holds the current map. ToPage then clamps the page and calls RefreshView, which reuses or
 * creates the item clones, selects and scrolls to an item, and ends with UpdateTitle. UpdateTitle
 * must run UpdateCurTitleAttr first, because that call sets curTitleVo, which the neighbour-index
 * scans and selectTitle then read. Clicking an item fills the six award slots from that map's
 * reward row for the player's job. Updates from CopyPointMode rebuild the list while the panel is
 * registered.
 */
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game;
using com.game.data;
using com.game.consts;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.game.Public.Message;
using com.elrinia.bases.display;
using com.elrinia.bases.controller;
using Com.Game.Module.Manager;



using com.game.Public.Confirm;


namespace Com.Game.Module.Copy
{

	public class CopyViewCommon : SimpleView
	{		
		public override int panelID {
			get {
				return 280;
			}
		}

		private List<uint> _showList;

		public delegate void Callback (uint mapId);
		
		public List<uint> showList {
			get {
				return _showList;
			}
			private set {
				_showList = value;
				// This setter is the only place maxPage changes, and it rounds up: 12 maps give
				// (12 + 4) / 5 = 3 pages, and an empty list gives 0.
				maxPage = (_showList.Count + 5 - 1) / 5;
			}
		}


		private GameObject itemTemplate;
		private GameObject gridParent;
		/// <summary>
		/// RefreshView adds clones here in creation order, so entry i is the clone named
		/// "CopyDetailView" + i; hidden clones stay in the list and are used again.
		/// </summary>
		private List<GameObject> items = new List<GameObject>();
		private UIScrollView copydetailViews;
		private ItemAsynCreater itemCreat;
		
		/// <summary>
		/// Built once by InitTitles, in the order the dictionary returns its values; every arrow
		/// and neighbour index refers to positions in this list.
		/// </summary>
		private List<SysTitleVo> allTitles;
		
		/// <summary>
		/// The title with the highest index whose first condition map has at least one star, or
		/// null when no such title exists; UpdateCurTitleAttr recomputes it each time it runs.
		/// </summary>
		private SysTitleVo curTitleVo;
		/// <summary>
		/// The title now shown in the title section; it differs from curTitleVo while the player
		/// browses with the title arrows.
		/// </summary>
		private SysTitleVo curSelectTitle;
		
		private UILabel attr;
		private UILabel nextAttr;
		private UILabel fightPointLabel;
		
		private UILabel condition;
		private UISprite titleIcon;
		private UISprite propertyBg;
		private List<UISprite> stars;
		private List<ItemContainer> awardList = new List<ItemContainer> ();
		
		
		private Button btn_reset;
		private Button btn_clear;
		
		private Button btn_detail;
		
		private Button btn_left;
		private Button btn_right;
		
		
		private Button btn_pageLeft;
		private Button btn_pageRight;
		
		
		private bool showDetail;
		
		private GameObject properGo;
		private GameObject detailGo;
		private GameObject awardGo;
		private GameObject modelContainer;
		
		/// <summary>
		/// Set by UpdateTitle from GetLastIndex and GetNextIndex; selectTitle hides an arrow once
		/// the selected index reaches the matching bound.
		/// </summary>
		private int leftIndex;
		private int rightIndex;
		
		/// <summary>
		/// Page numbers start at 1; GetPageList also accepts -1 and reads it as the last page.
		/// </summary>
		private int curPage;
		private int maxPage;
		
		/// <summary>
		/// Flips the expanded state and redraws the attribute panel with animation.
		/// </summary>
		private void OnDetail (GameObject go)
		{
			showDetail = !showDetail;
			UpdatePropertyViewState ();
		}
		
		
		/// <summary>
		/// Paired with the removal in OnRemove, so DataUpdated fires only while the view is
		/// registered.
		/// </summary>
		protected override void OnRegiest ()
		{
			base.OnRegiest ();
			Singleton<CopyPointMode>.Instance.dataUpdated += DataUpdated;
		}



		/// <summary>
		/// Every frame while the panel is visible, shows the hhhd child of each button only while
		/// CanClear or CanReset allows it.
		/// </summary>
		public override void Update ()
		{
			base.Update ();
			if (!visible) {
				return;
			}
			clearhhhd.SetActive (com.game.module.test.Singleton<CopyPointMode>.Instance.CanClear);
			resethhhd.SetActive (com.game.module.test.Singleton<CopyPointMode>.Instance.CanReset);
		}

		
		protected override void OnRemove ()
		{
			base.OnRemove ();
			Singleton<CopyPointMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		/// <summary>
		/// Only events from CopyPointMode matter here: either copy-info code rebuilds the whole
		/// list, while a reset-count change only enables or disables the reset button.
		/// </summary>
		public override void DataUpdated (object sender, int code)
		{
			base.DataUpdated (sender, code);
			if (sender == com.game.module.test.Singleton<CopyPointMode>.Instance) {
				if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO || code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO) {
					RefreshView ();
				} else if (code == Singleton<CopyPointMode>.Instance.UPDATE_RESET_COUNT) {
					btn_reset.isEnabled = Singleton<CopyPointMode>.Instance.CanReset;
				}
			}
		}
		
		/// <summary>
		/// detailGo is hidden first and shown again by UpdateCurTitleAttr or by its tween's end
		/// callback; a Y scale of -1 mirrors the button while the panel is expanded.
		/// </summary>
		private void UpdatePropertyViewState ()
		{
			detailGo.SetActive (false);
			if (showDetail) {
				btn_detail.transform.localPosition = new Vector3 (76, 107, 0);
				btn_detail.transform.localScale = new Vector3 (1, -1, 1);
			} else {
				btn_detail.transform.localPosition = new Vector3 (76, -6, 0);
				btn_detail.transform.localScale = new Vector3 (1, 1, 1);
			}
			// Passing false for calcPoint leaves the fight-point label with its current text.
			UpdateCurTitleAttr (false, true);
		}
		
		private void OnReset (GameObject go)
		{
			// The reset request goes out only if the player confirms the dialog.
			ConfirmMgr.Instance.ShowCommonAlert (LanguageManager.GetWord ("CopyViewCommon_100"), "OK_CANCEL", delegate() {
				Singleton<CopyControl>.Instance.ResetAllDungeonCopy ();
			});
		}

		private GameObject clearhhhd;
		
		private GameObject resethhhd;
		
		
		private void OnClear (GameObject go)
		{
			// Sends every map id from GetMapList to BatchClear in a single call.
			List<uint> mapIdList = Singleton<CopyPointMode>.Instance.GetMapList ();
			Singleton<CopyControl>.Instance.BatchClear (mapIdList);
		}

		/// <summary>
		/// Binds every widget by its child path; all other methods use these fields, so this must
		/// run before any refresh or title update.
		/// </summary>
		protected override void Init ()
		{
			base.Init ();
			btn_pageLeft = this.FindInChild<Button> ("arrow/btn_left");
			btn_pageRight = this.FindInChild<Button> ("arrow/btn_right");
			btn_pageLeft.onClick = OnLeftPage;
			btn_pageRight.onClick = OnRightPage;
			awardGo = FindChild ("bottom/items");
			modelContainer = FindChild ("title/modelContainer");
			
			btn_left = this.FindInChild<Button> ("title/arrow/btn_left");
			btn_right = this.FindInChild<Button> ("title/arrow/btn_right");
			btn_left.onClick = OnLeft;
			btn_right.onClick = OnRight;
			properGo = FindChild ("propertyPanle/property");
			
			btn_reset = this.FindInChild<Button> ("btn_reset");
			btn_clear = this.FindInChild<Button> ("btn_clear");
			resethhhd = btn_reset.FindChild("hhhd");
			clearhhhd = btn_clear.FindChild("hhhd");
			btn_detail = this.FindInChild<Button> ("propertyPanle/property/detail/btn");
			
			detailGo = FindChild ("propertyPanle/property/detail");
			propertyBg = this.FindInChild<UISprite> ("propertyPanle/property");
			
			btn_reset.onClick = OnReset;
			btn_clear.onClick = OnClear;
			btn_detail.onClick = OnDetail;
			
			condition = this.FindInChild<UILabel> ("title/titlebg/condition");
			titleIcon = this.FindInChild<UISprite> ("title/titlebg/title");
			titleIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas ("TitleIcon");
			stars = new List<UISprite> ();
			// Exactly five star sprites are collected, which is the most AdjustPos and selectTitle
			// ever index.
			for (int i = 1; i <= 5; i++) {
				UISprite sprite = this.FindInChild<UISprite> ("title/stars/star" + i);
				stars.Add (sprite);
			}
			
			fightPointLabel = this.FindInChild<UILabel> ("propertyPanle/property/fightPoint");
			
			attr = this.FindInChild<UILabel> ("propertyPanle/property/attr");
			nextAttr = this.FindInChild<UILabel> ("propertyPanle/property/nextAttrAdd");
			
			copydetailViews = this.FindInChild<UIScrollView> ("CopydetailViews");
			gridParent = FindChild ("CopydetailViews/Grid");
			itemTemplate = NGUITools.FindChild (gridParent, "CopyDetailView");
			// The template stays hidden and is only cloned; RefreshView activates each clone
			// itself.
			itemTemplate.SetActive (false);
			itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater> (FindChild ("CopydetailViews/Grid"));
			InitTitles ();
			InitAwards ();
		}
		
		/// <summary>
		/// Returns 0 when there is no current title, otherwise its list position.
		/// </summary>
		private int GetCurTitleVoIndex ()
		{
			int i = 0;
			if (curTitleVo != null) {
				i = allTitles.IndexOf (curTitleVo);
			}
			return i;
		}
		
		/// <summary>
		/// Scans forward from the current title, or from the first title when there is none, for
		/// the first title whose res_id differs. With res_ids [1,1,2,2] and the current title at
		/// index 1, it returns 2; if no later title differs, it returns 0.
		/// </summary>
		private int GetNextIndex ()
		{
			
			int index = 0;
			
			SysTitleVo ray = curTitleVo;
			if (ray == null) {
				ray = allTitles [0];
			}
			int res_id = ray.res_id;
			for (int i = allTitles.IndexOf (ray); i < allTitles.Count; i++) {
				if (res_id != allTitles [i].res_id) {
					index = i;
					break;
				}
			}
			return index;
		}
		
		/// <summary>
		/// Scans backward the same way and returns the nearest earlier index with a different
		/// res_id: with res_ids [1,1,2,2] and the current title at index 3, it returns 1; if none
		/// is found, it returns 0.
		/// </summary>
		private int GetLastIndex ()
		{
			int index = 0;
			SysTitleVo ray = curTitleVo;
			if (ray == null) {
				ray = allTitles [0];
			}
			int res_id = ray.res_id;
			for (int i = allTitles.IndexOf (ray); i >= 0; i--) {
				if (res_id != allTitles [i].res_id) {
					index = i;
					break;
				}
			}
			return index;
		}
		
		/// <summary>
		/// Clamps to the range 1 to maxPage; when maxPage is 0 the first branch still gives page 1,
		/// because the upper check is never reached.
		/// </summary>
		private void ToPage (int page)
		{
			if (page < 1) {
				page = 1;
			} else if (page > maxPage) {
				page = maxPage;
			}
			curPage = page;
			// Each page arrow is hidden at its end of the range, so the clamping above is only a
			// guard.
			btn_pageLeft.SetActive (curPage > 1);
			btn_pageRight.SetActive (curPage < maxPage);
			RefreshView ();
		}
		
		private void OnLeftPage (GameObject go)
		{
			// The page can drop to 0 here; ToPage clamps it back to 1.
			curPage--;
			ToPage (curPage);
		}
		
		private void OnRightPage (GameObject go)
		{
			curPage++;
			ToPage (curPage);
		}
		
		/// <summary>
		/// If the left neighbour is showing and it is not the current title, this steps back to the
		/// current title, or to the right neighbour when there is none. Otherwise it jumps to the
		/// right neighbour. The arrows thus move between three stops: previous group, current title
		/// and next group.
		/// </summary>
		private void OnRight (GameObject go)
		{
			int i = allTitles.IndexOf (curSelectTitle);
			if (i == leftIndex && curSelectTitle != curTitleVo) {
				selectTitle (curTitleVo == null ? allTitles [rightIndex] : curTitleVo);
			} else {
				selectTitle (allTitles [rightIndex]);
			}
		}
		
		/// <summary>
		/// Mirrors OnRight: from the right neighbour this steps back to the current title,
		/// otherwise it goes to the left neighbour.
		/// </summary>
		private void OnLeft (GameObject go)
		{
			int i = allTitles.IndexOf (curSelectTitle);
			if (i == rightIndex) {
				selectTitle (curTitleVo == null ? allTitles [leftIndex] : curTitleVo);
			} else {
				selectTitle (allTitles [leftIndex]);
			}
		}
		
		
		/// <summary>
		/// The six slots are added in order item1 to item6, and ShowAwardGoods fills them by that
		/// same index.
		/// </summary>
		private void InitAwards ()
		{
			awardList.Add (NGUITools.AddMissingComponent<ItemContainer> (FindChild ("bottom/items/item1")).initContainer ());
			awardList.Add (NGUITools.AddMissingComponent<ItemContainer> (FindChild ("bottom/items/item2")).initContainer ());
			awardList.Add (NGUITools.AddMissingComponent<ItemContainer> (FindChild ("bottom/items/item3")).initContainer ());
			
			awardList.Add (NGUITools.AddMissingComponent<ItemContainer> (FindChild ("bottom/items/item4")).initContainer ());
			awardList.Add (NGUITools.AddMissingComponent<ItemContainer> (FindChild ("bottom/items/item5")).initContainer ());
			awardList.Add (NGUITools.AddMissingComponent<ItemContainer> (FindChild ("bottom/items/item6")).initContainer ());
		}
		
		private void InitTitles ()
		{
			// The list is built only once, even if Init runs again.
			if (allTitles != null) {
				return;
			}
			Dictionary<uint, object> dict = BaseDataMgr.instance.GetDicByType<SysTitleVo> ();
			allTitles = new List<SysTitleVo> ();
			foreach (SysTitleVo vo in dict.Values) {
				if (vo.type == 9 && !GameConfig.IsDisplayClose ((uint)vo.id, DisplayCloseType.Title)) {
					allTitles.Add (vo);
				}
			}
		}
		
		/// <summary>
		/// Walks the titles from the last to the first to find the current one, then formats its
		/// attributes and the next title's attributes. With five titles where titles 0 to 2 are
		/// met, curIndex is 2 and the next title is 3. When none is met, curIndex stays -1, so the
		/// next title is index 0.
		/// </summary>
		private void UpdateCurTitleAttr (bool calcPoint = true, bool showAnimal = false)
		{
			
			// In collapsed mode GetAttrStr4 gets 4, and in expanded mode it gets -1; the same
			// number later decides whether the detail button shows.
			int showIndex = showDetail ? -1 : 4;
			
			curTitleVo = null;
			SysTitleVo curVo = null;
			SysTitleVo nextVo = null;
			int curIndex = -1;
			for (int i = allTitles.Count - 1; i >= 0; i--) {
				curVo = allTitles [i];
				// Only the first number of the condition string is used, as a map id whose star
				// count decides whether the title is met.
				int cinditionId = StringUtils.GetArrayStringToInt (curVo.condition) [0];
				if (Singleton<CopyPointMode>.Instance.GetStarNum ((uint)cinditionId) > 0) {
					curTitleVo = curVo;
					curIndex = i;
					break;
				}
			}
			
			string curStr = ColorConst.Color4Text (LanguageManager.GetWord ("CopyViewCommon_200"));
			string netStr = ColorConst.Color4Text (LanguageManager.GetWord ("CopyViewCommon_300"));
			
			int propertyNum = 0;
			uint point = 0;
			
			int[][] curAttr = null;
			if (curTitleVo != null) {
				curAttr = StringUtils.GetArrayStringToInt2 (curTitleVo.attr);
				propertyNum = curAttr.Length;
				curStr += VoUtils.GetAttrStr4 (curAttr, true, showIndex);
				if (calcPoint) {
					point = GoodsConst.GetFightPointByProperty2 (curAttr);
				}
			} else {
				curStr += ColorConst.Color4Text (LanguageManager.GetWord ("CopyViewCommon_400"));
			}

			// There is no next title when the current title is the last one in the list.
			if (allTitles.Count > curIndex + 1) {
				nextVo = allTitles [curIndex + 1];
			}

			if (nextVo != null) {



				int[][] nextAttr = StringUtils.GetArrayStringToInt2 (nextVo.attr);


				if (curAttr != null) {
					// This happens only when a current title exists; without one, the next title's
					// attributes are shown as they are.
					VoUtils.Minus (curAttr, nextAttr);
				}

				// With no current title, the next title's attribute count decides whether the
				// detail button shows.
				if (propertyNum == 0) {
					propertyNum = nextAttr.Length;
				}
				netStr += ColorConst.GreenText (VoUtils.GetAttrStr4 (nextAttr, curTitleVo == null, showIndex, false));
			} else {
				netStr += ColorConst.Color4Text (LanguageManager.GetWord ("CopyViewCommon_500"));
			}
			
			attr.text = curStr;
			nextAttr.text = netStr;
			if (calcPoint) {
				fightPointLabel.text = string.Format (LanguageManager.GetWord ("CopyViewCommon_600"), point);
			}
			
			// Collapsed, the button shows only when there are five or more attributes (4 < count);
			// expanded, -1 is below any count, so it always shows.
			detailGo.SetActive (showIndex < propertyNum);
			if (showDetail) {
				int h = Math.Max (attr.height, nextAttr.height);
				// The background grows by however far the taller label exceeds 84: h = 120 gives a
				// height of 176, and the panel moves up by 36.
				if (h > 84) {
					propertyBg.SetDimensions (296, (140 + h) - 84);
					Vector3 offset = Vector3.zero;
					offset.y = h - 84;
					if (showAnimal) {
						TweenPosition tw = TweenPosition.Begin (properGo, 0.5f, offset, 0, UITweener.Method.BounceIn);
						tw.style = UITweener.Style.Once;
						// The callback checks view because the tween can end after the view is
						// gone; it re-shows the detail button with its label hidden.
						tw.OnEnd.Add (new EventDelegate (delegate() {
							if (view) {
								NGUITools.RemoveComponent<TweenPosition> (tw.gameObject);
								detailGo.SetActive (true);
								NGUITools.FindChild (detailGo, "label").SetActive (false);
							}
						}));
					} else {
						properGo.transform.localPosition = offset;
					} 
				}
			} else {
				if (showAnimal) {
					TweenPosition tw = TweenPosition.Begin (properGo, 0.5f, Vector3.zero, 0, UITweener.Method.BounceIn);
					tw.style = UITweener.Style.Once;
					properGo.transform.localPosition = Vector3.zero;
					tw.OnEnd.Add (new EventDelegate (delegate() {
						if (view) {
							// The state is checked again at the end of the tween, because the
							// player may have expanded the panel during its 0.5 s.
							if (!showDetail) {
								propertyBg.SetDimensions (296, 140);
								detailGo.SetActive (true);
								NGUITools.FindChild (detailGo, "label").SetActive (true);
							}
							NGUITools.RemoveComponent<TweenPosition> (tw.gameObject);
						}
					}));
				} else {
					properGo.transform.localPosition = Vector3.zero;
					propertyBg.SetDimensions (296, 140);
				}
			}
		}
		
		private BaseDisplay titleModel;
		
		private int showModeId;
		
		/// <summary>
		/// Resetting showModeId to 0 makes the next UpdateTitleModel load the model again, even one
		/// with the same id.
		/// </summary>
		private void DestroyModel ()
		{
			if (titleModel != null) {
				titleModel.Dispose ();
				titleModel = null;
			}
			showModeId = 0;
		}
		
		protected override void HandleOnHide ()
		{
			base.HandleOnHide ();
			
			// The model is released on hide; LoadMonsterCallback also throws away a model that
			// finishes loading after the hide.
			DestroyModel ();
		}
		
		protected override void HandleOnShow ()
		{
			base.HandleOnShow ();
			
			// Set before the refresh so that RefreshView scrolls to the selected item.
			Singleton<CopyPointMode>.Instance.NeedScroll = true;
			
			showList = Singleton<CopyPointMode>.Instance.GetShowList ();
			uint mapId = Singleton<CopyPointMode>.Instance.GetCurMapId ();
			int index = showList.IndexOf (mapId);
			// Gives the page of the current map: index 7 gives (7 + 5) / 5 = page 2, and a map
			// missing from the list (index -1) gives page 0, which ToPage clamps to 1.
			int selectPage = (index + 5) / 5;
			ToPage (selectPage);
			RefreshView ();
		}
		
		/// <summary>
		/// Cuts the current page out of showList: with 12 maps, page 3 starts at 10 and holds 2
		/// ids.
		/// </summary>
		private List<uint> GetPageList ()
		{
			if (curPage == -1) {
				curPage = maxPage;
			}
			int start = (curPage - 1) * 5;
			int count = 5;
			if (start + count > showList.Count) {
				count = showList.Count - start;
			}
			return showList.GetRange (start, count);
		}
		
		private void RefreshView ()
		{
			btn_reset.isEnabled = Singleton<CopyPointMode>.Instance.CanReset;
			
			List<uint> list = GetPageList ();
			int index = 0;
			// Shows the first list.Count existing clones and hides the rest; the loop below then
			// fills them in.
			foreach (GameObject clone in items) {
				if (index < list.Count) {
					clone.SetActive (true);
					index++;
				} else {
					clone.SetActive (false);
				}
			}
			
			for (int i = 0; i < list.Count; i++) {
				// Clones are found by name, so they must be named CopyDetailView0 upward and
				// created in that order, which keeps items[i] matching the name.
				GameObject clone = FindChild ("CopydetailViews/Grid/CopyDetailView" + i);
				
				CopyItem item = null;
				if (clone == null) {
					clone = NGUITools.AddChild (gridParent, itemTemplate);
					item = clone.AddComponent<CopyItem> ();
					item.InitItem ();
					clone.name = "CopyDetailView" + i;
					items.Add (clone);
				} else {
					item = clone.GetComponent<CopyItem> ();
				}
				clone.SetActive (true);
				item.SetMapId (list [i]);
				item.AddClickCallBack (ItemClickCallBack);
			}
			
			// The grid is laid out again after clones were shown or hidden, so that hidden items
			// leave no gaps.
			gridParent.GetComponent<UIGrid> ().Reposition ();
			if (copydetailViews != null && copydetailViews.panel != null) {
				uint curMapId = Singleton<CopyPointMode>.Instance.GetCurMapId ();
				// Selects the current map's item when it is on this page, otherwise the first
				// item.
				int selectedIndex = list.IndexOf (curMapId);
				if (selectedIndex == -1) {
					selectedIndex = 0;
				}
				items [selectedIndex].GetComponent<CopyItem> ().SelectThisView ();
				if (Singleton<CopyPointMode>.Instance.NeedScroll) {//是否要平滑拖动
					// Each slot has a fixed scroll X: slots 0 and 1 use -93, slot 2 uses -389,
					// slot 3 uses -573 and slot 4 uses -650.
					Vector3 scrollPos = new Vector3 (selectedIndex <= 1 ? -93 : (selectedIndex == 2 ? -389 : (selectedIndex == 3 ? -573 : -650)), 33, 0);
					SpringPanel.Begin (copydetailViews.panel.cachedGameObject, scrollPos, 8f);
				}
			}
			
			UpdateTitle ();
		}
		
		public void UpdateTitle ()
		{
			// Must come first, because it sets curTitleVo, which the two index scans and
			// selectTitle read.
			UpdateCurTitleAttr ();
			leftIndex = GetLastIndex ();
			rightIndex = GetNextIndex ();
			selectTitle (curTitleVo);
		}
		
		private void ItemClickCallBack (uint mapId)
		{
			SysDungeonRewardVo proto = BaseDataMgr.instance.GetDataById<SysDungeonRewardVo> (mapId);
			// The reward rows are indexed by job starting at 0, so job 1 reads goods_reward3[0];
			// with no row for the job, the award area is hidden.
			int jobIndex = MeVo.instance.job - 1;
			if (proto.goods_reward3.Length > jobIndex) {
				uint[][] awardInfo = proto.goods_reward3 [jobIndex];
				ShowAwardGoods (awardList, awardInfo);
				awardGo.SetActive (true);
			} else {
				awardGo.SetActive (false);
			}
		}
		
		/// <summary>
		/// Each award row is [templateId, count]. Slots with no row are hidden, and rows beyond the
		/// slot count are not shown.
		/// </summary>
		private void ShowAwardGoods (List<ItemContainer> goodsList, uint[][] awardIdList)
		{
			for (int i = 0; i < goodsList.Count; i++) {
				if (i < awardIdList.Length) {
					uint templateid = awardIdList [i] [0];
					uint count = awardIdList [i] [1];
					goodsList [i].gameObject.SetActive (true);
					goodsList [i].setGoods (templateid, 0);
					goodsList [i].setItemCount (count);
					goodsList [i].updateGoodsSprite ();
				} else {
					goodsList [i].gameObject.SetActive (false);
				}
			}
		}
		
		private void UpdateTitleModel (int model)
		{
			// Asking again for the model already shown does nothing, so re-selecting a title does
			// not reload it.
			if (showModeId == model) {
				return;
			}
			DestroyModel ();
			showModeId = model;
			titleModel = com.elrinia.bases.display.character.DisplayCreater.CreateBaseDisplay (model, LoadMonsterCallback, false);
		}
		
		private void LoadMonsterCallback (com.elrinia.bases.display.BaseDisplay display)
		{
			// The load finishes asynchronously, so a model that arrives after the panel is hidden
			// is disposed instead of shown.
			if (!visible) {
				DestroyModel ();
				return;
			}
			display.GoBase.transform.parent = modelContainer.transform;
			NGUITools.SetLayer (display.GoBase, LayerMask.NameToLayer ("Mode"));
			string modeId = display.GetVo ().ModelID;
			Vector3 point = Vector3.zero;
			if (modeId == "110") {
				point.y = -20;
			}
			// The model is scaled by 250, placed at the container's origin and turned 180° about
			// Y. The idle clip starts once the "show" clip's length has passed, and only if
			// GoCloth still exists.
			display.GoBase.transform.localScale = Vector3.one * 250;
			display.GoBase.transform.localPosition = Vector3.zero;
			Animation anim = display.GoCloth.GetComponent<Animation> ();
			anim.Play ("show");
			vp_Timer.In (anim.GetClip ("show").length, delegate() {
				if (display.GoCloth) {
					display.GoCloth.GetComponentInChildren<Animation> ().Play ("idel");
				}
			}, null);
			display.GoBase.transform.localRotation = Quaternion.AngleAxis (180, Vector3.up);
			
			MonsterAiController ai = display.Controller.gameObject.GetComponent<MonsterAiController> ();
			if (null != ai) {
				// The model's MonsterAiController, if present, is removed, so that component does
				// not run on the copy shown here.
				UnityEngine.Object.Destroy (ai);
			}
		}
		
		private void selectTitle (SysTitleVo vo)
		{
			// A null title falls back to the first title.
			if (vo == null) {
				vo = allTitles [0];
			}
			
			curSelectTitle = vo;
			titleIcon.spriteName = vo.res_id.ToString ();
			titleIcon.MakePixelPerfect ();
			UpdateTitleModel (vo.model);
			
			
			int starSum = vo.star;
			// The star field holds two digits: the ones digit is the number of stars shown, and
			// the tens digit is the number lit. With 35, five stars show, three of them with
			// "star09" and two with "star03".
			int numOfStar = starSum % 10;
			int curoOfStar = starSum / 10;
			AdjustPos (numOfStar);
			string curStartName = numOfStar <= 3 ? "star07" : (numOfStar == 4 ? "star05" : "star09");
			
			for (int i = 0; i < stars.Count; i++) {
				if (i < numOfStar) {
					NGUITools.SetActive (stars [i], true);
					if (curoOfStar > i) {
						stars [i].spriteName = curStartName;
					} else {
						stars [i].spriteName = "star03";
					}
				} else {
					NGUITools.SetActive (stars [i], false);
				}
			}
			
			// The text for the current title differs from the one for another title that is
			// already met; an unmet title shows its map name in red.
			if (curTitleVo != null && vo.id == curTitleVo.id) {
				condition.text = LanguageManager.GetWord ("CopyViewCommon_700");
			} else {
				
				uint mapId = (uint)StringUtils.GetArrayStringToInt (vo.condition) [0];
				
				if (com.game.module.test.Singleton<CopyPointMode>.Instance.GetStarNum (mapId) > 0) {
					condition.text = LanguageManager.GetWord ("CopyViewCommon_800");
				} else {
					condition.text = string.Format (LanguageManager.GetWord ("CopyViewCommon_900"), ColorConst.RedText (MapParser.Instance.GetMapName (mapId)));
				}
			}
			
			int index = allTitles.IndexOf (vo);
			
			// Each arrow is shown only while the selected index lies strictly inside the range
			// from leftIndex to rightIndex.
			btn_left.SetActive (index > leftIndex);
			btn_right.SetActive (index < rightIndex);
		}
		
		/// <summary>
		/// Places the first showNum stars along a curve; any value other than 1 to 4, including 0,
		/// uses the five-star layout.
		/// </summary>
		private void AdjustPos (int showNum)
		{
			if (showNum == 1) {
				stars [0].transform.localPosition = new Vector3 (-2, 79, 0);
			} else if (showNum == 2) {
				stars [0].transform.localPosition = new Vector3 (-32, 70, 0);
				stars [1].transform.localPosition = new Vector3 (28, 70, 0);
			} else if (showNum == 3) {
				stars [0].transform.localPosition = new Vector3 (-40, 63, 0);
				stars [1].transform.localPosition = new Vector3 (-2, 79, 0);
				stars [2].transform.localPosition = new Vector3 (36, 63, 0);
			} else if (showNum == 4) {
				stars [0].transform.localPosition = new Vector3 (-68, 48, 0);
				stars [1].transform.localPosition = new Vector3 (-32, 70, 0);
				stars [2].transform.localPosition = new Vector3 (28, 70, 0);
				stars [3].transform.localPosition = new Vector3 (64, 48, 0);
			} else {
				stars [0].transform.localPosition = new Vector3 (-75, 47, 0);
				stars [1].transform.localPosition = new Vector3 (-40, 63, 0);
				stars [2].transform.localPosition = new Vector3 (-2, 79, 0);
				stars [3].transform.localPosition = new Vector3 (36, 63, 0);
				stars [4].transform.localPosition = new Vector3 (71, 47, 0);
			}
		}
		
		private int mode = 0;
		private int tmp ;

		static com.game.Public.Confirm.ClickCallback gzd;

	}
}
