/*
 * Connects the love and personal-zone screens to the game server. Outgoing requests build a packet
 * with a Module_76 or Module_77 writer and send it on AppNet.gameNet. Replies come back to the
 * Fun_* handlers: each reads its message from the data's memory stream, then either shows an error
 * for a non-zero code or passes the fields to the LoveMode singleton, the chat, the copy or the
 * NPC managers. NetListener subscribes the handlers and two mode events. Several request and reply
 * pairs share message ids, so GetFlag pairs with Fun_77_23 and RequestCallLover with Fun_77_14.
 */
using System;
using System.IO;
using UnityEngine;
using com.net.interfaces;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.Love;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Copy;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Proto;

namespace Assets.Scripts.com.game.module.Love
{
	/// <summary>
	/// Singleton controller for the love feature. Its only own state is ShowLoveBreakTips; all
	/// other state is kept in LoveMode and MeVo.
	/// </summary>
	class LoveControl : BaseControl<LoveControl>
	{
		/// <summary>
		/// Each command id is the module number times 256 plus the sub-id in the handler's name.
		/// For example, 77*256+1 = 19713 goes to Fun_77_1, and 66*256+3 = 16899 goes to Fun_66_3.
		/// Only the handlers listed here are subscribed.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD(19713u, Fun_77_1);
			AppNet.main.addCMD(19714u, Fun_77_2);
			AppNet.main.addCMD(19715u, Fun_77_3);
			AppNet.main.addCMD(19716u, Fun_77_4);
			AppNet.main.addCMD(19717u, Fun_77_5);
			AppNet.main.addCMD(19722u, Fun_77_10);
			AppNet.main.addCMD(19724u, Fun_77_12);
			AppNet.main.addCMD(19725u, Fun_77_13);
			AppNet.main.addCMD(19726u, Fun_77_14);
			AppNet.main.addCMD(19727u, Fun_77_15);
			AppNet.main.addCMD(19728u, Fun_77_16);
			AppNet.main.addCMD(19729u, Fun_77_17);
			AppNet.main.addCMD(19730u, Fun_77_18);
			AppNet.main.addCMD(19731u, Fun_77_19);
			AppNet.main.addCMD(19734u, Fun_77_22);
			AppNet.main.addCMD(19735u, Fun_77_23);
			AppNet.main.addCMD(19740u, Fun_77_28);
			AppNet.main.addCMD(16899u, Fun_66_3);
			AppNet.main.addCMD(19466u, Fun_76_10);
			Singleton<RoleMode>.Instance.dataUpdatedWithParam += OnRoleModeListener;
			Singleton<MapMode>.Instance.dataUpdated += OnMapData;
		}
		/// <summary>
		/// Reads the map id from the notice and hands it to LoveMode, which opens the tips view for
		/// that map.
		/// </summary>
		void Fun_77_28(INetData receiveData)
		{
			var msg = new LoveNotifyLoveDieMsg_77_28();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.OpenLoveTipsViewByDie(msg.mapId);
		}
		/// <summary>
		/// Asks for the love dungeon flag. The reply is handled by Fun_77_23.
		/// </summary>
		public void GetFlag()
		{
			MemoryStream ms = Module_77.write_77_23();
			AppNet.gameNet.send(ms);
		}
		/// <summary>
		/// Sends the same request as GetFlag, but only when MapMode raises code 40010 while the
		/// current map id is 43000. Other codes and other maps are ignored.
		/// </summary>
		void OnMapData(object sender, int code)
		{
			if (code == 40010)
			{
				if (MapParser.Instance.MapId == 43000)
				{
					MemoryStream ms = Module_77.write_77_23();
					AppNet.gameNet.send(ms);
				}
			}
		}

