/*
 * Shows the reward tiers of the PvP duel ranking, with one tab for each distinct type in the
 * SysTopFightRewardVo table. Init groups the table rows by type into tabs and per-type lists. It
 * then selects the tab of the highest type threshold that the player's fight power reaches.
 * Turning a tab on runs ShowRewardByType through OnStateChange. That method reuses a pool of rows,
 * highlights the tier containing the player's rank and fills each row. A tab's object name holds
 * its type, which is how the callback finds the list to show.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.PvpDuel
{
	public class PVPDuelRankView : BaseView<PVPDuelRankView>
	{
		private UILabel lab_myRank;

		private UILabel lab_timeDesc;

		private UIGrid itemGrid;

		private GameObject rankItemTemplate;

		private UIGrid menu_grid;

		private GameObject menuTemplate;

		/// <summary>
		/// Tab toggle for each type, used to select the player's own type when the view opens.
		/// </summary>
		private Dictionary<int, UIToggle> toggleDic = new Dictionary<int, UIToggle>();

		/// <summary>
		/// Table rows grouped by type, kept in table order.
		/// </summary>
		private Dictionary<int, List<SysTopFightRewardVo>> fightRewardDic = new Dictionary<int, List<SysTopFightRewardVo>>();

		/// <summary>
		/// Distinct types, sorted ascending once every tab is built.
		/// </summary>
		private List<int> fightTypes = new List<int>();

		/// <summary>
		/// Largest type not above the player's fight power.
		/// </summary>
		private int myFightType;

		/// <summary>
		/// Row objects reused across tab switches. Rows beyond the current tab's count stay hidden.
		/// </summary>
		private List<GameObject> rankItems = new List<GameObject>();

		private List<GameObject> menus = new List<GameObject>();

		/// <summary>
		/// Position of the row being filled, and its parity picks the line sprite.
		/// </summary>
		private int ItemCount;

		public override string url
		{
			get
			{
				return "UI/PvpDuel/PVPDuelRankView.assetbundle";
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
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
				return ViewLayer.TopLayer;
			}
		}

		public override void CloseView()
		{
			base.CloseView();
		}

		protected override void Init()
		{
			UIWidgetContainer closeButton = this.FindInChild<Button>("btn_close");
			closeButton.onClick = delegate(GameObject obj)
			{
				this.CloseView();
			};
			this.lab_myRank = this.FindInChild<UILabel>("lab_myRank");
			this.lab_timeDesc = this.FindInChild<UILabel>("lab_timeDesc");
			this.itemGrid = this.FindInChild<UIGrid>("panel/grid");
			this.menu_grid = this.FindInChild<UIGrid>("menu_grid");
			this.menuTemplate = base.FindChild("menu_grid/btn_menu");
			this.menuTemplate.SetActive(false);
			this.rankItemTemplate = base.FindChild("panel/grid/rankItem");
			this.rankItemTemplate.SetActive(false);
			// Collections are recreated so reopening the view does not add duplicate tab keys nor
			// keep the tabs and rows of the layout destroyed on closing.
			this.fightTypes = new List<int>();
			this.menus = new List<GameObject>();
			this.rankItems = new List<GameObject>();
			this.fightRewardDic = new Dictionary<int, List<SysTopFightRewardVo>>();
			this.toggleDic = new Dictionary<int, UIToggle>();
			List<SysTopFightRewardVo> rewardList = BaseDataMgr.instance.GetDataListByType<SysTopFightRewardVo>();
			for (int i = 0; i < rewardList.Count; i++)
			{
				SysTopFightRewardVo rewardVo = rewardList[i];
				// The first row of each type creates its tab and list. Every row, the first
				// included, is then appended to its type's list.
				if (!this.fightTypes.Contains(rewardVo.type))
				{
					GameObject menu = NGUITools.AddChild(this.menu_grid.gameObject, this.menuTemplate);
					this.menus.Add(menu);
					UIToggle toggle = menu.GetComponent<UIToggle>();
					toggle.SetActive(true);
					UIWidgetContainer widgetContainer = toggle;
					UILabel normalLabel = widgetContainer.FindInChild<UILabel>("background/label");
					UILabel highlightLabel = widgetContainer.FindInChild<UILabel>("hightlight/label");
					normalLabel.text = rewardVo.name;
					highlightLabel.text = rewardVo.name;
					// The type is stored as the toggle's name so that OnStateChange can parse it
					// back.
					toggle.name = rewardVo.type.ToString();
					toggle.onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
					this.toggleDic.Add(rewardVo.type, toggle);
					List<SysTopFightRewardVo> typeRewards = new List<SysTopFightRewardVo>();
					this.fightRewardDic.Add(rewardVo.type, typeRewards);
					this.fightTypes.Add(rewardVo.type);
				}
				this.fightRewardDic[rewardVo.type].Add(rewardVo);
			}
			// Every tab's shengzi child is hidden except the last tab's.
			foreach (GameObject menuItem in this.menus)
			{
				NGUITools.FindChild(menuItem, "shengzi").gameObject.SetActive(false);
			}
			GameObject lastMenu = this.menus[this.menus.Count - 1];
			NGUITools.FindChild(lastMenu, "shengzi").gameObject.SetActive(true);
			this.menu_grid.Reposition();
			// Types act as fight-power thresholds. After sorting, the scan from the top picks the
			// largest one reached. For example, types 1000, 5000 and 20000 with fight power 7000
			// give 5000.
			this.fightTypes.Sort();
			for (int j = this.fightTypes.Count - 1; j >= 0; j--)
			{
				if (MeVo.instance.FightPoint >= (ulong)((long)this.fightTypes[j]))
				{
					this.myFightType = this.fightTypes[j];
					break;
				}
			}
			this.toggleDic[this.myFightType].startsActive = true;
			this.toggleDic[this.myFightType].value = true;
		}

		private void OnStateChange(bool state)
		{
			if (state)
			{
				// UIToggle.current is the toggle that changed, and its name is the type set in
				// Init.
				int type = int.Parse(UIToggle.current.name);
				this.ShowRewardByType(type);
			}
		}

		private void ShowRewardByType(int type)
		{
			this.ItemCount = 0;
			List<SysTopFightRewardVo> rewards = this.fightRewardDic[type];
			int myRank = 0;
			// Without duel info the rank counts as 0, which shows the unranked word.
			if (Singleton<PVPDuelMode>.Instance.MyInfo != null)
			{
				myRank = Singleton<PVPDuelMode>.Instance.MyInfo.fightRank;
			}
			string rankText = myRank.ToString();
			if (myRank <= 0)
			{
				rankText = LanguageManager.GetWord("PVPDuelRankView_100");
			}
			this.lab_myRank.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("PVPDuelRankView_200")) + string.Format("[5e4641]{0}[-]", rankText);
			// The player's rank line appears only on the player's own type tab.
			NGUITools.SetActive(this.lab_myRank, type == this.myFightType);
			for (int i = 0; i < this.rankItems.Count; i++)
			{
				this.rankItems[i].SetActive(false);
			}
			for (int j = 0; j < rewards.Count; j++)
			{
				this.ItemCount++;
				SysTopFightRewardVo rewardVo = rewards[j];
				SysTopFightRewardVo prevVo = null;
				bool inner = false;
				// An entry's id is the last rank of its tier. When the previous id is more than
				// one lower, the tier starts right after it. For example, with ids 3 and 10, entry
				// 10 covers ranks 4 to 10, so rank 7 highlights it. Otherwise the tier is the
				// single rank id. This relies on ids ascending in table order.
				int rangeStart = rewardVo.id;
				int rangeEnd = rewardVo.id;
				if (j > 0)
				{
					prevVo = rewards[j - 1];
				}
				if (prevVo != null && rewardVo.id - prevVo.id > 1)
				{
					rangeStart = prevVo.id + 1;
				}
				// Id 0 is the open-ended tier after the previous entry. It covers every rank past
				// the previous id, and also rank 0.
				if (rewardVo.id == 0)
				{
					inner = (myRank > prevVo.id || myRank == 0);
				}
				else if (myRank >= rangeStart && myRank <= rangeEnd)
				{
					inner = true;
				}
				else
				{
					inner = false;
				}
				GameObject item = null;
				// Rows are reused by position and created only when the pool is shorter than this
				// tab's list.
				if (j < this.rankItems.Count)
				{
					item = this.rankItems[j];
				}
				else
				{
					item = NGUITools.AddChild(this.itemGrid.gameObject, this.rankItemTemplate);
					this.rankItems.Add(item);
				}
				item.SetActive(true);
				this.setItemInfo(item, rewardVo, inner);
			}
			this.itemGrid.Reposition();
		}

		private void setItemInfo(GameObject item, SysTopFightRewardVo vo, bool inner)
		{
			UISprite rankIcon = NGUITools.FindInChild<UISprite>(item, "icon");
			UILabel descLabel = NGUITools.FindInChild<UILabel>(item, "label");
			UISprite selectSprite = NGUITools.FindInChild<UISprite>(item, "select");
			UISprite lineSprite = NGUITools.FindInChild<UISprite>(item, "line");
			if (this.ItemCount % 2 == 1)
			{
				lineSprite.spriteName = "liebiaodi1";
			}
			else
			{
				lineSprite.spriteName = "liebiaodi2";
			}
			NGUITools.SetActive(selectSprite, inner);
			// Ids 1 to 3 use a rank sprite, and other ids show the tier's description text.
			if (vo.id != 0 && vo.id < 4)
			{
				NGUITools.SetActive(descLabel, false);
				NGUITools.SetActive(rankIcon, true);
				rankIcon.spriteName = UIUtils.GetRankSpriteName((byte)vo.id);
			}
			else
			{
				NGUITools.SetActive(descLabel, true);
				NGUITools.SetActive(rankIcon, false);
				descLabel.text = vo.desc;
			}
			// goods_reward parses to alternating goods id and count. Each pair fills btn_item1,
			// btn_item2 and so on in turn, so four values give two items. Halving drops an odd
			// trailing value.
			int[] rewardValues = StringUtils.GetArrayStringToInt(vo.goods_reward);
			int rewardCount = (int)(rewardValues.Length / 2f);
			for (int i = 0; i < rewardCount; i++)
			{
				// AddMissingComponent adds ItemContainer only on a row's first fill, so a reused
				// row keeps its container.
				ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "btn_item" + (i + 1))).initContainer();
				itemContainer.setGoods((uint)rewardValues[i * 2], 0u, true);
				itemContainer.setItemCount((uint)rewardValues[i * 2 + 1], true, false, null);
				itemContainer.updateGoodsSprite(true);
			}
			// btn_item2 is hidden when fewer than two rewards are listed. It is shown again when a
			// reused row gets two.
			if (rewardCount < 2)
			{
				NGUITools.FindChild(item, "btn_item2").gameObject.SetActive(false);
			}
			else
			{
				NGUITools.FindChild(item, "btn_item2").gameObject.SetActive(true);
			}
		}
	}
}
