using System.Collections.Generic;
using com.elrinia.bases.display.character;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// Adventure protocol, module 7 (cmd 7*256 + sub): the stage list (1), reset (2), a stage's
    /// fight (3) and its result (4), a chest (5) and the sweep (6); after each but the fight the
    /// server sends the list again. Closes the adventure window, stands a stage's opponent on its
    /// map and takes the deaths there: the opponent's wins the fight, the hero's loses it.
    /// </summary>
    public class AdventureControl : BaseControl<AdventureControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(1793, Fun_7_1);
            AppNet.main.addCMD(1794, Fun_7_2);
            AppNet.main.addCMD(1795, Fun_7_3);
            AppNet.main.addCMD(1796, Fun_7_4);
            AppNet.main.addCMD(1797, Fun_7_5);
            AppNet.main.addCMD(1798, Fun_7_6);
        }

        void Fun_7_1(INetData data)
        {
            AdventureInfoMsg_7_1 msg = new AdventureInfoMsg_7_1();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            AdventureMode.Instance.SetInfo(msg.adventures, msg.restTimes, msg.price, msg.curHp, msg.remainTime);
        }

        void Fun_7_2(INetData data)
        {
            AdventureResetMsg_7_2 msg = new AdventureResetMsg_7_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        /// <summary>
        /// A granted fight goes on when the server puts the role on the stage's map; a refused one
        /// is over.
        /// </summary>
        void Fun_7_3(INetData data)
        {
            AdventureDoMsg_7_3 msg = new AdventureDoMsg_7_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                AdventureMode.Instance.AdventureState = 0;
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_7_4(INetData data)
        {
            AdventureResultMsg_7_4 msg = new AdventureResultMsg_7_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        void Fun_7_5(INetData data)
        {
            AdventureRewardMsg_7_5 msg = new AdventureRewardMsg_7_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        void Fun_7_6(INetData data)
        {
            AdventureSweepMsg_7_6 msg = new AdventureSweepMsg_7_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        public void CloseAdventureView()
        {
            AdventureView.Instance.CloseView();
        }

        /// <summary>
        /// The stage's map is entered for its fight: the opponent stands a few steps from the hero,
        /// as the rune fight stands its enemy (a figure of the record's name, sex, job, level and
        /// guild on the other camp, its pets from the record's snapshots, standing with the rune
        /// enemy's pets' hp). The record names no role and no hp: the opponent goes by its stage's id
        /// and has the hero's hp.
        /// </summary>
        public void StartFight()
        {
            PAdventureInfo info = AdventureMode.Instance.FightInfo;
            PlayerVo playerVo = new PlayerVo();
            playerVo.Id = info.adventureId;
            playerVo.mapId = MeVo.instance.mapId;
            playerVo.Name = info.name;
            playerVo.sex = info.sex;
            playerVo.job = info.job;
            playerVo.Level = info.level;
            playerVo.guildName = info.guildName;
            playerVo.Hp = MeVo.instance.Hp;
            playerVo.CurHp = playerVo.Hp;
            playerVo.X = MeVo.instance.X + 3f;
            playerVo.Y = MeVo.instance.Y;
            playerVo.titleList = new List<uint>();
            playerVo.WeaponId = MeVo.instance.WeaponId;
            playerVo.fightCamp = (byte)(MeVo.instance.fightCamp + 2);
            playerVo.ModelLoadCallBack = display => ((PlayerDisplay)display).ResetAllPet();
            foreach (PTrumpSetSnapshot trump in info.trumps)
            {
                // a snapshot names no pet: the pet stands by its kind's id
                TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(trump.petSnapshot);
                trumpVo.Id = trump.petSnapshot.trumpId;
                trumpVo.Hp += 50000UL;
                trumpVo.CurHp = trumpVo.Hp;
                playerVo.AddLingBaoVO(trumpVo);
            }
            PlayerMgr.instance.addPlayer(playerVo);
        }

        public void OneHeroDeath(PlayerDisplay display)
        {
            if (display == null || AdventureMode.Instance.AdventureState != 1)
            {
                return;
            }
            AdventureMode.Instance.ApplyAdventureResult(display == AppMap.Instance.me ? (byte)0 : (byte)1);
        }
    }
}