		/// <summary>
		/// Handles RoleMode updates that carry a parameter.
		/// </summary>
		void OnRoleModeListener(object sender, int code, System.Object param)
		{
			if (code == Singleton<RoleMode>.Instance.Update_AVATAR_UPLOAD)
			{
			}
			else if (code == 40007)
			{
				// Code 40007 is acted on only inside a love copy. Elsewhere it returns without
				// doing anything.
				if (!MapParser.Instance.isLoveCopy)
				{
					return;
				}
				// When at least one monster is still alive, shows a text tip and opens
				// CountDownView with 10. With no live monsters, nothing is shown.
				if (AppMap.Instance.GetLiveMonsterNum() > 0)
				{
					MessageManager.Show(LanguageManager.GetWord("LoveControl_2700"));
					Singleton<CountDownView>.Instance.OpenView(10);
				}
			}
		}

		void Fun_76_14(INetData receiveData)
		{
		}

		/// <summary>
		/// The message body is read but not used. Receiving the packet only sets
		/// LoveMode.ZoneMsgTip to true.
		/// </summary>
		void Fun_76_15(INetData receiveData)
		{
			ZoneMessageTipsMsg_76_15 msg = new ZoneMessageTipsMsg_76_15();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.ZoneMsgTip = true;
		}

		void Fun_76_13(INetData receiveData)
		{
			ZoneSetSexMsg_76_13 msg = new ZoneSetSexMsg_76_13();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.UpdateSex(msg.sex);
		}

		void Fun_76_12(INetData receiveData)
		{
			ZoneLogMsg_76_12 msg = new ZoneLogMsg_76_12();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.UpdateZoneLog(msg.log);
		}

