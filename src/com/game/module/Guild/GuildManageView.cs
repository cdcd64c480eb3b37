/*
 * Builds and drives a guild management panel loaded from an asset bundle. Init finds the widgets
 * by child path and wires every click handler; HandleAfterOpenView then closes the embedded
 * OtherGuildView, fills the labels from GuildMode and enables the two modify buttons only when
 * GuildMode.CheckPermission is true. While its update handlers are registered, GuildMode's
 * dataUpdated event refreshes the same labels. The recruitment type and level limit are local
 * fields that the arrow buttons step, and SetText clamps them. Leaving the guild goes through the
 * "tuichu" confirmation panel before GuildMode.LeaveGuild is called.
 */
using System;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Chat;
using Proto;
using com.game.Public.Message;
using com.game.vo;

namespace Com.Game.Module.Guild
{
	
	/// <summary>
	/// Loads the same asset bundle path as GuildMemberManageView.
	/// </summary>
	public class GuildManageView : BaseView<GuildManageView>
	{
		Button btnClose;
		Button btnOtherGuild;
		Button btnQuitGuild;
		Button btnMobaiReward;
		Button btnApplyGuild;
		Button btnGuildLog;
		Button btn_mail;
		Button btnModifySureMenxun;
		Button btnModifySureCondition;

		UISprite hhhd_ApplyGuild;

		UIInput inpMenxun;

		UILabel labMobaiedTime;
		UILabel labMobaiedReward;

		/// <summary>
		/// 自动接受
		/// </summary>
		public const int ACCEPT_TYPE_ALL = 1;
		/// <summary>
		/// 需要验证
		/// </summary>
		public const int ACCEPT_TYPE_NEED_AUTH = 2;
		/// <summary>
		/// 禁止加入
		/// </summary>
		public const int ACCEPT_TYPE_FORBIDDEN = 3;

		UILabel guildType;
		UILabel levelLimit;
		
		Button btnNextLevel;
		Button btnPreLevel;
		Button btnNextType;
		Button btnPreType;

		/// <summary>
		/// Both start at 0 and are clamped only when SetText runs, so the first SetText call turns
		/// them into ACCEPT_TYPE_FORBIDDEN and 20.
		/// </summary>
		int curGuildType;
		int curLevelLimit;

		GameObject quitGuildTip;
		Button btnQuitGuild1;
		Button btnQuitGuild2;
		Button btnQuitGuildSure;


