/*
 * Drives the guild panel's three tabs: the member list, the join-request list and the guild log.
 * Each tab is rebuilt from data cached in the GuildMode singleton. A tab that finds no cached data
 * asks the server for it and returns. The GuildMode dataUpdated event then calls this view's
 * handlers, and each handler redraws only the tab that is active and matches the update type. All
 * three lists reuse a hidden template row: rows are cloned as needed, filled in order, and extra
 * rows are hidden rather than destroyed. Cooldown times recorded on the refresh and clear clicks
 * are read back when the request tab redraws, to put delays on those buttons.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.manager;
using com.game.Public.Message;
using com.net;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using System.Reflection;
using com.game.Public.Confirm;
using Com.Game.Module.Mail;
using Com.Game.Utils;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Guild
{
	public class GuildMemberView : BaseView<GuildMemberView>
	{
		//菜单按钮
		Button btnMember;
		Button btnApply;
		Button btnLog;

		//菜单面板
		GameObject memberObj;
		GameObject applyObj;
		GameObject logObj;
		
		//成员
		UIGrid memberGrid;
		UIScrollView memberScrollView;
		/// <summary>
		/// Index 0 wraps the template row found in Init; clones are appended after it, so the list
		/// always holds at least one entry.
		/// </summary>
		List<GuildMemberItem> memberItemList;

		GameObject memberItemObj;

		GameObject memberAddMore;//加载更多

		Button btnMemberManage; //管理成员
		Button btnGuildList; //创建公会
		Button btnQuitGuild; //退出公会

		Button btnBatchDel;  //批量驱逐

		//申请
		UIGrid applyGrid;
		UIScrollView applyScrollView;
		List<GuildApplyItem> applyItemList;
		GameObject applyItemObj;
		UIToggle togAutoAccept; //自动审核申请
		Button btnRefreshApply; //刷新申请列表
		Button btnSetLevel; //入会等级
		Button btnClearApply; //清空申请列表
		UILabel labAcceptTip; //申请要求

		//日志
		UIGrid logGrid;
		UIScrollView logScrollView;
		List<GameObject> logItemList;
		GameObject logItemObj;
		Button btnRefreshLog;
		GameObject logAddMore;//加载更多

		GameObject applyNoneObj; //申请列表无数据提示
		GameObject logNoneObj; //日志列表无数据提示

		//公会申请标签
		private UISprite hhhd_GuildApply;

		//导致我们重新排序公会成员
		bool resetMemberScrollView = false; 
		bool resetLogScrollView = false;//日志排序标记

		/// <summary>
		/// Public and set before the rows are told to redraw in BatchDelOnClick, so it is already
		/// current when each row's ShowDelTag runs.
		/// </summary>
		public bool IsBatchMode = false;
                
        /// <summary>
        /// Time.time after which Update may next refresh the apply badge; starting at 0 lets the
        /// first frame run.
        /// </summary>
        private float nextShowTipsTime=0f;

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		/// <summary>
		/// Wires up child widgets and click handlers, and turns each list's "item" child into a
		/// hidden template for cloning.
		/// </summary>
		protected override void Init()
		{
			btnMember = this.FindInChild<Button>("memu/btn_member");
			btnApply = this.FindInChild<Button>("memu/btn_apply");
			btnLog = this.FindInChild<Button>("memu/btn_log");
			memberObj = FindChild("memberlist");
			applyObj = FindChild("applylist");
			logObj = FindChild("loglist");


			btnMember.onClick = MenuOnClick;
			btnApply.onClick = MenuOnClick;
			btnLog.onClick = MenuOnClick;

			hhhd_GuildApply =  this.FindInChild<UISprite>("memu/btn_apply/hhhd");
			// The request badge starts hidden; Update shows it once the ShowApplyTips check
			// passes.
			NGUITools.SetActive(hhhd_GuildApply, false);

			applyNoneObj = FindChild("applylist/none");
			applyNoneObj.SetActive(false);
			logNoneObj = FindChild("loglist/none");
			logNoneObj.SetActive(false);

			//成员
			memberGrid = this.FindInChild<UIGrid>("memberlist/ScrolView/grid");
			memberScrollView = this.FindInChild<UIScrollView>("memberlist/ScrolView");
			memberItemList = new List<GuildMemberItem>();

			memberItemObj = this.memberGrid.transform.Find("item").gameObject;
			GuildMemberItem item = new GuildMemberItem();
			item.Init(memberItemObj);
			memberItemList.Add(item);
			memberItemObj.SetActive(false);

			memberAddMore = FindChild("memberlist/ScrolView/grid/z"); //加载更多
			memberAddMore.GetComponent<UIWidgetContainer>().onClick = MemberAddMoreOnClick;

			btnMemberManage = this.FindInChild<Button>("memberlist/btn_manager");
			btnGuildList = this.FindInChild<Button>("memberlist/btn_guild_list");
			btnQuitGuild = this.FindInChild<Button>("memberlist/btn_quit");

			btnBatchDel = this.FindInChild<Button>("memberlist/btn_batch_del"); //批量驱逐

			btnMemberManage.onClick = MemberManageOnClick;
			btnGuildList.onClick = GuildListOnClick;
			btnQuitGuild.onClick = QuitGuildOnClick;
			btnBatchDel.onClick = BatchDelOnClick;

			//申请
			applyGrid = this.FindInChild<UIGrid>("applylist/ScrolView/grid");
			applyScrollView = this.FindInChild<UIScrollView>("applylist/ScrolView");
			// Only the request grid resets its scroll on every reposition; the member and log
			// grids reset only when their flags are set.
			applyGrid.onReposition = applyScrollView.ResetPosition;

			applyItemList = new List<GuildApplyItem>();
			applyItemObj = this.applyGrid.transform.Find("item").gameObject;
			GuildApplyItem guildApplyItem = new GuildApplyItem();
			guildApplyItem.Init(applyItemObj);
			applyItemList.Add(guildApplyItem);
			applyItemObj.SetActive(false);

			
			btnRefreshApply = this.FindInChild<Button>("applylist/btn_refresh");
			btnSetLevel = this.FindInChild<Button>("applylist/btn_lvl");
			btnClearApply = this.FindInChild<Button>("applylist/btn_clear");
			togAutoAccept = this.FindInChild<UIToggle>("applylist/ckbAutoEnter");
			labAcceptTip = this.FindInChild<UILabel>("applylist/ckbAutoEnter/label");

			// The toggle change is sent through AutoAcceptOnClick, which writes the new value into
			// the cached guild settings.
			togAutoAccept.onChange.Add(new EventDelegate(AutoAcceptOnClick));
			btnRefreshApply.onClick = RefreshApplyOnClick;
			btnClearApply.onClick = ClearApplyOnClick;
			btnSetLevel.onClick = go =>
            {
				Singleton<GuildMemberManageView>.Instance.OpenView(true);
            };

			//日志

			logGrid = this.FindInChild<UIGrid>("loglist/ScrolView/grid");
			logScrollView = this.FindInChild<UIScrollView>("loglist/ScrolView");
			logItemList = new List<GameObject>();
			logItemObj = this.logGrid.transform.Find("item").gameObject;
			logItemList.Add(logItemObj);
			logItemObj.SetActive(false);

			btnRefreshLog = this.FindInChild<Button>("loglist/btn_refresh");
			btnRefreshLog.onClick = RefreshLogOnClick;

			logAddMore = FindChild("loglist/ScrolView/grid/z"); //加载更多
			logAddMore.GetComponent<UIWidgetContainer>().onClick = LogAddMoreOnClick;
		}

		private void MemberAddMoreOnClick(GameObject go)
		{
			Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
		}

		private void MemberManageOnClick(GameObject go)
		{
			Singleton<GuildMemberManageView>.Instance.OpenView(false);
		}

		private void QuitGuildOnClick(GameObject go)
		{
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuildMemberView_100"), "OK_CANCEL",
				this.LeaveGuild, NGUIText.Alignment.Automatic);
		}

		private void BatchDelOnClick(GameObject go)
		{
			// The mode is read from the button's current caption: if it matches word 200, batch
			// mode is entered; any other caption leaves it.
			if (btnBatchDel.label.text == LanguageManager.GetWord("GuildMemberView_200"))
			{
				//进入批量驱逐
				IsBatchMode = true;
				btnBatchDel.label.text = LanguageManager.GetWord("GuildMemberView_300");
			}
			else
			{
				IsBatchMode = false;
				btnBatchDel.label.text = LanguageManager.GetWord("GuildMemberView_400");
			}

			// Every pooled row is told to redraw, including hidden ones, so rows shown later match
			// the mode.
			for (int i = 0; i < memberItemList.Count; i++)
			{
				memberItemList[i].ShowDelTag();
			}
		}

		private void LeaveGuild()
		{
			Singleton<GuildMode>.Instance.LeaveGuild();
		}

		private void GuildListOnClick(GameObject go)
		{
			Singleton<GuildJoinView>.Instance.OpenView();
		}
		
		private void AutoAcceptOnClick()
		{
			// Settings are re-sent as a whole: the level limit and student level are passed back
			// unchanged, and only the auto-accept byte comes from the toggle.
			GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
			if (item == null || item.info == null)
				return;

			item.other.autoAcceptStudent = (byte)(togAutoAccept.value ? 1 : 0);
			Singleton<GuildMode>.Instance.ModifySetting(item.other.lvlLimit, item.other.autoAcceptStudent, item.other.studentLvl);
		}
		
		private void RefreshApplyOnClick(GameObject go)
		{
			// The pending flag is set before the permission check, so it stays set even when the
			// user lacks permission.
			Singleton<GuildMode>.Instance.isInApplyRefresh = true;
			if (Singleton<GuildMode>.Instance.CheckPermission())
			{
				Singleton<WaitingView>.Instance.OpenView();
				Singleton<GuildMode>.Instance.VerifyGuildList();
				// Stored so that UpdateBtnInfo can work out how much of the 5 second cooldown is
				// left.
				Singleton<GuildMode>.Instance.LastApplyRefreshTime = Time.time;
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("GuildMemberView_500"));
			}
		}
		
		private void ClearApplyOnClick(GameObject go)
		{
			Singleton<GuildMode>.Instance.isInApplyClear = true;

			if (Singleton<GuildMode>.Instance.CheckPermission())
			{
				Singleton<GuildMode>.Instance.ClearVerifyList();
				Singleton<WaitingView>.Instance.OpenView();
				// Stored so that UpdateBtnInfo can work out how much of the 30 second cooldown is
				// left.
				Singleton<GuildMode>.Instance.LastApplyClearTime = Time.time;
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("GuildMemberView_600"));
			}
		}

		private void RefreshLogOnClick(GameObject go)
		{
			Singleton<WaitingView>.Instance.DelayOpenView(btnRefreshLog);

			//清理当前缓存，重新从第一页加载
			Singleton<GuildMode>.Instance.LogData = null;

			Singleton<GuildMode>.Instance.GetLogList();
		}

		private void LogAddMoreOnClick(GameObject go)
		{
			Singleton<WaitingView>.Instance.OpenView();
			// Unlike RefreshLogOnClick, LogData is left in place here, so the request builds on
			// the cached log.
			Singleton<GuildMode>.Instance.GetLogList();
		}
		
		/// <summary>
		/// Makes the clicked menu button the only highlighted one with its panel active, then fills
		/// that panel.
		/// </summary>
		private void MenuOnClick(GameObject go)
		{
			bool isMember = btnMember.gameObject == go;
			bool isApply = btnApply.gameObject == go;
			bool isLog = btnLog.gameObject == go;

			btnMember.SetHighLightState(isMember);
			btnApply.SetHighLightState(isApply);
			btnLog.SetHighLightState(isLog);

			memberObj.SetActive(isMember);
			applyObj.SetActive(isApply);
			logObj.SetActive(isLog);

			if (isMember)
				UpdateMemberInfo();
			else if (isApply)
			{
				UpdateApplyInfo();
				UpdateMyGuildVerifyList(); 
			}
            else if (isLog)
            {
                // LogData is cleared next, so UpdateMyGuildLogList will only send a request and
                // return. The flag stays set until the log update handler rebuilds the list, and
                // that rebuild then scrolls to the top.
                resetLogScrollView = true;
                //清理当前缓存，防止数据错误
                Singleton<GuildMode>.Instance.LogData = null;
                UpdateMyGuildLogList(); 
            }
		}

		private void UpgradeOnClick(GameObject go)
		{
			Singleton<GuildUpgradeView>.Instance.OpenView();
		}


		protected override void HandleAfterOpenView()
		{
			// A panel id of 1 opens the member tab. Any other value opens the request tab once and
			// then resets the id to 1, so the next open goes back to members.
			if (Singleton<GuildMode>.Instance.MenberPanalID == 1)
			{
				this.MenuOnClick(btnMember.gameObject);
			}
			else
			{
				this.MenuOnClick(btnApply.gameObject);
				Singleton<GuildMode>.Instance.MenberPanalID = 1;
			}

			if (MeVo.instance.guildPosition != (byte) EGuildPosition.president)
				btnMemberManage.SetActive(false);

			// Set after MenuOnClick has already filled the member tab, so the UpdateMemberInfo
			// call below rebuilds it again and this time resets the scroll position.
			resetMemberScrollView = true;
			IsBatchMode = false;

			btnBatchDel.SetActive(Singleton<GuildMode>.Instance.CheckPermission());

			UpdateMemberInfo();
		}
        public override void Update()
        {
            // Throttles the badge check to about once per second. For example, at Time.time 12.3
            // the badge is updated and the next check waits until after 13.3.
            if (Time.time > nextShowTipsTime)
            {
	            nextShowTipsTime = Time.time+1;

	            NGUITools.SetActive(hhhd_GuildApply,Singleton<GuildMode>.Instance.ShowApplyTips);
            }
        }

        public override void RegisterUpdateHandler()
		{
			// All three handlers listen to the same event and filter on the int type, so each
			// update reaches every handler.
			Singleton<GuildMode>.Instance.dataUpdated += UpdateMemberHandle; //成员状态
			Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyListHandle; //审核列表
			Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildLogListHandle; //日志列表
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateMemberHandle;
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildLogListHandle;
		}

		void UpdateMyGuildLogListHandle(object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_LOG_LIST == type && logObj.activeSelf)
				UpdateMyGuildLogList();
		}

		void UpdateMemberHandle(object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS == type && memberObj.activeSelf)
				UpdateMemberInfo();
			else if (Singleton<GuildMode>.Instance.UPDATE_MEMBER_MANAGER == type)
			{
				// A position of 0 triggers a full rebuild, as the member was expelled. Any other
				// value is passed to every row, so each row can apply ManagerPos for
				// ManagerRoleId.
				if (Singleton<GuildMode>.Instance.ManagerPos == 0)
					UpdateMemberInfo(); //驱逐，重新刷新
				else
				{
					for (int i = 0; i < memberItemList.Count; i++)
					{
						memberItemList[i].SetMemberPosition(Singleton<GuildMode>.Instance.ManagerRoleId, Singleton<GuildMode>.Instance.ManagerPos);
					}
				}

			}
		}

		void UpdateMyGuildVerifyListHandle(object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type && applyObj.activeSelf)
			{
				UpdateApplyInfo();
				UpdateMyGuildVerifyList(); 
			}
			else if (Singleton<GuildMode>.Instance.UPDATE_STUDENT_LVL == type && applyObj.activeSelf)
				UpdateApplyInfo();

		}

		/// <summary>
		/// Returns early when GuildMode has no member list for the player's guild.
		/// </summary>
		void UpdateMemberInfo()
		{
			GuildMemberListMsg_31_7 members = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
            if (members == null)
              return;

            //1.controller the GuildMemberItem list count
			int target = members.list.Count;
			int cur = memberItemList.Count;
			// Clones only the shortfall. For example, with 3 rows and 5 members, 2 clones are
			// made; with a later list of 2 members, rows 2 to 4 are hidden.
			for (int i = 0; i < target - cur; i++)
			{
				GameObject clone = UnityEngine.Object.Instantiate(memberItemObj);
				clone.name = memberItemObj.name;
				clone.transform.parent = memberItemObj.transform.parent.transform;
				clone.transform.localPosition = Vector3.zero;
				clone.transform.localRotation = Quaternion.identity;
				clone.transform.localScale = Vector3.one;
				NGUITools.SetLayer(clone, LayerMask.NameToLayer("NGUI"));
				GuildMemberItem item = new GuildMemberItem();
				item.Init(clone);
				memberItemList.Add(item);
			}


			//2.controller content
			List<PCustomDataType.PGuildMember> list = members.list;
			// Sorts members.list in place, so the list object returned by GetGuildMembersList is
			// reordered.
			list.Sort(this.SortGuildMemberList); //文档要求的排序

			for (int i = 0; i < memberItemList.Count; i++)
			{
				if (i < target)
				{
					memberItemList[i].SetMemberInfo(list[i], i);
				}
                else
				{
					memberItemList[i].guildMemberGameObejct.SetActive(false);
				}
			}

			GuildBasicInfoMsg_31_6 item1 = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
			// The load-more entry shows while the page number is below sum; clicking it asks
			// GuildMode for members again with false.
			memberAddMore.SetActive(members.page < members.sum);

			memberGrid.Reposition();
			if (resetMemberScrollView)
			{
				memberScrollView.ResetPosition();
				resetMemberScrollView = false;
			}
        }

		


		/// <summary>
		/// Comparison for List.Sort; a negative result puts a first. The player comes before any
		/// online member, online members before offline ones, and offline members with the latest
		/// logout first.
		/// </summary>
		int SortGuildMemberList(PGuildMember a, PGuildMember b)
		{
			if (a.id == MeVo.instance.Id && b.id != MeVo.instance.Id && b.lastLogoutTime == 0)
				return -1;

			if (a.id != MeVo.instance.Id && a.lastLogoutTime == 0 && b.id == MeVo.instance.Id)
				return 1;

			if (a.lastLogoutTime == 0 && b.lastLogoutTime != 0)
				return -1;

			if (a.lastLogoutTime == 0 && b.lastLogoutTime == 0)
			{
				// Among online members a higher position value comes first. For example, positions
				// 1 and 3 return 1 when a holds 1, so 3 is listed first.
				if (a.position < b.position)
					return 1;
				else if (a.position == b.position)
				{
					// At equal position the member with the larger totalDevotion returns 1, so
					// lower devotion is listed first.
					if (a.totalDevotion > b.totalDevotion)
						return 1;
					else if (a.totalDevotion == b.totalDevotion)
						return 0;
					else
						return -1;
				}
				else
					return -1;
			}

			if (a.lastLogoutTime != 0 && b.lastLogoutTime != 0)
			{
				// Both offline: the smaller lastLogoutTime returns 1 and goes later, so the most
				// recent logout leads.
				if (a.lastLogoutTime < b.lastLogoutTime)
					return 1;
				else if (a.lastLogoutTime == b.lastLogoutTime)
					return 0;
				else
					return -1;
			}
			// Reached only when a is offline and b is online, so this puts a after b, matching
			// the online-before-offline rule above.
			return 1;
		}

		/// <summary>
		/// Rebuilds the request tab from GuildMode.VerifyList. When the list is null it requests it
		/// and returns; the UPDATE_VERIFY_LIST handler then comes back here.
		/// </summary>
		void UpdateMyGuildVerifyList()
		{
			List<PGuildApplyMember> applys = Singleton<GuildMode>.Instance.VerifyList;
			if (applys == null)
			{
				Singleton<WaitingView>.Instance.OpenView();
				Singleton<GuildMode>.Instance.VerifyGuildList();
				return;
            }

			//1.controller the GuildApplyItem list count
			int target = this.applyItemList.Count;
			int cur = applys.Count;
			// Here target holds the number of pooled rows and cur the number of applicants, so
			// rows are cloned until the pool reaches the applicant count.
			for (int i = 0; i < cur - target; i++)
			{
				GameObject clone = UnityEngine.Object.Instantiate(applyItemObj);
				GuildApplyItem item = new GuildApplyItem();
				item.Init(clone);
				clone.name = applyItemObj.name;
				clone.transform.parent = applyItemObj.transform.parent.transform;
				clone.transform.localPosition = Vector3.zero;
				clone.transform.localRotation = Quaternion.identity;
				clone.transform.localScale = Vector3.one;
				NGUITools.SetLayer(clone, LayerMask.NameToLayer("NGUI"));

				applyItemList.Add(item);
			}

			//2.controller content
			for (int i = 0; i < applyItemList.Count; i++)
			{
				if (i < cur)
				{
					applyItemList[i].SetMemberInfo(applys[i], i);
				}
				else
				{
					applyItemList[i].guildMemberGameObejct.SetActive(false);
				}
			}

			applyGrid.Reposition();

			// The empty-list hint shows only when there are no applicants.
			applyNoneObj.SetActive(cur == 0);
		}

		

		/// <summary>
		/// Puts a cooldown on the refresh button when type is 1, or on the clear button for any
		/// other type, and clears the matching pending flag.
		/// </summary>
		public void UpdateBtnInfo(byte type)
		{
			ButtonDelay delay=null;
			if (type == 1)
			{
				//刷新申请列表 
				uint time = (uint)(Time.time - Singleton<GuildMode>.Instance.LastApplyRefreshTime);
				if (time < 5)
				{
					delay = btnRefreshApply.gameObject.GetComponent<ButtonDelay>();
					if (delay != null)
					{
						// Any old ButtonDelay is removed before a new one is added, so the button
						// carries only one, holding the newest remaining time.
						NGUITools.RemoveComponent<ButtonDelay>(btnRefreshApply.gameObject);
					}
					delay = btnRefreshApply.gameObject.AddComponent<ButtonDelay>();
					delay.delayNum = 5 - time;
				}
				Singleton<GuildMode>.Instance.isInApplyRefresh = false;
			}
			else
			{
				//清空申请列表
				uint time = (uint)(Time.time - Singleton<GuildMode>.Instance.LastApplyClearTime);
				// Same calculation as above with a 30 second window; a clear 4.9 seconds ago gives
				// 4, so delayNum is 26.
				if (time < 30)
				{
					delay = btnClearApply.gameObject.GetComponent<ButtonDelay>();
					if (delay != null)
					{
						NGUITools.RemoveComponent<ButtonDelay>(btnClearApply.gameObject);
					}
					delay = btnClearApply.gameObject.AddComponent<ButtonDelay>();
					delay.delayNum = 30 - time;
				}
				Singleton<GuildMode>.Instance.isInApplyClear = false;
			}
		}
		
		/// <summary>
		/// Fills the request header from the cached guild settings, with the student level in the
		/// word 800 template and the toggle from the auto-accept byte.
		/// </summary>
		public void UpdateApplyInfo()
		{
			GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
			labAcceptTip.text = string.Format(LanguageManager.GetWord("GuildMemberView_800"), item.other.studentLvl);
			togAutoAccept.value = (item.other.autoAcceptStudent == 1);

			// Only when the permission check passes can the toggle be changed and the pending
			// cooldowns be applied; otherwise the toggle is disabled and the pending flags are
			// left as they are.
			if (Singleton<GuildMode>.Instance.CheckPermission() == true)
			{
				togAutoAccept.enabled = true;

				if (Singleton<GuildMode>.Instance.isInApplyRefresh)
					UpdateBtnInfo(1);
				if (Singleton<GuildMode>.Instance.isInApplyClear)
					UpdateBtnInfo(2);
			}
			else
				togAutoAccept.enabled = false;
		}

		/// <summary>
		/// Rebuilds the log tab from GuildMode.LogData. When the data is null it requests it and
		/// returns, leaving load-more hidden, and the UPDATE_LOG_LIST handler rebuilds the tab once
		/// data arrives.
		/// </summary>
		void UpdateMyGuildLogList()
		{
			logAddMore.SetActive(false);


			GuildLogMsg_31_15 data = Singleton<GuildMode>.Instance.LogData;
			if (data == null)
			{
				Singleton<WaitingView>.Instance.OpenView();
				Singleton<GuildMode>.Instance.GetLogList();
				return;
			}
			

			//1.controller the log item list count
			int target = this.logItemList.Count;
			int cur = data.list.Count;
			// Same pooling as the member list, except the log pool holds bare GameObjects and the
			// rows are filled by SetOneLogItem.
			for (int i = 0; i < cur - target; i++)
			{
				GameObject clone = UnityEngine.Object.Instantiate(logItemObj);
				clone.name = logItemObj.name;
				clone.transform.parent = logItemObj.transform.parent.transform;
				clone.transform.localPosition = Vector3.zero;
				clone.transform.localRotation = Quaternion.identity;
				clone.transform.localScale = Vector3.one;
				NGUITools.SetLayer(clone, LayerMask.NameToLayer("NGUI"));

				logItemList.Add(clone);
			}


			//2.controller content
			for (int i = 0; i < logItemList.Count; i++)
			{
				if (i < cur)
				{
					SetOneLogItem(logItemList[i], data.list[i], i);
				}
				else
				{
					logItemList[i].SetActive(false);
				}
			}

			//加载更多
			logAddMore.SetActive(data.page < data.sum);
			// The empty hint shows only when the log has no entries.
			logNoneObj.SetActive(cur == 0);
			logGrid.Reposition();
            if (resetLogScrollView)
            {
                logScrollView.ResetPosition();
                resetLogScrollView = false;
            }
		}

		/// <summary>
		/// Shows a log row and fills its time and content labels. The background sprite alternates
		/// on index parity, so rows 0, 2 and 4 share one sprite.
		/// </summary>
		void SetOneLogItem(GameObject logObj, PGuildLog data, int index)
		{
			logObj.SetActive(true);

			DateTime dt = TimeUtil.GetTime(data.time);
			NGUITools.FindInChild<UILabel>(logObj, "time").text = string.Format("{0:yyyy-MM-dd        HH:mm}", dt);

			NGUITools.FindInChild<UILabel>(logObj, "content").text = Singleton<GuildMode>.Instance.GetLogContent(data);
			NGUITools.FindInChild<UISprite>(logObj, "bg").spriteName = (index%2 == 0) ? "liebiaodi1" : "liebiaodi2";

			// The name is zero-padded to four digits, so text order matches index order; for
			// example, index 7 becomes item_0007 and sorts before item_0012.
			logObj.name = "item_" + index.ToString().PadLeft(4, '0');
		}
	}
}
