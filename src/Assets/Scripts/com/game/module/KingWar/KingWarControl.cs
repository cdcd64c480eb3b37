/*
 * Bridges the king war screens and the server. NetListener maps each incoming command id on
 * AppNet.main to a handler, and each handler decodes the payload into its message type and mostly
 * forwards it to the KingWarMode singleton, which holds the shared state. The public requestN
 * methods build a payload with Module_65 and send it on AppNet.gameNet; replies come back through
 * the matching handler. Match, cancel and finals-match replies carry a code, and a nonzero code
 * only raises an error message. The countdown, battle result and winner handlers also drive the
 * fight controls, the result view and the statue-like top role built by CreateTopRole.
 */
namespace Assets.Scripts.com.game.module.KingWar
{
    using global::com.game;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using global::com.game.vo;
    using global::com.net;
    using global::com.net.interfaces;
    using global::com.elrinia.bases.display.character;
    using Proto;
    using System.IO;

    internal class KingWarControl : BaseControl<KingWarControl>
    {
        /// <summary>
        /// Each command id is paired with one Fun_65_N handler. A handler runs only for ids
        /// registered here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x4101, new NetMsgCallback(this.Fun_65_1));
            AppNet.main.addCMD(0x4102, new NetMsgCallback(this.Fun_65_2));
            AppNet.main.addCMD(0x4103, new NetMsgCallback(this.Fun_65_3));
            AppNet.main.addCMD(0x4104, new NetMsgCallback(this.Fun_65_4));
            AppNet.main.addCMD(0x4105, new NetMsgCallback(this.Fun_65_5));
            AppNet.main.addCMD(0x4106, new NetMsgCallback(this.Fun_65_6));
            AppNet.main.addCMD(0x4107, new NetMsgCallback(this.Fun_65_7));
            AppNet.main.addCMD(0x4109, new NetMsgCallback(this.Fun_65_9));
            AppNet.main.addCMD(0x410a, new NetMsgCallback(this.Fun_65_10));
            AppNet.main.addCMD(0x410b, new NetMsgCallback(this.Fun_65_11));
            AppNet.main.addCMD(0x410c, new NetMsgCallback(this.Fun_65_12));
            AppNet.main.addCMD(0x410d, new NetMsgCallback(this.Fun_65_13));
            AppNet.main.addCMD(0x410e, new NetMsgCallback(this.Fun_65_14));
            AppNet.main.addCMD(0x410f, new NetMsgCallback(this.Fun_65_15));
            AppNet.main.addCMD(0x4110, new NetMsgCallback(this.Fun_65_16));
            AppNet.main.addCMD(0x4111, new NetMsgCallback(this.Fun_65_17));
            AppNet.main.addCMD(0x4112, new NetMsgCallback(this.Fun_65_18));
            AppNet.main.addCMD(0x4113, new NetMsgCallback(this.Fun_65_19));
            AppNet.main.addCMD(0x4114, new NetMsgCallback(this.Fun_65_20));
            AppNet.main.addCMD(0x4115, new NetMsgCallback(this.Fun_65_21));
        }

        /// <summary>
        /// Pushes the race state from the server into KingWarMode.
        /// </summary>
        private void Fun_65_1(INetData data)
        {
            KingWarRaceStateMsg_65_1 msg = new KingWarRaceStateMsg_65_1();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateState(msg.state);
        }

