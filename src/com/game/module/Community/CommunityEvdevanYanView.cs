/*
 * Drives the message-board panel of a community zone: Init binds the header buttons and wraps
 * every row already under the grid in an EvdevanYanItem, which forms the row pool. CommunityMode
 * reports changes through dataUpdatedWithParam, which is attached and detached by
 * RegisterUpdateHandler and CancelUpdateHandler. Codes 1, 10 and 11 refresh three counters, and
 * code 6 refills the rows from a message list. The header switches between top_def and top_reply:
 * btn_liuyan starts a new message and OnReplyZone starts a reply, both setting reZone, which
 * OnReply reads to choose the target id. SetIsMy, called after Init, picks which buttons show and
 * stores the isMy flag passed to each row.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.SkillViewNew;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Community
{
	internal class CommunityEvdevanYanView : BaseView<CommunityEvdevanYanView>
	{
		/// <summary>
		/// Row pool; it grows when a list is longer than the pool, and extra rows are only hidden,
		/// never removed.
		/// </summary>
		private List<EvdevanYanItem> items = new List<EvdevanYanItem>();
		private UIGrid grid;
		private UILabel labXin;
		private UILabel labHua;
		private UILabel labLiuyan;
		private Button btn_liuyan;
		private GameObject top_def;
		private GameObject top_reply;
		private GameObject top_send;
		private UIInput inputReply;
		private Button btn_frend;
		private Button btn_fenxiang;
		private Button btn_guanli;
		private Button btn_songhua;
		private Button btn_dianzan;
		private Button btnGiftAdd;
		/// <summary>
		/// Flipped by OnGl and pushed only to rows that are active at that moment.
		/// </summary>
		private bool showRm;
		/// <summary>
		/// The message being answered; null means a new top-level message, sent with target id 0.
		/// </summary>
		private PZoneMessage reZone;
		private bool isMy;
		/// <summary>
		/// Stored by SetIsMy, which also uses it to show or hide top_def.
		/// </summary>
		private bool isMySev;

		public CommunityEvdevanYanView()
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

		protected override void Init()
		{
			this.labXin = this.FindInChild<UILabel>("top/xin");
			this.labHua = this.FindInChild<UILabel>("top/hua");
			this.labLiuyan = this.FindInChild<UILabel>("top/liwu");
			this.btnGiftAdd = this.FindInChild<Button>("top/liwu/btnGiftAdd");
			this.btnGiftAdd.onClick = new UIWidgetContainer.VoidDelegate(this.onGiftAddClick);
			this.top_def = base.FindChild("top_def");
			this.top_def.SetActive(true);
			this.top_reply = base.FindChild("top_reply");
			this.top_reply.SetActive(false);
			this.btn_frend = this.FindInChild<Button>("top_def/btn_frend");
			this.btn_frend.onClick = new UIWidgetContainer.VoidDelegate(this.OnFrend);
			this.btn_fenxiang = this.FindInChild<Button>("top_def/btn_fenxiang");
			this.btn_fenxiang.onClick = new UIWidgetContainer.VoidDelegate(this.OnFX);
			this.btn_guanli = this.FindInChild<Button>("top_def/btn_guanli");
			this.btn_guanli.onClick = new UIWidgetContainer.VoidDelegate(this.OnGl);
			this.btn_songhua = this.FindInChild<Button>("top_def/btn_songhua");
			this.btn_songhua.onClick = new UIWidgetContainer.VoidDelegate(this.OnSh);
			this.btn_dianzan = this.FindInChild<Button>("top_def/btn_dianzan");
			this.btn_dianzan.onClick = new UIWidgetContainer.VoidDelegate(this.OnDz);
			this.btn_liuyan = this.FindInChild<Button>("top_def/btn_liuyan");
			// This handler reads inputReply, which is looked up on the next lines; that works
			// because the field is read only on click, after Init has finished.
			this.btn_liuyan.onClick = delegate(GameObject o)
			{
				// Clearing reZone makes the next OnReply send to target 0 rather than reply to the
				// earlier message.
				this.reZone = null;
				this.inputReply.defaultText = LanguageManager.GetWord("CommunityEvdevanYanView_100");
				this.top_def.SetActive(false);
				this.top_reply.SetActive(true);
			};
			this.inputReply = this.FindInChild<UIInput>("top_reply/desc");
			this.inputReply.defaultText = LanguageManager.GetWord("CommunityEvdevanYanView_100");
			Button button = NGUITools.FindInChild<Button>(this.top_reply, "btn_back");
			button.onClick = delegate(GameObject o)
			{
				this.top_reply.SetActive(false);
				this.top_def.SetActive(true);
			};
			Button button2 = NGUITools.FindInChild<Button>(this.top_reply, "btn_reply");
			button2.onClick = new UIWidgetContainer.VoidDelegate(this.OnReply);
			NGUITools.FindInChild<Button>(this.top_reply, "btn_biaoqing").onClick = delegate(GameObject o)
			{
				Singleton<CommunityView>.Instance.OpenEmotions(this.inputReply, null);
			};
			this.grid = this.FindInChild<UIGrid>("list/gride");
			// Rows placed in the grid ahead of time become the pool; the first one is also the
			// template for clones made in DataUpdatedWithParam.
			foreach (object child in this.grid.transform)
			{
				Transform transform = (Transform)child;
				EvdevanYanItem item = new EvdevanYanItem(transform.gameObject);
				this.items.Add(item);
			}
		}

		private void onGiftAddClick(GameObject go)
		{
			// Below level 40 only a notice is shown and no purchase window opens.
			if (MeVo.instance.Level < 40)
			{
				MessageManager.Show(LanguageManager.GetWord("PersonalZoneView_2700"), MessageManager.ShowType.NORMAL, 0, null, null);
				return;
			}
			QuickBuyVo vo = new QuickBuyVo(LanguageManager.GetWord("PersonalZoneView_500"), (int)Singleton<CommunityMode>.Instance.GetGiftPrice(), 10, 10, 100, StoreShopConst.MoneyType.Diam_Bind_First, LanguageManager.GetWord("PersonalZoneView_600"));
			Singleton<QuickBuyWindow>.Instance.OpenView(vo, delegate(QuickBuyVo o)
			{
				// The quantity chosen in the window is passed to AddGift as a uint.
				Singleton<CommunityControl>.Instance.AddGift((uint)o.num);
			});
		}

		private void OnDz(GameObject go)
		{
			Singleton<CommunityControl>.Instance.ZoneLike(Singleton<CommunityMode>.Instance.RoleId);
		}

		private void OnSh(GameObject go)
		{
			Singleton<FlowerView>.Instance.OpenView(Singleton<CommunityMode>.Instance.RoleId);
		}

		private void OnGl(GameObject go)
		{
			this.showRm = !this.showRm;
			for (int i = 0; i < this.items.Count; i++)
			{
				// Hidden rows are skipped, so a row that a later code-6 refresh turns on keeps its
				// old setting.
				if (this.items[i].gameObject && this.items[i].gameObject.activeSelf)
				{
					this.items[i].SetRm(this.showRm);
				}
			}
		}

		private void OnFX(GameObject go)
		{
			// With a nonzero guildId the player chooses World or Guild sharing; without one,
			// sharing goes straight to World.
			if (MeVo.instance.guildId > 0U)
			{
				ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("PersonalZoneView_100"), LanguageManager.GetWord("TrumpInfoView_1800"), delegate
				{
					Singleton<CommunityControl>.Instance.Share(ChatType.World);
				}, LanguageManager.GetWord("TrumpInfoView_1900"), delegate
				{
					Singleton<CommunityControl>.Instance.Share(ChatType.Guild);
				}, LanguageManager.GetWord("TrumpInfoView_1800"));
			}
			else
			{
				Singleton<CommunityControl>.Instance.Share(ChatType.World);
			}
		}

		private void OnFrend(GameObject go)
		{
			Singleton<FriendControl>.Instance.SendFriendAskInfo(Singleton<CommunityMode>.Instance.RoleId);
		}

		private void OnReply(GameObject go)
		{
			uint idTo = 0U;
			if (this.reZone != null)
			{
				idTo = this.reZone.id;
			}
			Singleton<CommunityControl>.Instance.AddZoneMessage(Singleton<CommunityMode>.Instance.RoleId, idTo, this.inputReply.value);
			// Only the text is cleared; reZone stays, so later sends keep targeting the same
			// message until btn_liuyan clears it.
			this.inputReply.value = null;
		}

		public override void RegisterUpdateHandler()
		{
			// Must be balanced by CancelUpdateHandler, or the view keeps receiving updates through
			// this handler.
			Singleton<CommunityMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
		}

		private void DataUpdatedWithParam(object sender, int code, object param)
		{
			// These codes ignore param and read the counters from CommunityMode.Info.
			if (code == 1 || code == 10 || code == 11)
			{
				this.labXin.text = Singleton<CommunityMode>.Instance.Info.hot.ToString();
				this.labHua.text = Singleton<CommunityMode>.Instance.Info.flower.ToString();
				this.labLiuyan.text = Singleton<CommunityMode>.Instance.Info.giftNum.ToString();
			}
			else if (code == 6)
			{
				List<PZoneMessage> list = (List<PZoneMessage>)param;
				// Runs to the larger of list and pool size: with 3 messages and 5 rows, rows 0 to
				// 2 are filled and rows 3 and 4 hidden; with 7 messages and 5 rows, rows 5 and 6
				// are cloned.
				for (int i = 0; i < list.Count || i < this.items.Count; i++)
				{
					if (i < list.Count)
					{
						EvdevanYanItem evdevanYanItem = null;
						if (i < this.items.Count)
						{
							evdevanYanItem = this.items[i];
						}
						else
						{
							// New rows are copies of the first row, added under the grid and kept
							// in the pool.
							evdevanYanItem = new EvdevanYanItem(NGUITools.AddChild(this.grid.gameObject, this.items[0].gameObject));
							this.items.Add(evdevanYanItem);
						}
						evdevanYanItem.gameObject.SetActive(true);
						evdevanYanItem.SetData(list[i], this.isMy);
					}
					else
					{
						this.items[i].gameObject.SetActive(false);
					}
				}
				// Re-lays out the grid after rows were shown or hidden.
				this.grid.Reposition();
			}
		}

		public void OnReplyZone(PZoneMessage zone)
		{
			// Unity's null check on the view object makes calls to a closed or destroyed view do
			// nothing.
			if (!this.gameObject)
			{
				return;
			}
			// Replying to the player's own message is refused with a notice.
			if (zone.roleId == MeVo.instance.Id)
			{
				MessageManager.Show(LanguageManager.GetWord("CommunityEvdevanYanView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
				return;
			}
			this.inputReply.defaultText = LanguageManager.GetWord("CommunityEvdevanYanView_300") + zone.name;
			this.reZone = zone;
			this.top_def.SetActive(false);
			this.top_reply.SetActive(true);
		}

		/// <summary>
		/// btn_frend shows only for another player who is not a friend; flower and like buttons
		/// only for others; share, manage and gift-add only for the owner.
		/// </summary>
		internal void SetIsMy(bool isMy, bool isMySev, bool isMyFriend = false)
		{
			this.isMy = isMy;
			this.isMySev = isMySev;
			if (isMy)
			{
				this.btn_frend.SetActive(false);
			}
			else if (isMyFriend)
			{
				this.btn_frend.SetActive(false);
			}
			else
			{
				this.btn_frend.SetActive(true);
			}
			this.btn_songhua.SetActive(!isMy);
			this.btn_dianzan.SetActive(!isMy);
			this.btn_fenxiang.SetActive(isMy);
			this.btn_guanli.SetActive(isMy);
			this.btnGiftAdd.SetActive(isMy);
			this.top_def.SetActive(isMySev);
		}
	}
}
