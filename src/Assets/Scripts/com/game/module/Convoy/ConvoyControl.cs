/*
 * Routes the convoy feature's server traffic. NetListener pairs each command id with a handler.
 * Each handler builds its message object and reads it from the packet stream. It then either
 * reports a non-zero code through ErrorCodeManager or passes the result on to ConvoyMode,
 * MessageManager or the chat model. The request methods at the end build a stream with Module_85
 * and send it on AppNet.gameNet. ConvoyMode is the shared state that the handlers update and that
 * Fun_85_6 reads back before deciding what to open next.
 */
using System.IO;
using Assets.Scripts.com.game.module.Convoy;
using com.game.module.Convoy;
using Com.Game.Module.Chat;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Convoy {
    class ConvoyControl : BaseControl<ConvoyControl> {

		/// <summary>
		/// One message instance is reused for every packet handled by Fun_85_10 instead of a new
		/// one per packet, so its robRoles list has to be emptied before each read.
		/// </summary>
		private ConvoyUpdateBeRobbedTimesMsg_85_10 msg_85_10 = new ConvoyUpdateBeRobbedTimesMsg_85_10();

        /// <summary>
        /// Registers the handlers on AppNet.main, and each handler below runs only for the command
        /// id it is paired with here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x5501, Fun_85_1);
            AppNet.main.addCMD(0x5502, Fun_85_2);
            AppNet.main.addCMD(0x5503, Fun_85_3);
            AppNet.main.addCMD(0x5504, Fun_85_4);
            AppNet.main.addCMD(0x5505, Fun_85_5);
            AppNet.main.addCMD(0x5506, Fun_85_6);
            AppNet.main.addCMD(0x5508, Fun_85_8);
            AppNet.main.addCMD(0x5509, Fun_85_9);
			AppNet.main.addCMD(0x550A, Fun_85_10);
			AppNet.main.addCMD(0x550B, Fun_85_11);
			AppNet.main.addCMD(0x550C, Fun_85_12);
			AppNet.main.addCMD(0x550D, Fun_85_13);
        }

		/// <summary>
		/// 小精灵被打败了
		/// </summary>
		/// <param name="receiveData"></param>
		void Fun_85_13(INetData receiveData)
		{
			ConvoyFairyBeKilledMsg_85_13 msg = new ConvoyFairyBeKilledMsg_85_13();
			msg.read(receiveData.GetMemoryStream());
			// The name read from the message is put into the ConvoyControl_100 text and shown as a
			// popup.
			MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyControl_100"), msg.name));
		}

		void Fun_85_12(INetData receiveData)
		{
			ConvoyFlyToMeMsg_85_12 msg = new ConvoyFlyToMeMsg_85_12();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}

		void Fun_85_11(INetData receiveData)
		{
			ConvoySeekForHelpMsg_85_11 msg = new ConvoySeekForHelpMsg_85_11();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Fills the ConvoyControl_200 template with a link tag, the requester's role id and a
			// color code, so the chat line carries a CONVOY_HELP link bound to that role.
			string content = string.Format(LanguageManager.GetWord("ConvoyControl_200"), "LINK_TAG_CONVOY_HELP", msg.roleId, "[1aba00]");
			Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, content, msg.customIcon, ChatConst.ChatLinkType.CONVOY_HELP, msg.loveState);
			// When the request came from the local player, an extra ConvoyControl_300 popup is
			// shown besides the chat line.
			if (msg.roleId == MeVo.instance.Id)
			{
				MessageManager.Show(LanguageManager.GetWord("ConvoyControl_300"));
			}
		}

		void Fun_85_10(INetData receiveData)
		{
            // Cleared before read so that roles held from the previous packet do not stay in the
            // reused list.
            msg_85_10.robRoles.Clear();
			msg_85_10.read (receiveData.GetMemoryStream ());
			// The id, the robbing roles and the times count from one packet are handed to
			// ConvoyMode together.
			Singleton<ConvoyMode>.Instance.UpdateRobData (msg_85_10.id, msg_85_10.robRoles,msg_85_10.times);
		}

        void Fun_85_1(INetData receiveData)
        {
            ConvoyInfoMsg_85_1 msg = new ConvoyInfoMsg_85_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ConvoyMode>.Instance.UpdateInfo(msg);
        }

        void Fun_85_2(INetData receiveData)
        {
            ConvoyDoubleStateMsg_85_2 msg = new ConvoyDoubleStateMsg_85_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ConvoyMode>.Instance.UpdateDoubleState(msg.state);
        }

        void Fun_85_3(INetData receiveData)
        {
            ConvoyRefreshFairyMsg_85_3 msg = new ConvoyRefreshFairyMsg_85_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // msg.fairy is cast to uint to look up the ConvoyVo whose name goes into the
                // ConvoyControl_400 popup. The mode is updated only after the popup, and only on
                // code 0.
                var vo = BaseDataMgr.instance.GetDataById<ConvoyVo>((uint)msg.fairy);
                MessageManager.Show(string.Format(LanguageManager.GetWord("ConvoyControl_400"), vo.name));
                Singleton<ConvoyMode>.Instance.UpdateRefreshElf(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_85_4(INetData receiveData)
        {
            ConvoyStartMsg_85_4 msg = new ConvoyStartMsg_85_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only the remaining convoy count from the reply is passed on, and a failed start
                // leaves ConvoyMode untouched.
                Singleton<ConvoyMode>.Instance.UpdateConvoyStart(msg.restConvoyTimes);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
           
        }

        void Fun_85_5(INetData receiveData)
        {
            ConvoyQuitMsg_85_5 msg = new ConvoyQuitMsg_85_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        void Fun_85_6(INetData receiveData)
        {
            ConvoyCommitMsg_85_6 msg = new ConvoyCommitMsg_85_6();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                // After a successful commit, if ConvoyMode still reports convoys left, the
                // experience entry 181 is opened half a second later.
                if (Singleton<ConvoyMode>.Instance.ConvoyTimesLeft > 0)
                {
                    vp_Timer.In(0.5F, () =>
                    {
                        // If the new-items alert is open at that moment, opening the entry is
                        // queued as a guide callback on that view rather than done at once.
                        if (Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
                        {
                            Singleton<CommonNewItemsAlertView>.Instance.AddGuideCallBack(() =>
                            {
                                Singleton<global::com.game.module.Experience.ExperienceMode>.Instance.OpenExperieItem(181);
                            });
                        }
                        else
                        {
                            Singleton<global::com.game.module.Experience.ExperienceMode>.Instance.OpenExperieItem(181);
                        }
                    });
                }
            }
        }

        void Fun_85_8(INetData receiveData)
        {
            ConvoyFailMsg_85_8 msg = new ConvoyFailMsg_85_8();
            msg.read(receiveData.GetMemoryStream());
        }

        void Fun_85_9(INetData receiveData)
        {
            ConvoyCallMsg_85_9 msg = new ConvoyCallMsg_85_9();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only a successful call updates the elf in ConvoyMode, and any other code is
                // shown as an error.
                Singleton<ConvoyMode>.Instance.UpdateElf(msg.fairy);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// None of these request methods changes local state; each only builds a stream with
        /// Module_85 and sends it on AppNet.gameNet.
        /// </summary>
        internal void Call()
        {
            MemoryStream stream = Module_85.write_85_9();
            AppNet.gameNet.send(stream);
        }          
         
        /// <summary>
        /// isAutoBuy defaults to false and is written into the refresh request unchanged.
        /// </summary>
        public void Refresh(bool isAutoBuy = false)
        {
            MemoryStream stream = Module_85.write_85_3(isAutoBuy);
            AppNet.gameNet.send(stream);
        }

        internal void Convoy()
        {
            MemoryStream stream = Module_85.write_85_4();
            AppNet.gameNet.send(stream);
        }

        internal void SubMit()
        {
            MemoryStream stream = Module_85.write_85_6();
            AppNet.gameNet.send(stream);
        }       

        internal void ForHelp()
        {
            MemoryStream stream = Module_85.write_85_11();
            AppNet.gameNet.send(stream);
        }

        internal void Help(ulong roleId)
        {
            // Asking to help one's own role id returns early, so no packet is sent.
            if (roleId == MeVo.instance.Id) return;
            MemoryStream stream = Module_85.write_85_12(roleId);
            AppNet.gameNet.send(stream);
        }

        internal void GiveUp()
        {
            MemoryStream stream = Module_85.write_85_5();
            AppNet.gameNet.send(stream);
        }
    }
}
