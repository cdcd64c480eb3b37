using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// Adventure (expedition) state: the stages with their opponents, the tries left, the reset
    /// price, the hero's carried hp, the level the chest gold is counted at, and whether sweeping
    /// is allowed. The views of AdventureView read it; its changes are pushed to
    /// AdventureMainView. The Apply* requests go to the server (module 7), whose answers
    /// AdventureControl brings here.
    /// </summary>
    public class AdventureMode : BaseMode<AdventureMode>
    {
        public List<PAdventureInfo> Adventures = new List<PAdventureInfo>();
        public byte RestTimes;
        public uint Price;
        public uint CurHp;
        public int OldLevel = 1;
        public bool CanMopUp;
        /// <summary>
        /// 1 while a stage fight is asked, entered and fought, 2 while the tries are used up; 0 otherwise.
        /// </summary>
        public int AdventureState;
        /// <summary>
        /// The stage whose fight was asked: its opponent stands on the stage's map.
        /// </summary>
        public PAdventureInfo FightInfo;
        public uint RemainTime;

        public void SetInfo(List<PAdventureInfo> adventures, byte restTimes, uint price, uint curHp, uint remainTime)
        {
            Adventures = adventures;
            RestTimes = restTimes;
            Price = price;
            CurHp = curHp;
            RemainTime = remainTime;
            CanMopUp = adventures.Exists(a => a.status == (byte)ENAdventureStatus.ADVENTURE_STATUS_DONE_REWARD);
            // a list that comes with the window closed (the player left it) waits here for its opening
            if (AdventureMainView.Instance.IsOpened)
            {
                AdventureMainView.Instance.UpdteRestTimes(RestTimes);
                AdventureMainView.Instance.UpdateRemainTimeValue(RemainTime);
                AdventureMainView.Instance.UpdateHp();
                AdventureMainView.Instance.UpdateAdventures(Adventures);
            }
        }

        public void ApplyAdventureInfo()
        {
            AppNet.gameNet.send(Module_7.write_7_1());
        }

        public void ApplyAdventureReset()
        {
            if (RestTimes == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AdventureInfoView_300"));
                return;
            }
            AppNet.gameNet.send(Module_7.write_7_2());
        }

        public void ApplyAdventureDo(int adventureId)
        {
            AdventureState = RestTimes > 0 ? 1 : 2;
            if (AdventureState == 1)
            {
                FightInfo = Adventures.Find(a => a.adventureId == adventureId);
                AppNet.gameNet.send(Module_7.write_7_3((uint)adventureId));
            }
        }

        /// <summary>
        /// The fight is over: 1 won, 0 lost, with the hp the hero carries on.
        /// </summary>
        public void ApplyAdventureResult(byte result)
        {
            AdventureState = 0;
            AppNet.gameNet.send(Module_7.write_7_4(FightInfo.adventureId, result, (uint)MeVo.instance.CurHp));
        }

        public void ApplyAdventureReward(uint adventureId)
        {
            AppNet.gameNet.send(Module_7.write_7_5(adventureId));
        }

        /// <summary>
        /// Type 0 sweeps the current stage, 1 every stage left.
        /// </summary>
        public void Sweep(byte type)
        {
            AppNet.gameNet.send(Module_7.write_7_6(type));
        }
    }
}