        /// <summary>
        /// Asks for the player's qualifier info; the reply arrives in Fun_65_2 and updates
        /// MyPrimaryInfo-related state in KingWarMode.
        /// </summary>
        public void request2()
        {
            MemoryStream msdata = Module_65.write_65_2();
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_2(INetData data)
        {
            KingWarQualifyInfoMsg_65_2 msg = new KingWarQualifyInfoMsg_65_2();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdatePrimaryInfo(msg);
        }

        /// <summary>
        /// The page parameter selects which page of the qualifier ranking to fetch, starting at 1
        /// by default.
        /// </summary>
        public void request3(byte page = 1)
        {
            MemoryStream msdata = Module_65.write_65_3(page);
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_3(INetData data)
        {
            KingWarQualifyRankMsg_65_3 msg = new KingWarQualifyRankMsg_65_3();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }

        /// <summary>
        /// Same paging as request3, but for the cross-server qualifier ranking; the reply arrives
        /// in Fun_65_4.
        /// </summary>
        public void request4(byte page = 1)
        {
            MemoryStream msdata = Module_65.write_65_4(page);
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_4(INetData data)
        {
            KingWarCrossQualifyRankMsg_65_4 msg = new KingWarCrossQualifyRankMsg_65_4();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }

        /// <summary>
        /// Starts matchmaking. Fun_65_5 reports failure with an error message, or tells KingWarMode
        /// the match has begun.
        /// </summary>
        public void request5()
        {
            MemoryStream msdata = Module_65.write_65_5();
            AppNet.gameNet.send(msdata);
        }

        /// <summary>
        /// A zero code means success; any other value is shown through ErrorCodeManager and leaves
        /// KingWarMode untouched.
        /// </summary>
        private void Fun_65_5(INetData data)
        {
            KingWarQualifyMatchMsg_65_5 msg = new KingWarQualifyMatchMsg_65_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<KingWarMode>.Instance.UpdateMatch();
            }
        }

        /// <summary>
        /// Cancels matchmaking. The outcome arrives in Fun_65_6, following the same code rule as
        /// Fun_65_5.
        /// </summary>
        public void request6()
        {
            MemoryStream msdata = Module_65.write_65_6();
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_6(INetData data)
        {
            KingWarCancelMatchMsg_65_6 msg = new KingWarCancelMatchMsg_65_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<KingWarMode>.Instance.UpdateCancelMatch();
            }
        }

        /// <summary>
        /// An opponent was found; only the opponent's job and name are passed to KingWarMode.
        /// </summary>
        private void Fun_65_7(INetData data)
        {
            KingWarQualifyVsInfoMsg_65_7 msg = new KingWarQualifyVsInfoMsg_65_7();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateMathOk(msg.job, msg.name);
        }

        /// <summary>
        /// A countdown of zero ends the wait: NeedWaiting is cleared and player control is given
        /// back. Any other value starts the visible pre-fight countdown from that number.
        /// </summary>
        private void Fun_65_9(INetData data)
        {
            KingWarFightCountdownMsg_65_9 msg = new KingWarFightCountdownMsg_65_9();
            msg.read(data.GetMemoryStream());
            if (msg.countdown == 0)
            {
                Singleton<KingWarMode>.Instance.NeedWaiting = false;
                PkStartCountdownControl.SetGameControl(true);
            }
            else
            {
                PkStartCountdownControl.StartCountdown(msg.countdown, null);
            }
        }

        /// <summary>
        /// On a battle result, this method clears the countdown effect and flags KingWarMode to
        /// match again automatically. It then stops the AI and pet AI of every listed player that
        /// has an AI controller, so nobody keeps fighting behind the result view. Entries without a
        /// display, controller or AI controller are skipped.
        /// </summary>
        private void Fun_65_10(INetData data)
        {
            KingWarQualifyBattleResultMsg_65_10 msg = new KingWarQualifyBattleResultMsg_65_10();
            msg.read(data.GetMemoryStream());
            PkStartCountdownControl.ClearTimeEffect();
            Singleton<KingWarMode>.Instance.AutoMatchNext = true;
            Singleton<KingWarMode>.Instance.NeedWaiting = false;
            foreach (PlayerDisplay display in AppMap.Instance.playerList)
            {
                if (((display != null) && (display.Controller != null)) && (display.Controller.AiController != null))
                {
                    display.Controller.AiController.SetAi(false);
                    display.SetPetAIEnabled(false);
                }
            }
            Singleton<KingWarResultView>.Instance.OpenView(msg);
        }

        private void Fun_65_11(INetData data)
        {
            KingWarPhaseChangeMsg_65_11 msg = new KingWarPhaseChangeMsg_65_11();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateKingWarUpInfo(msg);
        }

        /// <summary>
        /// Asks for finals info; the reply arrives in Fun_65_12.
        /// </summary>
        public void request12()
        {
            MemoryStream msdata = Module_65.write_65_12();
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_12(INetData data)
        {
            KingWarFinalInfoMsg_65_12 msg = new KingWarFinalInfoMsg_65_12();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsInfo(msg);
        }

        /// <summary>
        /// Pages through the finals ranking. Fun_65_13 stores it, and KingWarAwardsShowView later
        /// reads FinalsRankInfo.myRank from that state.
        /// </summary>
        public void request13(byte page = 1)
        {
            MemoryStream msdata = Module_65.write_65_13(page);
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_13(INetData data)
        {
            KingWarFinalRankMsg_65_13 msg = new KingWarFinalRankMsg_65_13();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsRankInfo(msg);
        }

        /// <summary>
        /// The full record (65_14) and incremental record updates (65_15) both go through
        /// UpdateFightInfo.
        /// </summary>
        private void Fun_65_14(INetData data)
        {
            KingWarRealRecordMsg_65_14 msg = new KingWarRealRecordMsg_65_14();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }

        private void Fun_65_15(INetData data)
        {
            KingWarRecordUpdateMsg_65_15 msg = new KingWarRecordUpdateMsg_65_15();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }

        public void request16()
        {
            MemoryStream msdata = Module_65.write_65_16();
            AppNet.gameNet.send(msdata);
        }

        /// <summary>
        /// Only failure is handled here. A zero code produces no action in this handler.
        /// </summary>
        private void Fun_65_16(INetData data)
        {
            KingWarFinalMatchMsg_65_16 msg = new KingWarFinalMatchMsg_65_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Asks for cheer info; the reply and later pushes (65_18) both land in UpdataCheerInfo.
        /// </summary>
        public void request17()
        {
            MemoryStream msdata = Module_65.write_65_17();
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_17(INetData data)
        {
            KingWarEncourageInfoMsg_65_17 msg = new KingWarEncourageInfoMsg_65_17();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }

        private void Fun_65_18(INetData data)
        {
            KingWarUpdateEncourageMsg_65_18 msg = new KingWarUpdateEncourageMsg_65_18();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }

        /// <summary>
        /// The final result is stored first, then CreateTopRole builds the top role from
        /// KingWarMode.TopRole.
        /// </summary>
        private void Fun_65_19(INetData data)
        {
            KingWarFinalResultMsg_65_19 msg = new KingWarFinalResultMsg_65_19();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalResult(msg);
            this.CreateTopRole();
        }

        public void request20()
        {
            MemoryStream msdata = Module_65.write_65_20();
            AppNet.gameNet.send(msdata);
        }

        private void Fun_65_20(INetData data)
        {
            KingWarFinalTopMsg_65_20 msg = new KingWarFinalTopMsg_65_20();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsTop3(msg);
        }

        public void request21()
        {
        }

        /// <summary>
        /// The winner's role data is stored in KingWarMode before CreateTopRole reads it back as
        /// TopRole.
        /// </summary>
        private void Fun_65_21(INetData data)
        {
            KingWarWinnerMsg_65_21 msg = new KingWarWinnerMsg_65_21();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateTopRole(msg.role.role);
            this.CreateTopRole();
        }

        /// <summary>
        /// Called when a fight ends. A living player quits the copy normally, while a player at
        /// zero hit points goes through the revive-and-return-to-city path. Both fight and result
        /// views are closed either way.
        /// </summary>
        public void FightEnd()
        {
            if (MeVo.instance.CurHp > 0L)
            {
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            }
            else
            {
                Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
            }
            Singleton<KingWarFightView>.Instance.CloseView();
            Singleton<KingWarResultView>.Instance.CloseView();
        }

        /// <summary>
        /// Builds a PlayerVo from the stored top role, spawns it as a KingWarGo in idle pose, and
        /// attaches a name plate filled from the same role data.
        /// </summary>
        public void CreateTopRole()
        {
            PCustomDataType.PKwFinalRole role = Singleton<KingWarMode>.Instance.TopRole;
            PlayerVo top = new PlayerVo();
            top.Job = role.baseData.role.job;
            top.Sex = role.baseData.role.sex;
            top.mTypeID = (uint) role.baseData.role.role_id;
            // The array positions hold weapon, an unused zero, upper cloth, coat, pants,
            // underwear, mount and cuff, in that order.
            top.EquipIconNew = new uint[] { role.baseData.equip.weapon_id, 0, role.baseData.equip.fashion.upper_cloth_id, role.baseData.equip.fashion.coat_id, role.baseData.equip.fashion.pants_id, role.baseData.equip.fashion.underwear_id, role.baseData.equip.fashion.mount_id, role.baseData.equip.fashion.cuff_id };
            KingWarGo go = new KingWarGo(top, 0x7d9, 0x1a0, 0x1f6, 0x1d4, 0x5a, "KingWarTopRole");
            ActionControl.Idle(go.Display, 0);
            // The name plate data copies the same role, fashion and weapon ids as the model, and
            // adds the name, level, server id, fight power and team id.
            PkArenaCompetitorInfo competitor = new PkArenaCompetitorInfo();
            competitor.RoleName = role.baseData.role.role_name;
            competitor.Level = role.baseData.role.role_level;
            competitor.TypeID = role.baseData.role.role_id;
            competitor.Job = role.baseData.role.job;
            competitor.Sex = role.baseData.role.sex;
            competitor.Serverid = role.baseData.role.sid;
            competitor.Heroic = role.fight;
            competitor.Weapon = role.baseData.equip.weapon_id;
            competitor.Mount = role.baseData.equip.fashion.mount_id;
            competitor.Coat = role.baseData.equip.fashion.coat_id;
            competitor.Cuff = role.baseData.equip.fashion.cuff_id;
            competitor.UpperCloth = role.baseData.equip.fashion.upper_cloth_id;
            competitor.Pants = role.baseData.equip.fashion.pants_id;
            competitor.UnderWear = role.baseData.equip.fashion.underwear_id;
            competitor.TeamId = (uint) role.team_id;
            // The score is fixed at zero for this display.
            competitor.KingWarScore = 0;
            PkMoreName.AddMoreName(go.Display, competitor, false, true);
        }
    }
}
