/*
 * Tracks the open state of several timed activities and the resource-rob draw data, driven by
 * server messages, and pushes changes to listeners. Server handlers set raw flags, and each public
 * Is...Open getter also requires the level gate for that activity's id to pass. Open-state changes
 * reach ExperienceMode as a button update event followed by a direct button refresh, both keyed by
 * the same ids. Info, draw, item-state and crystal updates are broadcast with DataUpdate codes 0
 * to 3, matching the UPDATE_ constants. UpdateInfo has to run before UpdateDraw or HasAllItem,
 * since both read InfoVo.
 */
namespace com.game.module.ResourceFight
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Experience;
    using com.game.module.test;
    using com.game.vo;
    using Proto;
    using System.Collections.Generic;

    internal class ResourceFightMode : BaseMode<ResourceFightMode>
    {
        /// <summary>
        /// Raw server flags; the getters below AND each one with
        /// OpenLevelLimitManager.CheckOpenState for its activity id.
        /// </summary>
        private bool _IsResoureRobOpen;
        private bool _IsTreasureRobOpen;
        private bool _IsCrystalOpen;
        private bool isSkyDropItemOpen;
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_DRAW = 1;
        public const byte UPDATE_STATE = 2;
        public const byte UPDATE_CRYSTAL = 3;
        /// <summary>
        /// Remaining draws, set by UpdateInfo and UpdateDraw and read by HasCount.
        /// </summary>
        private byte count;
        public DrawType drawType;
        public byte CrystalCount;
        private byte leftTime;
        private PCustomDataType.PResourceRob infoVo;
        private byte treasureRobID;
        /// <summary>
        /// Makes this instance open the hint view at most once; OnReConnect does not reset it.
        /// </summary>
        private bool HasOpen;

        public bool IsResoureRobOpen
        {
            get
            {
                // True only when the server has opened the activity and the level check for id
                // 0xab also passes.
                return (this._IsResoureRobOpen && OpenLevelLimitManager.CheckOpenState(0xab, false));
            }
            private set
            {
                this._IsResoureRobOpen = value;
            }
        }

        public bool IsTreasureRobOpen
        {
            get
            {
                return (this._IsTreasureRobOpen && OpenLevelLimitManager.CheckOpenState(0xae, false));
            }
            private set
            {
                this._IsTreasureRobOpen = value;
            }
        }

        public bool IsCrystalOpen
        {
            get
            {
                return (this._IsCrystalOpen && OpenLevelLimitManager.CheckOpenState(0xb2, false));
            }
            private set
            {
                this._IsCrystalOpen = value;
            }
        }

        public bool IsSkyDropItemOpen
        {
            get
            {
                return (this.isSkyDropItemOpen && OpenLevelLimitManager.CheckOpenState(0xb3, false));
            }
            private set
            {
                this.isSkyDropItemOpen = value;
            }
        }

        public byte LeftTime
        {
            get
            {
                return this.leftTime;
            }
            private set
            {
                this.leftTime = value;
            }
        }

        public PCustomDataType.PResourceRob InfoVo
        {
            get
            {
                return this.infoVo;
            }
            private set
            {
                this.infoVo = value;
            }
        }

        internal void UpdateInfo(List<PCustomDataType.PResourceRob> list)
        {
            // Only the first element is used, so an empty list throws.
            this.InfoVo = list[0];
            this.count = this.InfoVo.count;
            base.DataUpdate(0);
        }

        public bool HasCrystalCount()
        {
            return (this.CrystalCount > 0);
        }

        internal void UpdateDraw(List<PCustomDataType.PGoodsSimple> list, byte count)
        {
            this.count = count;
            // For resource draws, each needed resource with a positive num drops by one and never
            // goes below zero, so nums 2, 0, 1 become 1, 0, 0; Money draws leave them unchanged.
            if (this.drawType == DrawType.Resource)
            {
                foreach (PCustomDataType.PResourceRobItem item in this.InfoVo.needResource)
                {
                    if (item.num > 0)
                    {
                        item.num -= 1;
                    }
                }
            }
            base.DataUpdateWithParam(1, list);
        }

        public bool HasCount()
        {
            return (this.count > 0);
        }

        public bool HasAllItem()
        {
            // True when no needed resource has num at or below zero, which includes an empty
            // needResource list.
            return (this.InfoVo.needResource.Find(e => e.num <= 0) == null);
        }

        public byte TreasureRobID
        {
            get
            {
                return this.treasureRobID;
            }
            private set
            {
                this.treasureRobID = value;
            }
        }

        public void OnResourceRobStart(ResourceRobStartMsg_80_10 msg)
        {
            // Type 1 is the resource rob; any other value is handled as the treasure rob.
            if (msg.type == 1)
            {
                this.IsResoureRobOpen = true;
                this.UpdateActBtnState(0xab, this.IsResoureRobOpen);
            }
            else
            {
                this.IsTreasureRobOpen = true;
                // The id is recorded only on start, and stop leaves it in place.
                this.TreasureRobID = msg.id;
                this.UpdateActBtnState(0xae, this.IsTreasureRobOpen);
            }
        }

        public void OnResourceRobStop(ResourceRobStopMsg_80_11 msg)
        {
            if (msg.type == 1)
            {
                this.IsResoureRobOpen = false;
                this.UpdateActBtnState(0xab, false);
            }
            else
            {
                this.IsTreasureRobOpen = false;
                this.UpdateActBtnState(0xae, false);
            }
        }

        public void OnCrystalOpen(ResourceRobCrystalDoubleMsg_80_7 msg)
        {
            // State 1 opens the activity; any other value closes it.
            this.IsCrystalOpen = msg.state == 1;
            if (this.IsCrystalOpen)
            {
                SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(0xb2);
                // Until the first sign-in display has happened, the activity data goes to
                // ExperienceMode; after that, the hint view opens only if it isn't already open
                // and this instance hasn't opened it before.
                if (!Singleton<ExperienceMode>.Instance.isFirstSignInShow)
                {
                    Singleton<ExperienceMode>.Instance.SetActivityShow(vo);
                }
                else if (!Singleton<ActivityOpenHintView>.Instance.IsOpened && !this.HasOpen)
                {
                    Singleton<ActivityOpenHintView>.Instance.OpenTheView(vo);
                    this.HasOpen = true;
                }
            }
            // Passes the gated getter, so the button stays hidden when the level check fails even
            // though the server opened the activity.
            this.UpdateActBtnState(0xb2, this.IsCrystalOpen);
        }

        public void OnResourceRobItemState(ResourceRobItemStateMsg_80_4 msg)
        {
            // Only the first entry of msg.state is forwarded to listeners.
            base.DataUpdateWithParam(2, msg.state[0]);
        }

        public void OnCrystal(ResourceRobCrystalCountMsg_80_6 msg)
        {
            this.CrystalCount = msg.count;
            base.DataUpdateWithParam(3, msg.count);
        }

        private void UpdateActBtnState(int type, bool isShow)
        {
            // Sends the update event to ExperienceMode listeners and then refreshes the button
            // directly.
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(type, isShow));
            Singleton<ExperienceMode>.Instance.UpdateActBtn(type, isShow);
        }

        /// <summary>
        /// Clears only the three raw flags and sends nothing to ExperienceMode; the sky-drop flag,
        /// counts and HasOpen keep their values.
        /// </summary>
        public void OnReConnect()
        {
            this._IsResoureRobOpen = false;
            this._IsCrystalOpen = false;
            this._IsTreasureRobOpen = false;
        }

        internal void UpdateSkyDropItem(byte state)
        {
            // Writes the field directly, then reports the gated getter value, so the level check
            // for 0xb3 still applies.
            this.isSkyDropItemOpen = state == 1;
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(0xb3, this.IsSkyDropItemOpen));
            Singleton<ExperienceMode>.Instance.UpdateActBtn(0xb3, this.IsSkyDropItemOpen);
        }

        /// <summary>
        /// The caller sets drawType before UpdateDraw, which uses it to decide whether needed
        /// resources are consumed.
        /// </summary>
        public enum DrawType
        {
            Resource = 1,
            Money = 2
        }
    }
}
