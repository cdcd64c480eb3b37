/*
 * Holds the KingWar client state. Each Update method stores the message it is given (by reference,
 * not copied) and then raises DataUpdate with its own constant, which the KingWar views filter on.
 * The grade-name table is built lazily from SysKingwarRank. Cheer and live-ranking updates come
 * either as a full list or as one changed entry.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The tournament's state on the client: the stage, the player's qualifying and finals standing,
    /// the rankings, the finals' result and champion. Each update raises DataUpdate with the module 65
    /// action number it came from (1 stage, 2 qualifying info, 3 ranking, 4 cross ranking, 5 matching,
    /// 6 match cancelled, 7 opponent found, 11 grade change, 12 finals info, 13 finals ranking,
    /// 14 live fight ranking, 17 cheers, 19 finals result, 20 top three, 21 champion).
    /// </summary>
    public class KingWarMode : BaseMode<KingWarMode>
    {
        public const int UPDATE_STATE = 1;
        public const int UPDATE_PRIMARY_INFO = 2;
        public const int UPDATE_PRIMARY_RANK = 3;
        public const int UPDATE_CROSS_RANK = 4;
        public const int UPDATE_MATCH = 5;
        public const int UPDATE_MATCH_CANCEL = 6;
        public const int UPDATE_MATCH_OK = 7;
        public const int UPDATE_PHASE_UP = 11;
        public const int UPDATE_FINALS_INFO = 12;
        public const int UPDATE_FINALS_RANK = 13;
        public const int UPDATE_FIGHT_INFO = 14;
        public const int UPDATE_CHEER = 17;
        public const int UPDATE_FINAL_RESULT = 19;
        public const int UPDATE_TOP3 = 20;
        public const int UPDATE_TOP_ROLE = 21;

        /// <summary>
        /// Built on first read of PhaseNameDic and never rebuilt.
        /// </summary>
        private Dictionary<byte, string> phaseNameDic;
        /// <summary>
        /// Ids of the cheered roles, without duplicates.
        /// </summary>
        private readonly List<ulong> cheerRoles = new List<ulong>();

        public KingWarState state { get; private set; }
        public KingWarQualifyInfoMsg_65_2 MyPrimaryInfo = new KingWarQualifyInfoMsg_65_2();
        public KingWarQualifyRankMsg_65_3 PrimaryRankInfo = new KingWarQualifyRankMsg_65_3();
        public KingWarCrossQualifyRankMsg_65_4 CrossRankInfo = new KingWarCrossQualifyRankMsg_65_4();
        public KingWarPhaseChangeMsg_65_11 PhaseChangeInfo;
        public KingWarFinalInfoMsg_65_12 FinalsInfo = new KingWarFinalInfoMsg_65_12();
        public KingWarFinalRankMsg_65_13 FinalsRankInfo = new KingWarFinalRankMsg_65_13();
        /// <summary>
        /// The live finals ranking. UpdateFightInfo either replaces it whole or patches one role's
        /// row.
        /// </summary>
        public List<PKwFinalRank> FightRankList = new List<PKwFinalRank>();
        public KingWarFinalResultMsg_65_19 FinalsResult = new KingWarFinalResultMsg_65_19();
        public KingWarFinalTopMsg_65_20 FinalsTop3 = new KingWarFinalTopMsg_65_20();
        /// <summary>
        /// Set both by the finals result (its first server role) and by UpdateTopRole; the later
        /// call wins.
        /// </summary>
        public PKwFinalRole TopRole;

        public byte EnemyJob { get; private set; }
        public string EnemyName { get; private set; }
        /// <summary>
        /// True from a match request until it is cancelled. A found opponent does not clear it.
        /// </summary>
        public bool NeedWaiting { get; set; }
        public bool AutoMatchNext;

        /// <summary>Grade names by phase, from the qualifying grade table.</summary>
        public Dictionary<byte, string> PhaseNameDic
        {
            get
            {
                // The first read fills the dictionary from the grade table; later changes to that
                // table are not seen.
                if (phaseNameDic == null)
                {
                    phaseNameDic = new Dictionary<byte, string>();
                    foreach (KeyValuePair<uint, object> pair in BaseDataMgr.instance.GetDicByType<SysKingwarRank>())
                    {
                        // The uint key is narrowed to byte, so keys above 255 wrap: 256 lands on 0
                        // and overwrites it.
                        phaseNameDic[(byte)pair.Key] = ((SysKingwarRank)pair.Value).name;
                    }
                }
                return phaseNameDic;
            }
        }

        public void UpdateState(byte state)
        {
            this.state = (KingWarState)state;
            // ExperienceMode's button 122 is switched on only in the ranking and finals states,
            // and off in every other state.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(122, this.state == KingWarState.ranking || this.state == KingWarState.finals);
            DataUpdate(UPDATE_STATE);
        }

        public void UpdatePrimaryInfo(KingWarQualifyInfoMsg_65_2 msg)
        {
            MyPrimaryInfo = msg;
            DataUpdate(UPDATE_PRIMARY_INFO);
        }

        /// <summary>
        /// This overload takes the 65_3 message, so despite its name it fills PrimaryRankInfo and
        /// raises UPDATE_PRIMARY_RANK. The call is chosen by the message type.
        /// </summary>
        public void UpdateCrossRankInfo(KingWarQualifyRankMsg_65_3 msg)
        {
            PrimaryRankInfo = msg;
            DataUpdate(UPDATE_PRIMARY_RANK);
        }

        public void UpdateCrossRankInfo(KingWarCrossQualifyRankMsg_65_4 msg)
        {
            CrossRankInfo = msg;
            DataUpdate(UPDATE_CROSS_RANK);
        }

        public void UpdateMatch()
        {
            NeedWaiting = true;
            DataUpdate(UPDATE_MATCH);
        }

        public void UpdateCancelMatch()
        {
            NeedWaiting = false;
            DataUpdate(UPDATE_MATCH_CANCEL);
        }

        /// <summary>
        /// Stores only the opponent; NeedWaiting keeps its value.
        /// </summary>
        public void UpdateMathOk(byte job, string name)
        {
            EnemyJob = job;
            EnemyName = name;
            DataUpdate(UPDATE_MATCH_OK);
        }

        public void UpdateKingWarUpInfo(KingWarPhaseChangeMsg_65_11 msg)
        {
            PhaseChangeInfo = msg;
            DataUpdate(UPDATE_PHASE_UP);
        }

        public void UpdateFinalsInfo(KingWarFinalInfoMsg_65_12 msg)
        {
            FinalsInfo = msg;
            DataUpdate(UPDATE_FINALS_INFO);
        }

        public void UpdateFinalsRankInfo(KingWarFinalRankMsg_65_13 msg)
        {
            FinalsRankInfo = msg;
            DataUpdate(UPDATE_FINALS_RANK);
        }

        /// <summary>The live ranking of the finals fight arrives whole.</summary>
        public void UpdateFightInfo(KingWarRealRecordMsg_65_14 msg)
        {
            // The message's list becomes the ranking itself, so any later change to that list
            // shows here too.
            FightRankList = msg.list;
            DataUpdate(UPDATE_FIGHT_INFO);
        }

        /// <summary>One row of the live ranking changes: the row of the same role is replaced, or the row is added.</summary>
        public void UpdateFightInfo(KingWarRecordUpdateMsg_65_15 msg)
        {
            // Rows are matched by roleId. A replaced row keeps its place and a new one goes to the
            // end; nothing is re-sorted.
            int index = FightRankList.FindIndex(r => r.roleId == msg.record.roleId);
            if (index >= 0)
            {
                FightRankList[index] = msg.record;
            }
            else
            {
                FightRankList.Add(msg.record);
            }
            DataUpdate(UPDATE_FIGHT_INFO);
        }

        public void UpdataCheerInfo(KingWarEncourageInfoMsg_65_17 msg)
        {
            // The full list replaces the old one. Clearing first drops roles that are no longer
            // cheered.
            cheerRoles.Clear();
            cheerRoles.AddRange(msg.list);
            DataUpdate(UPDATE_CHEER);
        }

        public void UpdataCheerInfo(KingWarUpdateEncourageMsg_65_18 msg)
        {
            // A role already cheered is not added twice, yet UPDATE_CHEER is raised either way.
            if (!cheerRoles.Contains(msg.roleId))
            {
                cheerRoles.Add(msg.roleId);
            }
            DataUpdate(UPDATE_CHEER);
        }

        /// <summary>Flowers given to a cheered role count double charm.</summary>
        public bool isDoubleCharm(ulong roleId)
        {
            // A plain list lookup, so the cost grows with the number of cheered roles.
            return cheerRoles.Contains(roleId);
        }

        public void UpdateFinalResult(KingWarFinalResultMsg_65_19 msg)
        {
            FinalsResult = msg;
            // An empty role list leaves TopRole as it was.
            if (msg.serverRoles.Count > 0)
            {
                TopRole = msg.serverRoles[0].role;
            }
            DataUpdate(UPDATE_FINAL_RESULT);
        }

        public void UpdateFinalsTop3(KingWarFinalTopMsg_65_20 msg)
        {
            FinalsTop3 = msg;
            DataUpdate(UPDATE_TOP3);
        }

        public void UpdateTopRole(PKwFinalRole role)
        {
            TopRole = role;
            DataUpdate(UPDATE_TOP_ROLE);
        }

        /// <summary>The finalist the result alert shows: the server's first placed one, or null before the finals end.</summary>
        public PKwRankRole GetKingWarResultTipsRole()
        {
            // Reads the same first server role that UpdateFinalResult copies into TopRole.
            return FinalsResult.serverRoles.Count > 0 ? FinalsResult.serverRoles[0] : null;
        }
    }
}