		public override string url
		{
			get{
				return "UI/Guild/GuildMemberManage.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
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
			btnOtherGuild = FindInChild<Button>("qita/btn_other");
			btnQuitGuild = FindInChild<Button>("qita/btn_tuichu");
			btnMobaiReward = FindInChild<Button>("mobai/btn_reward");
			btnApplyGuild = FindInChild<Button>("qita/btn_apply");
			btnGuildLog = FindInChild<Button>("qita/btn_log");

			hhhd_ApplyGuild = FindInChild<UISprite>("qita/btn_apply/hhhd");

			btnClose = FindInChild<Button>("btn_close");
			btn_mail = FindInChild<Button>("qita/btn_mail");

			btnModifySureMenxun = FindInChild<Button>("xiugai-menxun/btn_modify");
			btnModifySureCondition = FindInChild<Button>("shezhi/btn_modify");
			inpMenxun = FindInChild<UIInput>("xiugai-menxun/inp_menxun");
			// The notice input shows at most three lines; ModifySureOnClick later strips newlines
			// and limits the length, so the stored notice is a single line.
			inpMenxun.label.maxLineCount = 3;
			
			btnModifySureMenxun.onClick = ModifySureOnClick;

			labMobaiedTime = FindInChild<UILabel>("mobai/time");
			labMobaiedReward = FindInChild<UILabel>("mobai/reward");
			
			guildType = FindInChild<UILabel>("shezhi/zplx/label");
			levelLimit = FindInChild<UILabel>("shezhi/djxz/label");
			
			btnNextLevel = FindInChild<Button>("shezhi/djxz/btn_next");
			btnPreLevel = FindInChild<Button>("shezhi/djxz/btn_pre");
			btnNextType = FindInChild<Button>("shezhi/zplx/btn_next");
			btnPreType = FindInChild<Button>("shezhi/zplx/btn_pre");
			
			btnModifySureCondition.onClick = ModifySetOnClick;
			btnNextLevel.onClick = NextLevelOnClick;
			btnPreLevel.onClick = PreLevelOnClick;
			btnNextType.onClick = NextTypeOnClick;
			btnPreType.onClick = PreTypeOnClick;
			
			quitGuildTip = FindChild("tuichu");
			btnQuitGuild1 = FindInChild<Button>("tuichu/content/btn_cancel");
			btnQuitGuild2 = FindInChild<Button>("tuichu/btn_return");

			btnQuitGuildSure = FindInChild<Button>("tuichu/content/btn_sure");
			// The cancel button and the return button share one handler, which only hides the
			// confirmation panel and never leaves the guild.
			btnQuitGuild1.onClick = btnQuitGuild2.onClick = QuitGuildOnClick;
			btnQuitGuildSure.onClick = QuitGuildSureOnClick;
			// Starts hidden so that only LeaveOnClick can show it.
			quitGuildTip.SetActive(false);
			
			// The OtherGuildView singleton gets the "zplb" child of this panel as its game object,
			// so it is shown inside this view; HandleAfterOpenView closes it so the panel opens
			// without it.
			Singleton<OtherGuildView>.Instance.gameObject = FindChild("zplb");
            btnOtherGuild.onClick = OtherGuildOnClick;
            btnQuitGuild.onClick = LeaveOnClick;
            btnMobaiReward.onClick = MobaiRewardOnClick;
            btnApplyGuild.onClick = ApplyGuildOnClick;
            btnGuildLog.onClick = GuildLogOnClick;
			
			btnClose.onClick = CloseOnClick;

			btn_mail.onClick = OnMailClick;
		}

		void OnMailClick(GameObject go)
		{	
		}

		/// <summary>
		/// The type wraps while the level saturates: stepping past 3 gives 1 and stepping below 1
		/// gives 3, so the arrows cycle 1→2→3→1, but a level of 101 goes back to 100. The label key
		/// is built by appending the number, e.g. "Guild.AceeptType2".
		/// </summary>
		void SetText()
		{
			if(curGuildType > 3)
			{
				curGuildType = ACCEPT_TYPE_ALL;	
			}
			
			if(curGuildType < 1)
			{
				curGuildType = ACCEPT_TYPE_FORBIDDEN;
			}
			
			if(curLevelLimit < 20)
			{
				curLevelLimit = 20;	
			}
			
			if(curLevelLimit > 100)
			{
				curLevelLimit = 100;	
			}

			guildType.text = LanguageManager.GetWord(("Guild.AceeptType" +  curGuildType));
			levelLimit.text = curLevelLimit.ToString();
		}

		/// <summary>
		/// Each arrow handler changes its field by one and relies on SetText to bring it back into
		/// range.
		/// </summary>
		void NextLevelOnClick(GameObject go)
		{
			curLevelLimit++;
			SetText();
		}
		
		void PreLevelOnClick(GameObject go)
		{
			curLevelLimit--;
			SetText();
		}
		
		void NextTypeOnClick(GameObject go)
		{
			curGuildType++;
			SetText();
		}
		
		void PreTypeOnClick(GameObject go)
		{
			curGuildType--;			
			SetText();
		}
		
		/// <summary>
		/// With permission and cached guild info, this only redraws the local type and level labels
		/// before showing message GuildManageView_100; without permission it shows
		/// GuildManageView_200 instead.
		/// </summary>
		void ModifySetOnClick(GameObject go)
		{
			if(Singleton<GuildMode>.Instance.CheckPermission())	
			{
				GuildBasicInfoMsg_31_6 msg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);


				if (msg != null && msg.info != null)
				{
					SetText();

				}
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_100"));
			}
			else
			{
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_200"));
			}
		}

		/// <summary>
		/// CancelUpdateHandler must remove the same two delegates that are added here, so the
		/// GuildMode singleton stops calling into this destroyed view.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated += this.UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated += this.UpdateRewardHandle;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= this.UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= this.UpdateRewardHandle;
		}

