/*
 * Binds each guild reply command to its handler when NetListener runs. It also keeps the role's
 * own guild fields in MeVo in step with the replies: guildId on create and disband, guildName from
 * the base info, and guildPosition from the member list. Everything else goes through GuildMode's
 * setters and Update methods. Handlers that check a code do so before any state changes. Others,
 * such as 31_8, 31_15 or 31_36, apply their message without a check.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.Guild
{
	/// <summary>
	/// The guild's replies (module 31, but the guild boss's, which GuildBossControl takes): each
	/// reads its message and hands it to GuildMode. The views open the waiting view before they
	/// ask, so every reply closes it; a reply with a non-zero code shows that error instead.
	/// </summary>
	public class GuildControl : BaseControl<GuildControl>
	{
		/// <summary>
		/// Each command id is 7936 (31 × 256) plus the handler's second number. So 7937 goes to
		/// 31_1, 7942 to 31_6, and 8012 (7936 + 76) to 31_76. Only the sub-ids listed here are
		/// bound by this class.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD(7937u, new NetMsgCallback(Fun_31_1));
			AppNet.main.addCMD(7938u, new NetMsgCallback(Fun_31_2));
			AppNet.main.addCMD(7939u, new NetMsgCallback(Fun_31_3));
			AppNet.main.addCMD(7942u, new NetMsgCallback(Fun_31_6));
			AppNet.main.addCMD(7943u, new NetMsgCallback(Fun_31_7));
			AppNet.main.addCMD(7944u, new NetMsgCallback(Fun_31_8));
			AppNet.main.addCMD(7945u, new NetMsgCallback(Fun_31_9));
			AppNet.main.addCMD(7946u, new NetMsgCallback(Fun_31_10));
			AppNet.main.addCMD(7947u, new NetMsgCallback(Fun_31_11));
			AppNet.main.addCMD(7948u, new NetMsgCallback(Fun_31_12));
			AppNet.main.addCMD(7949u, new NetMsgCallback(Fun_31_13));
			AppNet.main.addCMD(7951u, new NetMsgCallback(Fun_31_15));
			AppNet.main.addCMD(7959u, new NetMsgCallback(Fun_31_23));
			AppNet.main.addCMD(7966u, new NetMsgCallback(Fun_31_30));
			AppNet.main.addCMD(7972u, new NetMsgCallback(Fun_31_36));
			AppNet.main.addCMD(7974u, new NetMsgCallback(Fun_31_38));
			AppNet.main.addCMD(7975u, new NetMsgCallback(Fun_31_39));
			AppNet.main.addCMD(7979u, new NetMsgCallback(Fun_31_43));
			AppNet.main.addCMD(7980u, new NetMsgCallback(Fun_31_44));
			AppNet.main.addCMD(7981u, new NetMsgCallback(Fun_31_45));
			AppNet.main.addCMD(7982u, new NetMsgCallback(Fun_31_46));
			AppNet.main.addCMD(7983u, new NetMsgCallback(Fun_31_47));
			AppNet.main.addCMD(7984u, new NetMsgCallback(Fun_31_48));
			AppNet.main.addCMD(7986u, new NetMsgCallback(Fun_31_50));
			AppNet.main.addCMD(7987u, new NetMsgCallback(Fun_31_51));
			AppNet.main.addCMD(7988u, new NetMsgCallback(Fun_31_52));
			AppNet.main.addCMD(7989u, new NetMsgCallback(Fun_31_53));
			AppNet.main.addCMD(7990u, new NetMsgCallback(Fun_31_54));
			AppNet.main.addCMD(7992u, new NetMsgCallback(Fun_31_56));
			AppNet.main.addCMD(7995u, new NetMsgCallback(Fun_31_59));
			AppNet.main.addCMD(7996u, new NetMsgCallback(Fun_31_60));
			AppNet.main.addCMD(7999u, new NetMsgCallback(Fun_31_63));
			AppNet.main.addCMD(8000u, new NetMsgCallback(Fun_31_64));
			AppNet.main.addCMD(8001u, new NetMsgCallback(Fun_31_65));
			AppNet.main.addCMD(8007u, new NetMsgCallback(Fun_31_71));
			AppNet.main.addCMD(8012u, new NetMsgCallback(Fun_31_76));
		}

		private void Fun_31_1(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildCreateMsg_31_1 msg = new GuildCreateMsg_31_1();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// The id is stored before GetGuildBaseInfo and the notify, so both already see the new
			// guild. Fun_31_6 takes the name only for the id held here.
			MeVo.instance.guildId = msg.guildId;
			Singleton<GuildMode>.Instance.GetGuildBaseInfo(msg.guildId);
			Singleton<GuildMode>.Instance.NotifyGuildIdChanged();
		}

		private void Fun_31_2(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildDisbandMsg_31_2 msg = new GuildDisbandMsg_31_2();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Only the id goes back to 0 before the notify; guildName and guildPosition keep their
			// values.
			MeVo.instance.guildId = 0;
			Singleton<GuildMode>.Instance.NotifyGuildIdChanged();
		}

		private void Fun_31_3(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildDealMsg_31_3 msg = new GuildDealMsg_31_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// The reply to ManageGuild requests, such as GuildRuleView's expel. GuildMode gets the
			// role and its position pos from the reply.
			Singleton<GuildMode>.Instance.UpdateMemberManager(msg.roleId, msg.pos);
		}

		private void Fun_31_6(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildBasicInfoMsg_31_6 msg = new GuildBasicInfoMsg_31_6();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Info for another guild, such as a found one, still goes to SetGuildItem but leaves
			// guildName untouched.
			if (msg.info.id == MeVo.instance.guildId)
			{
				MeVo.instance.guildName = msg.info.name;
			}
			Singleton<GuildMode>.Instance.SetGuildItem(msg);
		}

		private void Fun_31_7(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildMemberListMsg_31_7 msg = new GuildMemberListMsg_31_7();
			msg.read(data.GetMemoryStream());
			// The role's own row in its guild's list gives its position (the rights the guild's screens check)
			// and its devotion (what GuildMode.Devotion holds for the skill, depot and box screens).
			if (msg.guildId == MeVo.instance.guildId)
			{
				// The loop has no break, so if the same id appeared twice the later row would win.
				// A list for another guild skips this scan.
				for (int i = 0; i < msg.list.Count; i++)
				{
					if (msg.list[i].id == MeVo.instance.Id)
					{
						MeVo.instance.guildPosition = msg.list[i].position;
						Singleton<GuildMode>.Instance.totalDevotion = msg.list[i].totalDevotion;
						Singleton<GuildMode>.Instance.Devotion = msg.list[i].devotion;
					}
				}
			}
			// Lists of other guilds are stored as well; only the scan above is limited to the own
			// guild.
			Singleton<GuildMode>.Instance.SetGuildMembersList(msg);
		}

		private void Fun_31_8(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildOtherListMsg_31_8 msg = new GuildOtherListMsg_31_8();
			msg.read(data.GetMemoryStream());
			// The list goes to GuildMode as it came, with no code check.
			Singleton<GuildMode>.Instance.SetOtherList(msg);
		}

		private void Fun_31_9(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSearchByNameMsg_31_9 msg = new GuildSearchByNameMsg_31_9();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Only the first match is used, and an empty list passes null to SetFindGuild.
			Singleton<GuildMode>.Instance.SetFindGuild(msg.list.Count > 0 ? msg.list[0] : null);
		}

		private void Fun_31_10(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSearchByOwenerMsg_31_10 msg = new GuildSearchByOwenerMsg_31_10();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Follows the same rule as the search by name: the first entry, or null when the list
			// is empty.
			Singleton<GuildMode>.Instance.SetFindGuild(msg.list.Count > 0 ? msg.list[0] : null);
		}

		private void Fun_31_11(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildApproveMsg_31_11 msg = new GuildApproveMsg_31_11();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// On success, GuildMode is given the id of the guild the role applied to.
			Singleton<GuildMode>.Instance.GuildApplySucc(msg.guildId);
		}

		private void Fun_31_12(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildApproveListMsg_31_12 msg = new GuildApproveListMsg_31_12();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			Singleton<GuildMode>.Instance.SetVerifyList(msg.list);
		}

		private void Fun_31_13(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildHandleApproveMsg_31_13 msg = new GuildHandleApproveMsg_31_13();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// GuildMode receives the applicant's id, the server's result and the applicant's name
			// together.
			Singleton<GuildMode>.Instance.VerifyFinish(msg.roleId, msg.result, msg.roleName);
		}

		private void Fun_31_15(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildLogMsg_31_15 msg = new GuildLogMsg_31_15();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.SetLogList(msg);
		}

		private void Fun_31_23(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildRecomendMsg_31_23 msg = new GuildRecomendMsg_31_23();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.GuildRecomend(msg);
		}

		private void Fun_31_30(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildContributionMsg_31_30 msg = new GuildContributionMsg_31_30();
			msg.read(data.GetMemoryStream());
			// Only the contribution value is passed on.
			Singleton<GuildMode>.Instance.UpdateContribution(msg.contribution);
		}

		private void Fun_31_36(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildSkillInfoMsg_31_36 msg = new GuildSkillInfoMsg_31_36();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdateGuildSkill(msg.list);
		}

		private void Fun_31_38(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildDevotionInfoMsg_31_38 msg = new GuildDevotionInfoMsg_31_38();
			msg.read(data.GetMemoryStream());
			// The total goes first: setting Devotion copies both into the own member row.
			Singleton<GuildMode>.Instance.totalDevotion = msg.totalDevotion;
			Singleton<GuildMode>.Instance.Devotion = msg.devotion;
		}

		private void Fun_31_39(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildPrayInfoMsg_31_39 msg = new GuildPrayInfoMsg_31_39();
			msg.read(data.GetMemoryStream());
			// The pray info is passed as three separate values: cur, max and pos.
			Singleton<GuildMode>.Instance.UpdatePrayInfo(msg.cur, msg.max, msg.pos);
		}

		private void Fun_31_43(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildUpdateDevotionMsg_31_43 msg = new GuildUpdateDevotionMsg_31_43();
			msg.read(data.GetMemoryStream());
			// Only Devotion changes here. Unlike Fun_31_38, totalDevotion keeps its last value.
			Singleton<GuildMode>.Instance.Devotion = msg.devotion;
		}

		private void Fun_31_44(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildOnekeyApplyMsg_31_44 msg = new GuildOnekeyApplyMsg_31_44();
			msg.read(data.GetMemoryStream());
			// The guild ids from a one-key apply go to GuildMode as one list.
			Singleton<GuildMode>.Instance.UpdateOnekeyApply(msg.guildIds);
		}

		private void Fun_31_45(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildWelfareMsg_31_45 msg = new GuildWelfareMsg_31_45();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdateGiftInfo(msg);
		}

		private void Fun_31_46(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildGetGiftMsg_31_46 msg = new GuildGetGiftMsg_31_46();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// The gift message is applied only after a zero code.
			Singleton<GuildMode>.Instance.UpdateGetGift(msg);
		}

		private void Fun_31_47(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildShakeInfoMsg_31_47 msg = new GuildShakeInfoMsg_31_47();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdateLuckDice(msg);
		}

		private void Fun_31_48(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildShakeMsg_31_48 msg = new GuildShakeMsg_31_48();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// The dice result is applied only after a zero code; the dice info in Fun_31_47 has no
			// such check.
			Singleton<GuildMode>.Instance.UpdateGetLuckDice(msg);
		}

		private void Fun_31_50(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildPresentBoxMsg_31_50 msg = new GuildPresentBoxMsg_31_50();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdatePresentBox(msg);
		}

		private void Fun_31_51(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildStorageMsg_31_51 msg = new GuildStorageMsg_31_51();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdateDepotItems(msg.list);
		}

		private void Fun_31_52(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildAuctionMsg_31_52 msg = new GuildAuctionMsg_31_52();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Only the id of the auctioned depot item comes back, and it is passed on.
			Singleton<GuildMode>.Instance.UpdateDepotAuction(msg.id);
		}

		private void Fun_31_53(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildBoxRoleMsg_31_53 msg = new GuildBoxRoleMsg_31_53();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdateBoxRoleList(msg);
		}

		private void Fun_31_54(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildClearApplyListMsg_31_54 msg = new GuildClearApplyListMsg_31_54();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Nothing in the reply is used beyond its code; GuildMode clears the verify list on
			// its own.
			Singleton<GuildMode>.Instance.UpdateClearVerifyList();
		}

		private void Fun_31_56(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildRobberMapInfoMsg_31_56 msg = new GuildRobberMapInfoMsg_31_56();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdateRobberInfo(msg);
		}

		private void Fun_31_59(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildStorageDelMsg_31_59 msg = new GuildStorageDelMsg_31_59();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Removes one depot item, identified by the id in the reply.
			Singleton<GuildMode>.Instance.UpdateDelDepotItem(msg.id);
		}

		private void Fun_31_60(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildBuyFundMsg_31_60 msg = new GuildBuyFundMsg_31_60();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// The new fund value goes to GuildMode.
			Singleton<GuildMode>.Instance.UpdateBuyFund(msg.fund);
		}

		private void Fun_31_63(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildAnimalMsg_31_63 msg = new GuildAnimalMsg_31_63();
			msg.read(data.GetMemoryStream());
			Singleton<GuildMode>.Instance.UpdateAnimalInfo(msg);
		}

		private void Fun_31_64(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildFeedAnimalMsg_31_64 msg = new GuildFeedAnimalMsg_31_64();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Only the code is read, and a success triggers GuildMode's feed update with no data.
			Singleton<GuildMode>.Instance.UpdateFeedAnimal();
		}

		private void Fun_31_65(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildDungeonPrayMsg_31_65 msg = new GuildDungeonPrayMsg_31_65();
			msg.read(data.GetMemoryStream());
			// The reply carries only a count.
			Singleton<GuildMode>.Instance.UpdateGuildPrayInfo(msg.count);
		}

		private void Fun_31_71(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildInvitePopUpMsg_31_71 msg = new GuildInvitePopUpMsg_31_71();
			msg.read(data.GetMemoryStream());
			// The invite pop-up message goes to GuildMode, whose UpdateConfirmMgr takes it from
			// there.
			Singleton<GuildMode>.Instance.UpdateConfirmMgr(msg);
		}

		private void Fun_31_76(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			GuildFeedAnimalTimesMsg_31_76 msg = new GuildFeedAnimalTimesMsg_31_76();
			msg.read(data.GetMemoryStream());
			// The feed-times message is passed as a whole.
			Singleton<GuildMode>.Instance.UpdateFeedTimes(msg);
		}
	}
}
