/*
 * Drives the wedding invite window. Four toggles each pick a source: friends, guild members,
 * MarryGuests or MarryApplyList. UpdatePanel turns the chosen source into MarryInviteData rows,
 * which MarryInvitePanel draws. The MarryApplyList toggle uses panel1 and the other three share
 * panel0, so OnStateChange reattaches the panel before each refresh. DataUpdated reacts to model
 * update codes by refreshing the list, the invite counters or the main button, whose label and
 * action depend on whether the player is on the marry map and on the wedding state.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using System.Collections.Generic;
using com.game.module.map;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using Com.Game.Module.Guild;
using Com.Game.Module.Friend;
using com.game;

namespace com.game.module.marry {
	public class MarryInviteView : BaseView<MarryInviteView> {
		
		[XLua.Hotfix]
        public override string url
		{
			get { return "UI/Marry/MarryInvite.assetbundle"; }
		}

        
        [XLua.Hotfix]
        public override bool IsShowMoney
		{
			get { return true; }
		}

        
        [XLua.Hotfix]
        public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

        
        [XLua.Hotfix]
        public override bool isDestroy
		{
			get { return true; }
		}

		private UIToggle ckb_hy;
		private UIToggle ckb_zp;
		private UIToggle ckb_bk;
		private UIToggle ckb_sq;
		private List<MarryInviteData> dataList;
		/// <summary>
		/// Last toggle switched on. It is null until the first selection, and UpdatePanel does
		/// nothing while it is null.
		/// </summary>
		private UIToggle curTog;
		private Button btn_ok;
		private Button btn_add;
		private UILabel myInvite;
		private UILabel loveInvite;
		private MarryInvitePanel invitePanel;
		/// <summary>
		/// Grid entry under panel0 that requests more guild members. It is shown only on the guild
		/// tab while more pages remain.
		/// </summary>
		private GameObject addMore;

        
        [XLua.GenHotfix]
        public MarryInviteView () 
		{
			dataList = new List<MarryInviteData>();
		}
		
        [XLua.Hotfix]
        protected override void Init ()
		{
			invitePanel = new MarryInvitePanel();
			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) {
				CloseView();
			};
			
			ckb_hy = this.FindInChild<UIToggle>("left/ckb_hy");
			ckb_hy.onStateChange = OnStateChange;
			ckb_zp = this.FindInChild<UIToggle>("left/ckb_zp");
			ckb_bk = this.FindInChild<UIToggle>("left/ckb_bk");
			ckb_sq = this.FindInChild<UIToggle>("left/ckb_sq");
			
			// All four toggles share one handler, which tells them apart by UIToggle.current.
			ckb_hy.onStateChange = ckb_zp.onStateChange = ckb_bk.onStateChange = ckb_sq.onStateChange = OnStateChange;
			
			btn_ok = this.FindInChild<Button>("btn_ok");
			btn_ok.onClick = OnOk;
			// Needs btn_ok assigned just above.
			SetOkBtnState();

			btn_add = this.FindInChild<Button>("btn_add");
			btn_add.onClick = AddLimit;

			myInvite = this.FindInChild<UILabel>("myInvite");
			loveInvite = this.FindInChild<UILabel>("sheInvite");
			

			Singleton<GuildMode>.Instance.CheckMemberInfos();
			Singleton<MarryMode>.Instance.GetMarryInviteData();
			Singleton<MarryControl>.Instance.GetInviteLimitInfo();
			
			
			addMore = FindChild("panel0/scroll/grid/z");
			addMore.SetActive(false);
			UIWidgetContainer c = addMore.GetComponent<UIWidgetContainer>();
			c.onClick = AddMoreOnClick;
			
			// Both panels start hidden; OnStateChange shows one when a toggle turns on.
			FindChild("panel0").SetActive(false);
			FindChild("panel1").SetActive(false);
		}

        
        [XLua.Hotfix]
        private void AddMoreOnClick(GameObject go)
		{
			// Requests the guild member list under key 3, the same key UpdatePanel reads and
			// HandleAfterOpenView clears.
			Singleton<GuildMode>.Instance.GetMemberList(3);
			Singleton<WaitingView>.Instance.OpenView();
		}

        
        [XLua.Hotfix]
        protected override void HandleAfterOpenView()
		{
			Singleton<GuildMode>.Instance.ClearMemberList(3);
		}

        
        [XLua.Hotfix]
        private void AddLimit (GameObject obj)
		{
			// Reads price record 4506 and shows its first diam entry as the cost. IncInviteLimit
			// runs only if the player confirms.
			SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4506);
			uint[] uintList = vo.diam;

			ConfirmMgr.Instance.ShowOkCancelAlert (string.Format (LanguageManager.GetWord ("MarryInviteView_100"), string.Format ("[4958c5]{0}[-]", uintList[0] + LanguageManager.GetWord ("MarryInviteView_200"))), "OK_CANCEL", delegate {
				Singleton<MarryControl>.Instance.IncInviteLimit();
			});
		}

        
        [XLua.Hotfix]
        private void OnOk (GameObject obj)
		{
			if (MapParser.Instance.IsMarryMap) {
				// On the marry map, both MarryIdA and MarryIdB must be present as map players, or
				// the ritual is refused with a message.
				if( AppMap.Instance.GetPlayer(Singleton<MarryMode>.Instance.MarryIdA.ToString()) == null ||  AppMap.Instance.GetPlayer(Singleton<MarryMode>.Instance.MarryIdB.ToString()) == null )
				{
					MessageManager.Show( LanguageManager.GetWord("StoryControl_100") );
					return;
				}
				if( Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 )
				{
					Singleton<MarryControl>.Instance.StartWeddingRitual();
					CloseView();
					MessageManager.Show( LanguageManager.GetWord("MarryInviteView_900") );
					return;
				}
			} else {
				// Off the map, states 2 and 3 travel to marryMapId and other states do nothing,
				// matching the button SetOkBtnState shows.
				if(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 ||  Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3 )
				{
					Singleton<MapMode>.Instance.changeScene( Singleton<MarryMode>.Instance.marryMapId );
				}
			}
		}

        
        [XLua.Hotfix]
        private void SetOkBtnState()
		{
			// Shown first so each branch only has to hide it. On the marry map only state 2 shows
			// it. Elsewhere states 2 and 3 enable it, state 1 shows it disabled, and other states
			// hide it.
			btn_ok.SetActive(true);
			if (MapParser.Instance.IsMarryMap)
			{
				if(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 )
				{
					btn_ok.label.text =  LanguageManager.GetWord("MarryInviteView_300");
					btn_ok.isEnabled = true;
					
				}
				else
				{
					btn_ok.SetActive(false);
				}
			}
			else
			{
				if(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 ||  Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3 )
				{
					btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_400");
					btn_ok.isEnabled = true;
				}
				else if(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 1)
				{
					btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_500");
					btn_ok.isEnabled = false;
				}
				else
				{
					btn_ok.SetActive(false);
				}
			}
		}

        [XLua.Hotfix]
        private void OnStateChange(bool state)
		{
			// Only the switch-on event acts; calls with false are ignored.
			if(state)
			{
				curTog = UIToggle.current;
				GameObject panel = null;
				if(UIToggle.current == ckb_sq)
				{
					panel = FindChild("panel1");
					
				}else
				{
					panel = FindChild("panel0");
				}
				
				// Swaps panels only when the target differs, hiding the old one so that only one
				// of panel0 and panel1 is visible.
				if(panel != null && invitePanel.gameObject != panel)
				{
					if(invitePanel.gameObject != null)
					{
						invitePanel.gameObject.SetActive(false);
					}
					
					invitePanel.gameObject = panel;
					invitePanel.gameObject.SetActive(true);
				}
				UpdatePanel();
			}
		}

        [XLua.Hotfix]
        private void UpdatePanel()
		{
			if(curTog == null)
			{
				return;
			}
			// Hidden on every refresh; only the guild branch can turn it back on.
			addMore.SetActive(false);

			dataList.Clear();
			if (curTog == ckb_hy)
			{
				// Friends are skipped if they are already guests, if they are the partner
				// (loveId), or if their roleId is 0.
				foreach (var item in FriendMode.Instance.friendsList)
				{
					if( this.CheckIsGuest( item.roleId ) )
					{
						continue;
					}
					if( item.roleId == MeVo.instance.loveId )
					{
						continue;
					}
					if( item.roleId == 0 )
					{
						continue;
					}
					MarryInviteData data = new MarryInviteData();
					data.txt = item.name;
					data.job = item.job;
					data.id = item.roleId;
					data.lvl = item.lvl;
					data.isOnline = item.isOnline == 1;
					dataList.Add(data);
				}
			}
			else if (curTog == ckb_zp)
			{
				Proto.GuildBoxRoleMsg_31_53 msg = GuildMode.Instance.GetGuildMembers(3);
				// With no list held under key 3, this requests one and returns, leaving the grid
				// as it was.
				if (msg == null)
				{
					AddMoreOnClick(null);
					return;
				}
				List<PCustomDataType.PGuildMember> list = msg.list;
				if(list != null)
				{
					foreach (var item in list)
					{
						if( this.CheckIsGuest(item.id) )
						{
							continue;
						}
						if( item.id == MeVo.instance.Id )
						{
							continue;
						}
						if( item.id == MeVo.instance.loveId )
						{
							continue;
						}
						MarryInviteData data = new MarryInviteData();
						data.txt = item.name;
						data.job = item.job;
						data.id = item.id;
						data.lvl = item.lvl;
						// A lastLogoutTime of 0 counts as online.
						data.isOnline = item.lastLogoutTime == 0;
						dataList.Add(data);
					}
				}
				// E.g. page 1 of sum 3 shows the load-more entry; page 3 of 3 leaves it hidden.
				if(msg.page < msg.sum)
				{
					addMore.SetActive(true);
				}
			}
			else if (curTog == ckb_bk )
			{
				if(MarryMode.Instance.MarryGuests != null)
				{
					foreach (var item in MarryMode.Instance.MarryGuests.Values)
					{
						MarryInviteData data = new MarryInviteData();
						data.txt = item.name;
						data.job = item.job;
						data.lvl = item.level;
						data.isOnline = true;
						// Guests get no id, so their buttons never invite: state 1 hides the
						// button and 2 shows it disabled.
						data.state = (byte)( item.isEnter ? 2 : 1 );
						dataList.Add(data);
					}
				}
			}
			else if (curTog == ckb_sq )
			{
				if(MarryMode.Instance.MarryApplyList != null)
				{
					foreach (var item in MarryMode.Instance.MarryApplyList)
					{
						if( this.CheckIsGuest(item.roleId) )
						{
							continue;
						}
						MarryInviteData data = new MarryInviteData();
						data.txt = item.name;
						data.job = item.job;
						data.id = item.roleId;
						data.lvl = item.level;
						data.isOnline = item.isOnline;
						dataList.Add(data);
					}
				}
			}
			
			// Online entries sort first. List.Sort is not stable, so order inside each group is
			// not kept.
			dataList.Sort(MarryInviteSort);
			invitePanel.SetData(dataList);
		}

        
        [XLua.Hotfix]
        private int MarryInviteSort(MarryInviteData vo, MarryInviteData vo2)
		{
			if(vo.isOnline == vo2.isOnline)
			{
				return 0;
			}
			if(vo.isOnline)
			{
				return -1;
			}
			else if (vo2.isOnline)
			{
				return 1;
			}
			return 0;
		}

        [XLua.Hotfix]
        private bool CheckIsGuest( ulong id )
		{
			if(MarryMode.Instance.MarryGuests == null)
			{
				return false;
			}
			// A null guest table means nobody counts as a guest.
			return MarryMode.Instance.MarryGuests.ContainsKey( id );
		}

        
        [XLua.Hotfix]
        public override void RegisterUpdateHandler()
		{
			// Paired with CancelUpdateHandler, which removes the same two handlers.
			MarryMode.Instance.dataUpdated += DataUpdated;
			Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
		}

        
        [XLua.Hotfix]
        public override void CancelUpdateHandler()
		{
			MarryMode.Instance.dataUpdated -= DataUpdated;
			Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		/**
         * <summary>数据更新</summary>
         */
        [XLua.Hotfix]
        public override void DataUpdated(object sender, int code)
		{
			if(sender == Singleton<GuildMode>.Instance)
			{
				// Guild updates refresh only on the member-list code. Marry codes 5, 6 and 2
				// refresh the list, the invite counters and the main button in turn.
				if(code == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS2)
				{
					UpdatePanel();
				}
			}
			else if(sender == MarryMode.Instance)
			{
				if(code == 5)
				{
					UpdatePanel();
				}
				else if(code == 6)
				{
					btn_add.label.text = string.Format (LanguageManager.GetWord ("MarryInviteView_600"), MarryMode.Instance.InviteNum, MarryMode.Instance.InviteLimit);
					myInvite.text = string.Format (LanguageManager.GetWord ("MarryInviteView_700"), MarryMode.Instance.InviteNum, MarryMode.Instance.EnterNum);
					loveInvite.text = string.Format (LanguageManager.GetWord ("MarryInviteView_800"), MarryMode.Instance.LoveInviteNum ,MarryMode.Instance.LoveEnterNum);
				}
				else if(code == 2)
				{
					SetOkBtnState();
				}
			}
		}
	}
}