		/// <summary>
		/// dataUpdated fires for several kinds of change, so only the UPDATE_VERIFY_LIST type
		/// triggers a refresh.
		/// </summary>
		void UpdateMyGuildVerifyListHandle(object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type)
				UpdateMyGuildVerifyList();

		}

        void UpdateRewardHandle(object sender, int type)
        {
             
        }

		void UpdateMyGuildVerifyList()
		{			
			labMobaiedTime.text = LanguageManager.GetWord("GuildManageView_300") + Singleton<GuildMode>.Instance.worshipedTime;
			labMobaiedReward.text = Singleton<GuildMode>.Instance.worshipReward.ToString();


			// The hhhd marker on the apply button appears only when the player has permission and
			// the verify list holds at least one entry.
			NGUITools.SetActive(hhhd_ApplyGuild, Singleton<GuildMode>.Instance.CheckPermission() && Singleton<GuildMode>.Instance.VerifyList.Count > 0);

			GuildBasicInfoMsg_31_6 msg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
			
			if (msg != null && msg.info != null)
			{
                // The notice comes from the cached guild info, but SetText below redraws the local
                // type and level fields, not values read from that info.
                inpMenxun.text = msg.info.notice;

				SetText();
			}
		}
		
		/// <summary>
		/// Only shows the confirmation panel; QuitGuildSureOnClick hides it and then leaves.
		/// </summary>
		void LeaveOnClick(GameObject go)
		{
			quitGuildTip.SetActive(true);
		}
		
		void QuitGuildOnClick(GameObject go)
		{
			quitGuildTip.SetActive(false);
		}
		
		void QuitGuildSureOnClick(GameObject go)
		{
			quitGuildTip.SetActive(false);
			LeaveGuild();
		}

		void CloseOnClick(GameObject go)
		{
			CloseView();
		}



		/// <summary>
		/// Checks run in this order: trim, word filter, newline removal, length, then permission.
		/// For example, a notice 21 characters long after newline removal is rejected with
		/// GuildManageView_500 before permission is checked.
		/// </summary>
		void ModifySureOnClick(GameObject go)
		{
			string menxun = inpMenxun.label.text.Trim();
			if (Singleton<ChatView>.Instance.ContainsFilter(menxun))
			{
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_400"));
				return;
			}
			menxun = menxun.Replace("\n", string.Empty);
			
			int length = menxun.Length;
			if (length > 20)
			{
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_500"));
				return;
			}
 
			if(Singleton<GuildMode>.Instance.CheckPermission())
			{
				Singleton<GuildMode>.Instance.ModifyGuildNotice(menxun);
			}
			else
			{
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_600"));
			}	
		}
		
		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Runs before the refresh, so the embedded other-guild list is hidden each time this
			// view opens.
			Singleton<OtherGuildView>.Instance.CloseView();

			UpdateMyGuildVerifyList();
			
			bool permission = Singleton<GuildMode>.Instance.CheckPermission();
			Color color = permission ? Color.white : Color.gray;
			// The chained assignment greys both button labels together when there is no
			// permission, matching the disabled buttons.
			btnModifySureMenxun.label.color = btnModifySureCondition.label.color = color;
			NGUITools.SetButtonEnabled(btnModifySureMenxun, permission);
			NGUITools.SetButtonEnabled(btnModifySureCondition, permission);
		}

		void LeaveGuild()
		{
			Singleton<GuildMode>.Instance.LeaveGuild();
		}

        void OtherGuildOnClick(GameObject go)
        {
            Singleton<OtherGuildView>.Instance.OpenView();
        }

       
		void SettingOnClick(GameObject go)
		{		
			if(Singleton<GuildMode>.Instance.CheckPermission())		
			{}
			else
			{
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_700"));
			}
		}
		
		/// <summary>
		/// Forwards to GuildMode without any local permission or state check.
		/// </summary>
		void MobaiRewardOnClick(GameObject go)
		{
			Singleton<GuildMode>.Instance.GetMobaiReward();			
		}
		
		/// <summary>
		/// Only the no-permission branch does anything, showing GuildManageView_800.
		/// </summary>
		void ApplyGuildOnClick(GameObject go)
		{		
			if(Singleton<GuildMode>.Instance.CheckPermission())		
			{} 
			else
			{
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_800"));
			}
		}

		void GuildLogOnClick(GameObject go)
		{
			
		}
	}
}
