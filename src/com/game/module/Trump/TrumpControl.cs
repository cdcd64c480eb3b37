/*
 * Sends requests for module 38 operations (listing, summoning, star-up, quality-up, levelling,
 * equipment, team arrays, chat showcase) and one module 21 activation through AppNet.gameNet, then
 * handles each reply in a registered callback. Each callback reads its message from the packet
 * stream and checks code. On error it shows the error through ErrorCodeManager; on success it
 * hands the data to singleton modes and views such as TrumpMode, ZiFuMode, TrumpEquipMode,
 * ChatMode or TrumpOperationView. NetListener must run before any reply can arrive, since it wires
 * every callback and loads TrumpLogic and TrumpMode config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.net.debug;
using com.game.module.Guide;
using com.net.interfaces;
using com.net;
using com.game;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.module.ZiFu;
using Com.Game;
using Com.Game.Module.Trump;
using Com.Game.Module;
using Com.Game.Module.Chat;

namespace Com.Game.Module.Trump
{

    class TrumpControl : BaseControl<TrumpControl>
    {
        /// <summary>
        /// Holds the list from the last list reply (38_1), the same list object handed to
        /// TrumpMode.SetTrumpList.
        /// </summary>
        public List<PCustomDataType.PTrump> skillInfo;
        /// <summary>
        /// Time.time of the latest SendShowToChat call, set before the request is built.
        /// </summary>
        public float prevSendTime;

        public TrumpControl()
        {

        }

        /// <summary>
        /// Each command id equals module * 256 + command, matching the message its handler reads;
        /// for example 38 * 256 + 1 = 9729 for TrumpInfoMsg_38_1, and 21 * 256 + 8 = 5384 for
        /// PetActivateMsg_21_8.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(9729u, ReceiveTrumpList);
            AppNet.main.addCMD(9730u, ReceiveSummonTrump);
            AppNet.main.addCMD(9731u, ReceiveUpStarTrump);
            AppNet.main.addCMD(9732u, ReceiveUpQuality);
            AppNet.main.addCMD(9734u, receiveLvUp);
            AppNet.main.addCMD(9749u, Fun_38_21);
            AppNet.main.addCMD(9750u, Fun_38_22);
            AppNet.main.addCMD(9751u, Fun_38_23);
            AppNet.main.addCMD(9752u, Fun_38_24);
            AppNet.main.addCMD(9763u, Fun_38_35);
            AppNet.main.addCMD(9764u, Fun_38_36);
            AppNet.main.addCMD(9765u, Fun_38_37);
            AppNet.main.addCMD(9766u, Fun_38_38);
            AppNet.main.addCMD(5384u, ReceiveActiveAPet);
            AppNet.main.addCMD(9767u, Fun_38_39);

            TrumpLogic.InitConfig();
            Singleton<TrumpMode>.Instance.InitConfig();
        }


        /// <summary>
        /// Sends a new team array for the given type; the reply is handled by Fun_38_24.
        /// </summary>
        public void SendNewTrumpTeamInfo(byte type, List<uint> list)
        {
            MemoryStream stream = Module_38.write_38_24(type, list);
            AppNet.gameNet.send(stream);
        }
        private void Fun_38_24(INetData data)
        {
            TrumpChangeArrayMsg_38_24 msg = new TrumpChangeArrayMsg_38_24();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ZiFuMode>.Instance.UpdateTeamInfo(msg);
                // The confirmation toast is skipped when ZiFuMode is saving as a step before a
                // fight or a start, so only a plain save shows it.
                if (!Singleton<ZiFuMode>.Instance.FightAfterSave && !Singleton<ZiFuMode>.Instance.StartAfterSave)
                {
                    // Type 1 picks the TrumpControl_800 word, any other type picks
                    // TrumpControl_900; the chosen label is prefixed to TrumpControl_1000.
                    string label = msg.type == 1 ? LanguageManager.GetWord("TrumpControl_800") : LanguageManager.GetWord("TrumpControl_900");
                    MessageManager.Show(label + LanguageManager.GetWord("TrumpControl_1000"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Requests the team array for a type; SendTrumpTeamInfo builds the same 38_23 packet, and
        /// both replies land in Fun_38_23.
        /// </summary>
        public void GetTrumpTeamInfo(byte type)
        {
            MemoryStream stream = Module_38.write_38_23(type);
            AppNet.gameNet.send(stream);
        }

        private void Fun_38_23(INetData data)
        {
            TrumpTrumpArrayInfoMsg_38_23 msg = new TrumpTrumpArrayInfoMsg_38_23();
            msg.read(data.GetMemoryStream());

            // Passed to ZiFuMode with no code check here, unlike the other handlers.
            Singleton<ZiFuMode>.Instance.GetTeamInfo(msg);
        }

        private void Fun_38_39(INetData data)
        {
            TrumpOneKeyLevelUpMsg_38_39 msg = new TrumpOneKeyLevelUpMsg_38_39();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to SendMelting (38_38).
        /// </summary>
        private void Fun_38_38(INetData data)
        {
            TrumpEquipUpgradeMsg_38_38 msg = new TrumpEquipUpgradeMsg_38_38();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // TrumpEquipMode is told to refresh with 11 whether or not the request failed, so
            // equipment views redraw in both cases.
            Singleton<TrumpEquipMode>.Instance.DataUpdate(11);
        }

        /// <summary>
        /// Reply to SendWaarAll (38_37); only failures produce feedback here.
        /// </summary>
        private void Fun_38_37(INetData data)
        {
            TrumpOneKeyInlayMsg_38_37 msg = new TrumpOneKeyInlayMsg_38_37();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to SendRemovePetEquip (38_36); unlike inlay and melting, no TrumpEquipMode refresh
        /// follows.
        /// </summary>
        private void Fun_38_36(INetData data)
        {
            TrumpRemoveEquipMsg_38_36 msg = new TrumpRemoveEquipMsg_38_36();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to SendWearPetEquip (38_35).
        /// </summary>
        private void Fun_38_35(INetData data)
        {
            TrumpInlayEquipMsg_38_35 msg = new TrumpInlayEquipMsg_38_35();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // Same refresh as the melting reply, run on success and on error alike.
            Singleton<TrumpEquipMode>.Instance.DataUpdate(11);
        }


        public void SendUpgradeRebirthSkill(uint id, byte type)
        {

        }

        public void SendRebirth(uint id)
        {

        }

        public void SendMelting(uint id, uint equipId, uint upgradeId)
        {
            MemoryStream stream = Module_38.write_38_38(id, equipId, upgradeId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Always sends 1 as the second argument of the 38_37 packet alongside the trump id.
        /// </summary>
        public void SendWaarAll(uint id)
        {
            MemoryStream stream = Module_38.write_38_37(id, 1);
            AppNet.gameNet.send(stream);
        }

        public void SendWearPetEquip(uint id, uint itemId)
        {
            MemoryStream stream = Module_38.write_38_35(id, itemId);
            AppNet.gameNet.send(stream);
        }

        public void SendRemovePetEquip(uint id, uint goodsId)
        {
            MemoryStream stream = Module_38.write_38_36(id, goodsId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 一键升级
        /// </summary>
        public void AlllevelUp(uint trumpID)
        {
            MemoryStream stream = Module_38.write_38_39(trumpID);
            AppNet.gameNet.send(stream);
        }

        #region 法宝协议

        /// <summary>
        /// 发送请求 胎灵列表（进入游戏获取进入游戏时拥有胎灵信息）
        /// </summary>
        public void SendRequestForTrumpList()
        {
            MemoryStream stream = Module_38.write_38_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Stores the list and forwards it with msg.isUpdate, letting TrumpMode tell a full load
        /// from an update.
        /// </summary>
        private void ReceiveTrumpList(INetData data)
        {
            TrumpInfoMsg_38_1 msg = new TrumpInfoMsg_38_1();
            msg.read(data.GetMemoryStream());
            skillInfo = msg.list;
            Singleton<TrumpMode>.Instance.SetTrumpList(msg.list, msg.isUpdate);
        }

        /// <summary>
        /// 请求胎灵查看信息
        /// </summary>
        public void SendTrumpTeamInfo(byte Type)
        {
            MemoryStream stream = Module_38.write_38_23(Type);
            AppNet.gameNet.send(stream);
        }

        public void SendSummonTrump(uint trumpId)
        {
            MemoryStream stream = Module_38.write_38_2(trumpId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Only the low 32 bits of petID are sent: 0x1_0000_0005 goes out as 5.
        /// </summary>
        public void SendHpChange(ulong petID, uint hp)
        {
            MemoryStream stream = Module_38.write_38_18((uint)petID, hp);
            AppNet.gameNet.send(stream);
        }

        public void PetRelive(uint petId)
        {
            MemoryStream stream = Module_38.write_38_19(petId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Reply to SendSummonTrump.
        /// </summary>
        private void ReceiveSummonTrump(INetData data)
        {
            TrumpGenerateMsg_38_2 msg = new TrumpGenerateMsg_38_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // On success TrumpMode is notified with UPDATE_TRUMP_TEAM_INFO2 and the new trump
                // id.
                Singleton<TrumpMode>.Instance.DataUpdateWithParam(TrumpMode.UPDATE_TRUMP_TEAM_INFO2, msg.trumpId);
            }
            // The newbie step 10370 is logged even when the summon failed.
            StatisLog.SendNewbieStep(10370);
        }

        public void SendUpStarTrump(uint uid)
        {
            MemoryStream stream = Module_38.write_38_3(uid);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Reply to SendUpStarTrump; the waiting view is closed first so it never stays open after
        /// an error.
        /// </summary>
        private void ReceiveUpStarTrump(INetData data)
        {
            TrumpEvolveMsg_38_3 msg = new TrumpEvolveMsg_38_3();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<TrumpMode>.Instance.DataUpdateWithParam(TrumpMode.UPDATE_TRUMP_TEAM_INFO3, msg.id);
                // Unlike the summon reply, step 10390 is logged only on success.
                StatisLog.SendNewbieStep(10390);
            }
            
        }

        public void SendUpQuality(uint uid)
        {
            MemoryStream stream = Module_38.write_38_4(uid);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Reply to SendUpQuality.
        /// </summary>
        private void ReceiveUpQuality(INetData data)
        {
            TrumpBreakThroughMsg_38_4 msg = new TrumpBreakThroughMsg_38_4();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Looks the trump up in the player's own data; when it is found, the player's pet
                // is reset with the updated value, and a missing id just skips the reset.
                TrumpVo trumpVo = AppMap.Instance.me.GetMeVoByType<PlayerVo>().GetLingBaoVO(msg.id);
                if (trumpVo != null)
                {
                    AppMap.Instance.me.ResetPet(trumpVo, null);
                }
                StatisLog.SendNewbieStep(10380);
            }
        }

        public void SendUpSkill(uint petId)
        {

        }

        public void SendUplv(uint uid)
        {
            MemoryStream stream = Module_38.write_38_6(uid);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Reply to SendUplv; a success needs no action here beyond closing the waiting view.
        /// </summary>
        private void receiveLvUp(INetData data)
        {
            TrumpLevelUpMsg_38_6 msg = new TrumpLevelUpMsg_38_6();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void SendLearnSkill(uint id, uint bookId)
        {

        }

        public void SendRequestTrumpPoint()
        {
            
        }

        public void SendUseTrumpExpItem(byte location, uint id, uint goodsId, ushort count)
        {
            
        }

        /// <summary>
        /// The id is cast to ushort, so 70000 is sent as 70000 − 65536 = 4464.
        /// </summary>
        public void ActiveAPet(uint petId)
        {
            MemoryStream stream = Module_21.write_21_8((ushort)petId);
            AppNet.gameNet.send(stream);
        }

        private void ReceiveActiveAPet(INetData data)
        {
            PetActivateMsg_21_8 msg = new PetActivateMsg_21_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// trumpId must be known to TrumpMode, because SysTrump is read from the returned value
        /// without a null check.
        /// </summary>
        public void SendShowToChat(byte chatType, uint trumpId)
        {
            prevSendTime = Time.time;
            TrumpVo trumpVo = Singleton<TrumpMode>.Instance.GetTrumpById(trumpId);
            com.game.data.SysTrumpVo data = trumpVo.SysTrump;
            // The local notice is shown before the packet is sent, so it appears without waiting
            // for the 38_21 reply.
            MessageManager.Show(String.Format(LanguageManager.GetWord("TrumpControl_100"), LanguageManager.GetWord("TrumpControl_200")), MessageManager.ShowType.NORMAL, 0, null, null);
            MemoryStream stream = Module_38.write_38_21(trumpId, chatType);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// The 38_21 reply adds a chat line that links to the shown trump.
        /// </summary>
        private void Fun_38_21(INetData data)
        {
            TrumpShowMsg_38_21 msg = new TrumpShowMsg_38_21();
            msg.read(data.GetMemoryStream());
            string petMsg = string.Empty;
            if (msg.code == 0)
            {
                com.game.data.SysTrumpVo petData = BaseDataMgr.instance.GetDataById<com.game.data.SysTrumpVo>(msg.trumpId);
                // GetPetName builds a name from evolution, name and title, and String.Format then
                // fills any {0} in it with 0.
                string petStr = String.Format(TrumpLogic.GetPetName((int)msg.evolution, petData.name, petData.title), 0);
                // The roleId and id are embedded in the chat text so a click can later request
                // this trump through SendGetTrumpShow.
                petMsg = string.Format(LanguageManager.GetWord("TrumpControl_400"), msg.roleId, msg.id, petStr, LanguageManager.GetWord("TrumpControl_500"));
                Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, petMsg, msg.customIcon, msg.chatType, msg.loveState);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// When the role is the player, the trump comes from TrumpMode and is shown at once, with
        /// no request sent.
        /// </summary>
        public void SendGetTrumpShow(ulong roleId, uint id)
        {
            if (roleId == MeVo.instance.Id)
            {
                Singleton<TrumpOperationView>.Instance.ShowOtherPet(Singleton<TrumpMode>.Instance.GetTrumpById(id));
                return;
            }
            MemoryStream stream = Module_38.write_38_22(roleId, id);
            AppNet.gameNet.send(stream);
        }

        public void Fun_38_22(INetData data)
        {
            TrumpGetShowMsg_38_22 msg = new TrumpGetShowMsg_38_22();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The owner id passed to CreateTrumpVo is ChatMode.ShowRoleId, not a field of the
                // reply, so that value must be set before the request is sent.
                Singleton<TrumpOperationView>.Instance.ShowOtherPet(TrumpLogic.CreateTrumpVo(msg.trumpInfo, Singleton<ChatMode>.Instance.ShowRoleId));
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void ResetPetSKillPoint(uint petId)
        {
            
        }

        #endregion
    }
}