		/// <summary>
		/// Builds a chat line that the chat can link to "love_view" with the sender's role id.
		/// </summary>
		void Fun_76_11(INetData data)
		{
			ZoneShowMsg_76_11 msg = new ZoneShowMsg_76_11();
			msg.read(data.GetMemoryStream());
			// The default template is three localized words joined together, with the middle word
			// colored. string.Format then fills in "love_view" and msg.roleId.
			string _message = string.Format(LanguageManager.GetWord("LoveControl_100")
				+ ColorUtils.GetColorText("[1aba00]", LanguageManager.GetWord("LoveControl_2300"))
				+ LanguageManager.GetWord("LoveControl_2400"), "love_view", msg.roleId);
			// For showType 2 the whole text is replaced by a different template, which also takes
			// a colored word as a third argument.
			if (msg.showType == 2)
			{
				_message = string.Format(LanguageManager.GetWord("LoveControl_2500"), "love_view", msg.roleId, ColorUtils.GetColorText("[1aba00]", LanguageManager.GetWord("LoveControl_2600")));
			}
			else if (MeVo.instance.Id == msg.roleId)
			{
				MessageManager.Show(LanguageManager.GetWord("LoveControl_200"));
			}
			Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, _message, msg.customIcon, msg.chatType, msg.loveState);
		}
		/// <summary>
		/// Reply to a mount ride request. On success UpdateMountInfo is called with no argument, so
		/// LoveMode reloads its mount data rather than adding one id.
		/// </summary>
		void Fun_66_3(INetData data)
		{
			MountRideMsg_66_3 msg = new MountRideMsg_66_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
			else
			{
				Singleton<LoveMode>.Instance.UpdateMountInfo();
			}
		}
		/// <summary>
		/// Reply to BuyMount. On success the bought mount's id is passed to UpdateMountInfo.
		/// </summary>
		void Fun_77_19(INetData receiveData)
		{
			LoveBuyMountMsg_77_19 msg = new LoveBuyMountMsg_77_19();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
			else
			{
				Singleton<LoveMode>.Instance.UpdateMountInfo(msg.id);
			}
		}
		/// <summary>
		/// Set by Fun_77_22 from the server and cleared by SystemLoveBreak after it shows the
		/// alert.
		/// </summary>
		public bool ShowLoveBreakTips
		{
			get;set;
		}

		void Fun_77_22(INetData receiveData)
		{
			LoveBreakUpTipsMsg_77_22 msg = new LoveBreakUpTipsMsg_77_22();
			msg.read(receiveData.GetMemoryStream());
			// Only a value of 1 turns the flag on. Any other value, 0 included, turns it off.
			if (msg.show == 1)
			{
				ShowLoveBreakTips = true;
			}
			else
			{
				ShowLoveBreakTips = false;
			}
		}
		/// <summary>
		/// Reply to GetFlag and to the map-entry request in OnMapData.
		/// </summary>
		void Fun_77_23(INetData receiveData)
		{
			LoveDungeonInfoMsg_77_23 msg = new LoveDungeonInfoMsg_77_23();
			msg.read(receiveData.GetMemoryStream());
			// When the dungeon has not been passed (isPass 0), creates NPC 104001 at 7.7, 8.4. The
			// flag is forwarded to CopyMode whether or not the NPC is created.
			if (msg.isPass == 0)
			{
				Singleton<NpcMgr>.Instance.CreateNpc(104001, 7.7f, 8.4f);
			}
			Singleton<CopyMode>.Instance.UpdateLoveCopyFlag(msg.isPass);
		}

		/// <summary>
		/// Shows the break-up alert, whose confirm button calls SayGoodBye(2).
		/// </summary>
		public void SystemLoveBreak()
		{
			string msg = LanguageManager.GetWord("LoveControl_2000");
			ConfirmMgr.Instance.ShowSelectOneAlert(msg, "SELECT_ONE", () =>
			{
				SayGoodBye(2);
			}, LanguageManager.GetWord("LoveControl_2100"), null, LanguageManager.GetWord("LoveControl_2200"));
			// These two steps run right after the alert is opened, whatever the player chooses
			// later. The request goes out and the local flag is cleared even if the player never
			// confirms.
			request77_22();
			ShowLoveBreakTips = false;
		}

		/// <summary>
		/// Replaces LoveMode's mount list with the ids from the server. Sent in reply to
		/// GetMountInfo.
		/// </summary>
		void Fun_77_18(INetData receiveData)
		{
			LoveMountInfoMsg_77_18 msg = new LoveMountInfoMsg_77_18();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.UpdateMountInfo(msg.ids);
		}

		/// <summary>
		/// Passes the whole zone info message to LoveMode. It answers GetInfo.
		/// </summary>
		void Fun_76_1(INetData receiveData)
		{
			ZoneInfoMsg_76_1 msg = new ZoneInfoMsg_76_1();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.UpdateZoneInfo(msg);
		}
		/// <summary>
		/// Carries one page of zone messages together with the total page count. It answers GetMsg.
		/// </summary>
		void Fun_76_2(INetData receiveData)
		{
			ZoneMessageMsg_76_2 msg = new ZoneMessageMsg_76_2();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.UpdateMsg(msg.page, msg.pageSum, msg.message);
		}
		void Fun_76_3(INetData receiveData)
		{
			ZoneEnterMsg_76_3 msg = new ZoneEnterMsg_76_3();
			msg.read(receiveData.GetMemoryStream());
		}

		/// <summary>
		/// Reply to Sign. On success LoveMode stores the signature returned by the server.
		/// </summary>
		void Fun_76_4(INetData receiveData)
		{
			ZoneNoteMsg_76_4 msg = new ZoneNoteMsg_76_4();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code == 0)
			{
				Singleton<LoveMode>.Instance.UpdateSign(msg.info);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}
		/// <summary>
		/// Reply to Like. The waiting view is closed before the code is checked, so it closes on
		/// failure too.
		/// </summary>
		void Fun_76_5(INetData receiveData)
		{
			Singleton<WaitingView>.Instance.CloseView();
			ZoneLikeMsg_76_5 msg = new ZoneLikeMsg_76_5();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code == 0)
			{
				// A successful like updates both the hot value and the gift count before the tip
				// is shown.
				Singleton<LoveMode>.Instance.UpdateLike(msg.hot);
				Singleton<LoveMode>.Instance.UpdateGift(msg.giftNum);
				MessageManager.Show(LanguageManager.GetWord("LoveControl_300"));
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// On success the single message from the reply is passed to LoveMode.UpdateMsg. This is a
		/// different overload from the paged one used by Fun_76_2.
		/// </summary>
		void Fun_76_6(INetData receiveData)
		{
			ZoneLeaveMessageMsg_76_6 msg = new ZoneLeaveMessageMsg_76_6();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code == 0)
			{
				Singleton<LoveMode>.Instance.UpdateMsg(msg.message);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}

		}
		/// <summary>
		/// Reply to AddGift. On success the server's gift total replaces the local one.
		/// </summary>
		void Fun_76_7(INetData receiveData)
		{
			ZonePlaceGiftMsg_76_7 msg = new ZonePlaceGiftMsg_76_7();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code == 0)
			{
				Singleton<LoveMode>.Instance.UpdateGift(msg.num);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// Reply to Shake. The returned info is shown in ShakePersonView.
		/// </summary>
		void Fun_76_8(INetData receiveData)
		{
			ZoneShakeMsg_76_8 msg = new ZoneShakeMsg_76_8();
			msg.read(receiveData.GetMemoryStream());
			Singleton<ShakePersonView>.Instance.OpenView(msg.info);
		}

		/// <summary>
		/// Reply to DelMsg. The message is removed from LoveMode only after the server accepts,
		/// using the id the server echoes back.
		/// </summary>
		void Fun_76_9(INetData receiveData)
		{
			ZoneDeleteMessageMsg_76_9 msg = new ZoneDeleteMessageMsg_76_9();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("LoveControl_400"));
				Singleton<LoveMode>.Instance.DelMsg(msg.id);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}

		}
		/// <summary>
		/// Reply to SetFriLimit. A setting of 1 becomes true and any other value becomes false, the
		/// reverse of the byte sent by SetFriLimit.
		/// </summary>
		void Fun_76_10(INetData receiveData)
		{
			ZoneMessageSettingMsg_76_10 msg = new ZoneMessageSettingMsg_76_10();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code == 0)
			{
				Singleton<LoveMode>.Instance.SetFriLimit(msg.messageSetting == 1);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}
		/// <summary>
		/// Reply to SayLove. The waiting view closes first, then either an error or a success tip
		/// is shown.
		/// </summary>
		void Fun_77_1(INetData receiveData)
		{
			LoveExpressMsg_77_1 msg = new LoveExpressMsg_77_1();
			msg.read(receiveData.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("LoveControl_500"));
			}
		}

		void Fun_77_2(INetData receiveData)
		{
			LoveBreakUpMsg_77_2 msg = new LoveBreakUpMsg_77_2();
			msg.read(receiveData.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			// The flag is checked before the code. When flag is 1, the player is offered a forced
			// break-up at PriceConst.ForcePartedCost, and msg.code is not inspected. Confirming
			// calls SayGoodBye(1, true).
			if (msg.flag == 1)
			{
				ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("LoveControl_600"), string.Format("[FED600]{0}[-]", PriceConst.ForcePartedCost)), "SELECT_ONE", () =>
				{
					SayGoodBye(1, true);
				}, NGUIText.Alignment.Automatic);
			}
			else if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		void Fun_77_3(INetData receiveData)
		{
			LoveAnwserRequestMsg_77_3 msg = new LoveAnwserRequestMsg_77_3();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}
		/// <summary>
		/// Pushes an incoming request. Type 1 is a love request and type 2 a break-up request, the
		/// same type values that AnwserRequestLove and AnwserRequestParted send back. Other types
		/// are ignored.
		/// </summary>
		void Fun_77_4(INetData receiveData)
		{
			LovePushRequestMsg_77_4 msg = new LovePushRequestMsg_77_4();
			msg.read(receiveData.GetMemoryStream());
			if (msg.type == 1)
			{
				Singleton<LoveMode>.Instance.AddLoveReq(msg);
			}
			else if (msg.type == 2)
			{
				Singleton<LoveMode>.Instance.ShowGoodByeReq(msg);
			}
		}

		/// <summary>
		/// Pushes the answer to a request, using the same type values as Fun_77_4.
		/// </summary>
		void Fun_77_5(INetData receiveData)
		{
			LovePushAnwserMsg_77_5 msg = new LovePushAnwserMsg_77_5();
			msg.read(receiveData.GetMemoryStream());
			if (msg.type == 1)
			{
				if (msg.isAgree)
				{
					// On an accepted love request, the side flagged as actor has its effect
					// cached, while the other side plays it straight away.
					if (msg.isActor)
					{
						Singleton<LoveMode>.Instance.CacheLoveEffect(msg.role);
					}
					else
					{
						Singleton<LoveMode>.Instance.PlayLoverEffect(msg.role);
					}
				}
				else
				{
					MessageManager.Show(msg.role.name + LanguageManager.GetWord("LoveControl_700"));
				}
			}
			else if (msg.type == 2)
			{
				// An accepted break-up resets the local player's love data: state SingleDog, lover
				// id 0 and an empty lover name. A refusal is passed to LoveMode.IsForceParted.
				if (msg.isAgree)
				{
					MessageManager.Show(LanguageManager.GetWord("LoveControl_800") + msg.role.name + LanguageManager.GetWord("LoveControl_900"));
					MeVo.instance.loveState = LoveState.SingleDog;
					MeVo.instance.loveId = 0;
					MeVo.instance.loveName = string.Empty;
				}
				else
				{
					Singleton<LoveMode>.Instance.IsForceParted(msg);
				}
			}
		}
		/// <summary>
		/// Reply to RequestLoveLog. It closes the waiting view and stores the log list.
		/// </summary>
		void Fun_77_10(INetData receiveData)
		{
			LoveLoveLogMsg_77_10 msg = new LoveLoveLogMsg_77_10();
			msg.read(receiveData.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			Singleton<LoveMode>.Instance.UpdateLoveLog(msg.list);
		}

		void Fun_77_12(INetData receiveData)
		{
			LoveLoveRewardMsg_77_12 msg = new LoveLoveRewardMsg_77_12();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.UpdateLoveReward(msg.list);
		}

		/// <summary>
		/// Reply to RequestGetLoveReward. The code is narrowed to UInt16 for ErrorCodeManager. On
		/// success the echoed reward id goes to LoveMode.
		/// </summary>
		void Fun_77_13(INetData receiveData)
		{
			LoveGetLoveRewardMsg_77_13 msg = new LoveGetLoveRewardMsg_77_13();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError((UInt16)msg.code);
				return;
			}
			else
			{
				Singleton<LoveMode>.Instance.OnGetReward(msg.id);
			}
		}

		/// <summary>
		/// Reply to RequestCallLover. The same message reaches both players. The caller, whose own
		/// id matches msg.id, sees a tip. The lover gets an alert with the caller's colored name
		/// and the map name; OK answers 1 and cancel answers 0 through RequestCallLoverAnswer.
		/// </summary>
		void Fun_77_14(INetData receiveData)
		{
			LoveCallMsg_77_14 msg = new LoveCallMsg_77_14();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError((UInt16)msg.code);
				return;
			}
			else
			{
				if (msg.id == MeVo.instance.Id)
				{
					MessageManager.Show(LanguageManager.GetWord("LoveControl_1000"));
				}
				else
				{
					string showMsg = string.Format(LanguageManager.GetWord("LoveControl_1100"), string.Format("[0ea4cf]{0}[-]", msg.name), BaseDataMgr.instance.GetMapVo(msg.mapid).name);
					ConfirmMgr.Instance.ShowCommonAlert(showMsg, "OK_CANCEL", () =>
					{
						RequestCallLoverAnswer(1);
					}, LanguageManager.GetWord("LoveControl_1200"), () =>
					{
						RequestCallLoverAnswer(0);
					}, LanguageManager.GetWord("LoveControl_1300"));
				}
			}
		}
		/// <summary>
		/// Reply to RequestCallLoverAnswer. Only a refusal (answer 0) shows a tip.
		/// </summary>
		void Fun_77_15(INetData receiveData)
		{
			LoveAnswerCallMsg_77_15 msg = new LoveAnswerCallMsg_77_15();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError((UInt16)msg.code);
				return;
			}
			else
			{
				if (msg.answer == 0)
				{
					MessageManager.Show(LanguageManager.GetWord("LoveControl_1400"));
				}
			}
		}

		/// <summary>
		/// Stores the remaining call count that CallLover checks. It answers RequestCallCount.
		/// </summary>
		void Fun_77_17(INetData data)
		{
			LoveCallTimeMsg_77_17 msg = new LoveCallTimeMsg_77_17();
			msg.read(data.GetMemoryStream());
			Singleton<LoveMode>.Instance.UpdateCallCount(msg.time);
		}

		/// <summary>
		/// Replaces LoveMode.visitor with a new LoveReqVO built from the recommended id and name.
		/// </summary>
		void Fun_77_16(INetData receiveData)
		{
			LoveRecommendMsg_77_16 msg = new LoveRecommendMsg_77_16();
			msg.read(receiveData.GetMemoryStream());
			Singleton<LoveMode>.Instance.visitor = new LoveReqVO(msg.id, msg.name);
		}

		internal void Sign(string sign)
		{
			MemoryStream ms = Module_76.write_76_4(sign);
			AppNet.gameNet.send(ms);
		}

		internal void Msg(ulong roleId, string msg)
		{
		}

		internal void GetInfo(ulong roleId)
		{
			MemoryStream ms = Module_76.write_76_1(roleId);
			AppNet.gameNet.send(ms);
		}

		/// <summary>
		/// The page defaults to 1. The reply arrives in Fun_76_2 with the page and total pages.
		/// </summary>
		internal void GetMsg(ulong roleId, byte page = 1)
		{
			MemoryStream ms = Module_76.write_76_2(roleId, page);
			AppNet.gameNet.send(ms);
		}

		internal void Like(ulong roleId)
		{
			MemoryStream ms = Module_76.write_76_5(roleId);
			AppNet.gameNet.send(ms);
		}

		public void AddGift(UInt32 num)
		{
			MemoryStream ms = Module_76.write_76_7(num);
			AppNet.gameNet.send(ms);
		}

		public void Shake()
		{
			MemoryStream ms = Module_76.write_76_8();
			AppNet.gameNet.send(ms);
		}

		public void SayLove(ulong roleId)
		{
			MemoryStream ms = Module_77.write_77_1(roleId);
			AppNet.gameNet.send(ms);
		}

		/// <summary>
		/// Hands the break-up to MarryControl. Note that CallDivorce takes the force flag first and
		/// the type second.
		/// </summary>
		public void SayGoodBye(byte type = 1, bool isForce = false)
		{
			Singleton<MarryControl>.Instance.CallDivorce(isForce, type);
		}

		/// <summary>
		/// Type 1 marks an answer to a love request. AnwserRequestParted sends type 2 for a
		/// break-up.
		/// </summary>
		public void AnwserRequestLove(ulong roleID, bool isAgree)
		{
			MemoryStream ms = Module_77.write_77_3(1, roleID, isAgree);
			AppNet.gameNet.send(ms);
		}

		public void AnwserRequestParted(ulong roleID, bool isAgree)
		{
			MemoryStream ms = Module_77.write_77_3(2, roleID, isAgree);
			AppNet.gameNet.send(ms);
		}


		public void RequestLoveLog()
		{
			MemoryStream ms = Module_77.write_77_10();
			AppNet.gameNet.send(ms);
		}

		public void RequestLoveRewardInfo()
		{
			MemoryStream ms = Module_77.write_77_12();
			AppNet.gameNet.send(ms);
		}

		public void RequestGetLoveReward(byte id)
		{
			MemoryStream ms = Module_77.write_77_13(id);
			AppNet.gameNet.send(ms);
		}

		/// <summary>
		/// Checks locally before calling the lover.
		/// </summary>
		public void CallLover()
		{
			// With no calls left (CallCount 0 or below), the player only sees a tip and nothing is
			// sent.
			if (Singleton<LoveMode>.Instance.CallCount <= 0)
			{
				MessageManager.Show(LanguageManager.GetWord("LoveControl_1500"));
				return;
			}
			// Blocks the call only when the lover is found in the friend list and marked offline.
			// If the lover is not found, the check passes.
			var loveInfo = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
			if (loveInfo != null && loveInfo.isOnline == 0)
			{
				MessageManager.ShowError(LanguageManager.GetWord("LoveControl_1600"));
				return;
			}
			// The prompt shows the lover's colored name and the current call count. The request is
			// sent only when the player confirms.
			string msg = string.Format(LanguageManager.GetWord("LoveControl_1700"), string.Format("[0ea4cf]{0}[-]", MeVo.instance.loveName), Singleton<LoveMode>.Instance.CallCount);
			ConfirmMgr.Instance.ShowCommonAlert(msg, "OK_CANCEL", () =>
			{
				RequestCallLover();
			}, LanguageManager.GetWord("LoveControl_1800"), null, LanguageManager.GetWord("LoveControl_1900"));
		}
		public void RequestCallLover()
		{
			MemoryStream ms = Module_77.write_77_14();
			AppNet.gameNet.send(ms);
		}
		public void RequestCallLoverAnswer(byte answer)
		{
			MemoryStream ms = Module_77.write_77_15(answer);
			AppNet.gameNet.send(ms);
		}
		public void RequestCallCount()
		{
			MemoryStream ms = Module_77.write_77_17();
			AppNet.gameNet.send(ms);
		}

		internal void DelMsg(UInt32 id)
		{
			MemoryStream ms = Module_76.write_76_9(id);
			AppNet.gameNet.send(ms);
		}

		/// <summary>
		/// Converts true to 1 and false to 0 for the wire. Fun_76_10 reads it back the same way.
		/// </summary>
		internal void SetFriLimit(bool isFriLimit)
		{
			MemoryStream ms = Module_76.write_76_10((byte)(isFriLimit ? 1 : 0));
			AppNet.gameNet.send(ms);
		}

		public void GetMountInfo()
		{
			MemoryStream ms = Module_77.write_77_18();
			AppNet.gameNet.send(ms);
		}

		public void BuyMount(UInt32 id)
		{
			MemoryStream ms = Module_77.write_77_19(id);
			AppNet.gameNet.send(ms);
		}

		/// <summary>
		/// Records Time.time in LoveMode.SendTime before sending. Both the chat type and showType
		/// are narrowed to byte, and the showType value comes back in Fun_76_11.
		/// </summary>
		internal void Show(Com.Game.Module.Chat.ChatType type, int showType)
		{
			Singleton<LoveMode>.Instance.SendTime = Time.time;
			MemoryStream ms = Module_76.write_76_11((byte)type, (byte)showType);
			AppNet.gameNet.send(ms);
		}

		internal void GetZoneLog()
		{
			MemoryStream ms = Module_76.write_76_12();
			AppNet.gameNet.send(ms);
		}
		/// <summary>
		/// Sends the break-up tips request. Fun_77_22 handles the reply.
		/// </summary>
		internal void request77_22()
		{
			MemoryStream ms = Module_77.write_77_22();
			AppNet.gameNet.send(ms);
		}

		/// <summary>
		/// The ZoneSex value is sent as a byte. The server's reply is handled by Fun_76_13, which
		/// calls LoveMode.UpdateSex.
		/// </summary>
		internal void SetSex(LoveMode.ZoneSex zoneSex)
		{
			MemoryStream ms = Module_76.write_76_13((byte)zoneSex);
			AppNet.gameNet.send(ms);
		}
		internal void SetCity(string city)
		{
		}
	}
}
