/*
 * Runs a popup that edits one of two guild level settings, the student level or the join level
 * limit, chosen by the flag passed to OpenView. The flag is stored before base.OpenView, so
 * HandleAfterOpenView and SetDefaultLevel read the matching field from GuildMode's cached guild
 * info. The arrow and confirm buttons first pass the input text through LevelChange and
 * CheckLevelValue. Confirm writes the value into the cached msg.other and sends all three settings
 * through GuildMode.ModifySetting.
 */
using UnityEngine;
using com.game.module.test;
using Proto;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;

namespace Com.Game.Module.Guild
{
	public class GuildMemberManageView : BaseView<GuildMemberManageView>
	{
		UIInput inpLevel;
		Button btnLeft;
		Button btnRight;
		Button btnClose;
		Button btnModify;

		public override string url
		{
			get
			{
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

		public override ShowTweenType isShowTween
		{
			get
			{
				return ShowTweenType.SCALE;
			}
		}




		/// <summary>
		/// Only OpenView's parameter sets this, defaulting to false, so a plain open edits the join
		/// level limit.
		/// </summary>
		bool m_IsSutdentLvl = false;

		protected override void Init()
		{
			inpLevel = FindInChild<UIInput>("tanchuang1/inp_level");
			btnLeft = FindInChild<Button>("tanchuang1/left");
			btnRight = FindInChild<Button>("tanchuang1/right");
			btnClose = FindInChild<Button>("tanchuang1/btn_close");
			btnModify = FindInChild<Button>("tanchuang1/btn_queding");
			btnLeft.onClick = LeftOnClick;
			btnRight.onClick = RightOnClick;
			btnModify.onClick = ModifyOnClick;
			btnClose.onClick = delegate
			{
				CloseView();
			};
		}

		protected override void HandleAfterOpenView()
		{
			SetDefaultLevel();

			// Only the confirm button depends on permission; the arrows stay usable.
			btnModify.isEnabled = Singleton<GuildMode>.Instance.CheckPermission();
		}

		void SetDefaultLevel()
		{
			GuildBasicInfoMsg_31_6 msg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

			// Without cached guild info the titles and input keep whatever they last held.
			if (msg == null || msg.info == null)
			{
				return;
			}

			if (m_IsSutdentLvl)
			{
				FindInChild<UILabel>("title/label").text = LanguageManager.GetWord("GuildMemberManageView_200");
				FindInChild<UILabel>("tanchuang1/tip1").text = LanguageManager.GetWord("GuildMemberManageView_300");
				inpLevel.value = msg.other.studentLvl.ToString();
			}
			else
			{
				FindInChild<UILabel>("title/label").text = LanguageManager.GetWord("GuildMemberManageView_400");
				FindInChild<UILabel>("tanchuang1/tip1").text = LanguageManager.GetWord("GuildMemberManageView_500");
				inpLevel.value = msg.other.lvlLimit.ToString();
			}
		}

		/// <summary>
		/// LevelChange clamps or restores the current text, then the step is applied and clamped
		/// again. For example, a join limit of 100 becomes 99 and is reset to "100".
		/// </summary>
		void LeftOnClick(GameObject go)
		{
			LevelChange();
			int level = int.Parse(inpLevel.value) - 1;
			inpLevel.value = level.ToString();;
			CheckLevelValue(level);
		}

		void RightOnClick(GameObject go)
		{
			LevelChange();
			int level = int.Parse(inpLevel.value) + 1;
			inpLevel.value = level.ToString();;
			CheckLevelValue(level);
		}

		/// <summary>
		/// m_IsSutdentLvl must be set before base.OpenView, because opening runs
		/// HandleAfterOpenView, which reads it.
		/// </summary>
		public void OpenView(bool isSutdentLvl = false)
		{
			m_IsSutdentLvl = isSutdentLvl;
			base.OpenView();
		}

		void ModifyOnClick(GameObject go)
		{
            LevelChange();

            GuildBasicInfoMsg_31_6 msg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (msg == null || msg.info == null)
            {
                return;
            }
            if (m_IsSutdentLvl)
			{
                // The new value is written into the cached message object itself, so the cache
                // holds it before any reply arrives.
                msg.other.studentLvl = ushort.Parse(inpLevel.value);
			}
			else
			{
				msg.other.lvlLimit = ushort.Parse(inpLevel.value);
			}
			
			// All three settings are sent together, so the setting not being edited is resent with
			// its cached value.
			Singleton<GuildMode>.Instance.ModifySetting(msg.other.lvlLimit, msg.other.autoAcceptStudent, msg.other.studentLvl);

            MessageManager.Show(LanguageManager.GetWord("GuildMemberManageView_100"));


			Singleton<GuildMode>.Instance.UpdateStudentLvl();
		}

		void LevelChange()
		{
			int level;
			// Text that is not an integer is replaced with the cached value instead of being
			// clamped.
			if(!int.TryParse(inpLevel.value, out level))
			{
				SetDefaultLevel();
				return;
			}
			CheckLevelValue(level);
		}

		/// <summary>
		/// Values already in range are left as typed. In student mode the upper bound is 3150 and
		/// the lower bound is the lvl of the SysGuideLimitVo record with id 7; otherwise the range
		/// is 100 to 3150, e.g. 3200 becomes "3150".
		/// </summary>
		void CheckLevelValue(int level)
		{
			if(m_IsSutdentLvl)
			{
				var limitData = BaseDataMgr.instance.GetDataById<com.game.data.SysGuideLimitVo>(7);
				if (level > 3150)
				{
					inpLevel.value = "3150";
				}
				else if (level < limitData.lvl)
				{
					inpLevel.value = limitData.lvl.ToString();
				}
			}
			else if (level < 100 )
			{
				inpLevel.value = "100";
			}
			else if (level > 3150)
			{
				inpLevel.value = "3150";
			}
		}

	}
}
