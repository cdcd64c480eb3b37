/*
 * Shows a paged cross-server duel ranking. On opening, it draws the rank message the PVPDuelMode
 * singleton already holds. Tapping the "more" entry requests the next page, and RankDataUpdated
 * handles the model's dataUpdated events of type 9, adding that page's rows. Rows build up in the
 * grid across pages and are keyed by rank, so a rank already shown is not drawn again. RankMsg
 * holds the last accepted page and is cleared before closing, so a request made while it is empty
 * asks for page 1.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.module.hud;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.vo;
using com.elrinia.bases.display.character;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.PvpDuel
{
	public class PVPDuelRankCrossView : BaseView<PVPDuelRankCrossView>
	{
		private UILabel lab_myRank;

		private UILabel lab_timeDesc;

		private UIScrollView scrollView;

		private UIGrid itemGrid;

		private GameObject rankItemTemplate;

		private List<GameObject> rankItemList;

		private UIWidgetContainer moreLab;

		private PvpDuelCrossRankMsg_36_13 RankMsg;

		/// <summary>
		/// False until a page with entries has been laid out; after that first layout the scroll
		/// view is not reset again, so later pages keep the scroll position.
		/// </summary>
		private bool init;

		/// <summary>
		/// Counts the entries of the message being drawn, and its parity picks the row background.
		/// </summary>
		private int ItemCount;

		public override string url
		{
			get
			{
				return "UI/PvpDuel/PVPDuelRankCrossView.assetbundle";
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
			this.init = false;
			UIWidgetContainer closeButton = this.FindInChild<Button>("btn_close");
			closeButton.onClick = delegate(GameObject obj)
			{
				this.CloseView();
			};
			this.lab_myRank = this.FindInChild<UILabel>("desclbls/lab_myRank");
			this.lab_timeDesc = this.FindInChild<UILabel>("desclbls/lab_timeDesc");
			this.scrollView = this.FindInChild<UIScrollView>("panel");
			this.itemGrid = this.FindInChild<UIGrid>("panel/grid");
			// The "more" entry sits inside the grid, among the rank rows.
			this.moreLab = this.itemGrid.FindInChild<UIWidgetContainer>("more");
			this.moreLab.onClick = new UIWidgetContainer.VoidDelegate(this.GetMoreRankItem);
			if (GameConst.IsFantiVer())
			{
				this.FindInChild<UILabel>("titlelbls/lab4").text = LanguageManager.GetWord("PVPDuelRankCrossView_400");
			}
			// The inactive template row is cloned once for each rank shown.
			this.rankItemTemplate = base.FindChild("panel/grid/rankItem");
			this.rankItemTemplate.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			this.RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
			this.SetRank();
		}

		protected override void HandleBeforeCloseView()
		{
			this.RankMsg = null;
		}

		public override void Destroy()
		{
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<PVPDuelMode>.Instance.dataUpdated += new DataUpateHandler(this.RankDataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<PVPDuelMode>.Instance.dataUpdated -= new DataUpateHandler(this.RankDataUpdated);
		}

		/// <summary>
		/// Only type 9 is handled. The first message is always taken. After that, a message is
		/// accepted only when its page is exactly one past the held page: holding page 2 accepts
		/// page 3 but ignores a second page 2, so repeated or out-of-order pages add no rows.
		/// </summary>
		public void RankDataUpdated(object sender, int type)
		{
			if (type == 9)
			{
				PvpDuelCrossRankMsg_36_13 result = Singleton<PVPDuelMode>.Instance.RankCross;
				if (this.RankMsg == null)
				{
					this.RankMsg = result;
				}
				else
				{
					if ((this.RankMsg.page + 1) != result.page)
					{
						return;
					}
					this.RankMsg = Singleton<PVPDuelMode>.Instance.RankCross;
				}
				this.SetRank();
			}
		}

		public void SetRank()
		{
			this.ItemCount = 0;
			string rankText = this.RankMsg.myRank.ToString();
			// Ranks outside 1 to 100, including 0, show a word instead of the number.
			if (this.RankMsg.myRank <= 0 || this.RankMsg.myRank > 100)
			{
				rankText = LanguageManager.GetWord("PVPDuelRankView_100");
			}
			this.lab_myRank.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("PVPDuelRankView_200")) + string.Format("[5e4641]{0}[-]", rankText);
			// The "more" entry stays visible while pages remain, for example on page 2 of 5, and
			// is hidden on the last page.
			this.moreLab.SetActive(this.RankMsg.page < this.RankMsg.pageSum);
			if (this.RankMsg.list.Count > 0)
			{
				for (int i = 0; i < this.RankMsg.list.Count; i++)
				{
					// Every entry is counted, even one whose row already exists, so the background
					// parity follows its position in this message.
					this.ItemCount++;
					// Rows are named by rank padded to three digits, so rank 7 becomes "007". If a
					// child with that name already exists, the rank is already drawn and the entry
					// is skipped.
					if (this.itemGrid.transform.Find(string.Format("{0:D3}", this.RankMsg.list[i].rank)) == null)
					{
						GameObject item = NGUITools.AddChild(this.itemGrid.gameObject, this.rankItemTemplate);
						item.name = string.Format("{0:D3}", this.RankMsg.list[i].rank);
						item.SetActive(true);
						this.setItemInfo(item, this.RankMsg.list[i]);
					}
				}
				this.itemGrid.Reposition();
				// Only the first laid-out page resets the scroll view.
				if (!this.init)
				{
					this.init = true;
					this.scrollView.ResetPosition();
				}
			}
		}

		private void setItemInfo(GameObject item, PCrossPvpDuelRank vo)
		{
			UISprite rankIcon = NGUITools.FindInChild<UISprite>(item, "icon");
			UILabel rankLabel = NGUITools.FindInChild<UILabel>(item, "rank");
			UILabel nameLabel = NGUITools.FindInChild<UILabel>(item, "name");
			UILabel scoreLabel = NGUITools.FindInChild<UILabel>(item, "jifen");
			UILabel serverLabel = NGUITools.FindInChild<UILabel>(item, "fwq");
			GameObject parent = NGUITools.FindChild(item, "titleParent");
			UISprite selectSprite = NGUITools.FindInChild<UISprite>(item, "select");
			UISprite bgSprite = NGUITools.FindInChild<UISprite>(item, "bg");
			if (this.ItemCount % 2 == 1)
			{
				bgSprite.spriteName = "liebiaodi1";
			}
			else
			{
				bgSprite.spriteName = "liebiaodi2";
			}
			// The select sprite marks the local player's own row.
			NGUITools.SetActive(selectSprite, vo.roleId == MeVo.instance.Id);
			// Ranks 1 to 3 use a rank sprite. Rank 0 and ranks from 4 up show the number.
			if ((int)vo.rank != 0 && vo.rank < 4)
			{
				NGUITools.SetActive(rankLabel, false);
				NGUITools.SetActive(rankIcon, true);
				rankIcon.spriteName = UIUtils.GetRankSpriteName((byte)vo.rank);
			}
			else
			{
				NGUITools.SetActive(rankLabel, true);
				NGUITools.SetActive(rankIcon, false);
				rankLabel.text = vo.rank.ToString();
			}
			nameLabel.text = vo.name;
			scoreLabel.text = vo.score.ToString();
			serverLabel.text = vo.serverId.ToString();
			// The server name from RoleMode replaces the numeric id written on the line before.
			serverLabel.text = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetServerName(vo.serverId);
			// A title widget is added under titleParent each time a row is filled. Rank 1 gets a
			// different title id from every other rank.
			GameObject titleObject = HudView.Instance.AddTitleUI(parent);
			titleObject.SetActive(true);
			PlayerDisplay.SetTitleInfo(titleObject, (vo.rank == 1u) ? 20403u : 20404u, 0, false, 0u);
		}

		private void GetMoreRankItem(GameObject go)
		{
			this.AddMoreRequest();
		}

		public void AddMoreRequest()
		{
			// Requests the page after the held one, or page 1 when nothing is held. The page
			// number is sent as a byte.
			Singleton<PVPDuelMode>.Instance.GetCrossRank((byte)((this.RankMsg != null) ? (this.RankMsg.page + 1) : 1));
		}
	}
}
