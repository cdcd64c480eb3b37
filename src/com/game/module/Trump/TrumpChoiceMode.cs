/*
 * Resolves trump ids to trump data across three sources, which are searched in this order: the
 * player's own trumps in TrumpMode, a locally held rent list, and the other side's trumps in
 * LingBaoGroupMode for a group type. On top of that lookup it answers list questions, such as
 * whether a trump is present and how many trumps share a title. Replacing the rent list raises
 * update code 100 to listeners.
 */
namespace Com.Game.Module.Trump
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using XLua;

    [Hotfix]
    internal class TrumpChoiceMode : BaseMode<TrumpChoiceMode>
    {
        /// <summary>
        /// Update code raised by setRentList when listeners should be told.
        /// </summary>
        public const int updateRentList = 100;
        public const int updateCurActiveTrumps = 0x65;

        public TrumpChoiceMode()
        {
            this.rentList = new List<PTrump>();
        }

        /// <summary>
        /// With isTrumpId true, entries are config ids read straight from the trump table.
        /// Otherwise they are instance ids resolved through getPTrumpById, and unresolved ones are
        /// skipped. For example, three ids of which two have the title and count 2 give true.
        /// </summary>
        private bool checkTrumpListTitleEnough(List<uint> trumpList, int title, int count, bool isTrumpId, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
        {
            int matchCount = 0;
            for (int i = 0; i < trumpList.Count; i++)
            {
                if (isTrumpId)
                {
                    SysTrumpVo dataById = BaseDataMgr.instance.GetSysTrump(trumpList[i]);
                    if (dataById.title == title)
                    {
                        matchCount++;
                    }
                }
                else
                {
                    PTrump trump = this.getPTrumpById(trumpList[i], type);
                    if (trump != null)
                    {
                        SysTrumpVo vo2 = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
                        if ((vo2 != null) && (vo2.title == title))
                        {
                            matchCount++;
                        }
                    }
                }
            }
            if (matchCount >= count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For instance ids, each one is resolved with the NORMAL group type, and its trumpId is
        /// compared with the given config id.
        /// </summary>
        private bool checkTurmpListContains(List<uint> idList, uint trumpId, bool listIsTrumpId)
        {
            if (listIsTrumpId)
            {
                return (idList.IndexOf(trumpId) != -1);
            }
            for (int i = 0; i < idList.Count; i++)
            {
                PTrump trump = this.getPTrumpById(idList[i], TRUMP_GROUP_TYPE.NORMAL);
                if ((trump != null) && (trump.trumpId == trumpId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A group type missing from groupDic gives false without asking for the battle check.
        /// </summary>
        public bool checkGrounpListHaveTrump(TRUMP_GROUP_TYPE type, uint id)
        {
            if (LingBaoGroupMode.Instance.groupDic.ContainsKey(type))
            {
                return LingBaoGroupMode.Instance.CheckIsInBattle(id, type);
            }
            return false;
        }

        public void defTrumpSetSuccesd()
        {
            base.DataUpdate(4);
        }

        /// <summary>
        /// Returns null whatever the arguments are.
        /// </summary>
        public List<SysTrumpSuit> getActiveSuits(List<uint> idList, bool isTrumpId = false, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
        {
            return null;
        }

        /// <summary>
        /// The first source that finds the id wins: owned trumps first, then rented ones, then the
        /// other side's group. The type argument only affects the last step.
        /// </summary>
        public PTrump getPTrumpById(uint id, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
        {
            TrumpVo trumpById = TrumpMode.Instance.GetTrumpById(id);
            if (trumpById != null)
            {
                return trumpById.pTrump;
            }
            PTrump rentPTrumpById = this.getRentPTrumpById(id);
            if (rentPTrumpById != null)
            {
                return rentPTrumpById;
            }
            return LingBaoGroupMode.Instance.getTheirTrump(type, id);
        }

        public PTrump getPTrupFromRentList(uint id)
        {
            for (int i = 0; i < this.rentList.Count; i++)
            {
                if (this.rentList[i].id == id)
                {
                    return this.rentList[i];
                }
            }
            return null;
        }

        public PTrump getRentPTrumpById(uint id)
        {
            return this.findPTrumpById(id, this.rentList);
        }

        /// <summary>
        /// Owned trumps come back as their existing TrumpVo. A rented trump or one from the other
        /// side is wrapped in a new TrumpVo built from its PTrump. The result is null if no source
        /// has the id.
        /// </summary>
        public TrumpVo getTrumpVoById(uint id, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
        {
            TrumpVo trumpById = TrumpMode.Instance.GetTrumpById(id);
            if (trumpById == null)
            {
                PTrump other = this.getRentPTrumpById(id);
                if (other == null)
                {
                    other = LingBaoGroupMode.Instance.getTheirTrump(type, id);
                }
                if (other != null)
                {
                    trumpById = TrumpLogic.CreateTrumpVo(other);
                }
            }
            return trumpById;
        }

        /// <summary>
        /// Keeps the list reference itself, so later changes the caller makes to that list show
        /// here. Pass needCallUpdate false to swap the list silently.
        /// </summary>
        public void setRentList(List<PTrump> list, bool needCallUpdate = true)
        {
            this.rentList = list;
            if (needCallUpdate)
            {
                base.DataUpdate(100);
            }
        }

        /// <summary>
        /// A linear search that returns the first entry with a matching id, or null if none
        /// matches.
        /// </summary>
        public PTrump findPTrumpById(uint id, List<PTrump> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == id)
                {
                    return list[i];
                }
            }
            return null;
        }

        public List<PTrump> rentList { get; private set; }
    }
}
