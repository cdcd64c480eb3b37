using com.game.module.test;
using com.game.vo;
using Proto;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>
    /// The cross team duel's state: the panel info, the duel's state, the matched teams and the
    /// running statistics; cross coins go to MeVo. Each update raises DataUpdate with a MODIFY_DATA_TYPE.
    /// </summary>
    public class CrossTeamDuelMode : BaseMode<CrossTeamDuelMode>
    {
        public enum MODIFY_DATA_TYPE
        {
            CTD_COIN_CHANGE = 1,
            DUEL_INFO,
            DUEL_STATE,
            MATCH_OK,
            MATCH_RESULT,
            STAT_RESULT
        }

        public MultiDuelInfoMsg_93_1 duelInfo = new MultiDuelInfoMsg_93_1();
        public MultiDuelStateMsg_93_3 duelState = new MultiDuelStateMsg_93_3();
        public MultiDuelMatchResultMsg_93_6 matchResult = new MultiDuelMatchResultMsg_93_6();
        public MultiDuelStatResultMsg_93_9 statResult = new MultiDuelStatResultMsg_93_9();
        public byte matchType;

        public void UpdateDuelInfo(MultiDuelInfoMsg_93_1 msg)
        {
            duelInfo = msg;
            UpdateCTDCoin(msg.crossCoin);
            DataUpdate((int)MODIFY_DATA_TYPE.DUEL_INFO);
        }

        public void UpdateCTDCoin(uint num)
        {
            MeVo.instance.ctdCoin = num;
            DataUpdate((int)MODIFY_DATA_TYPE.CTD_COIN_CHANGE);
        }

        public void UpdateDuelState(MultiDuelStateMsg_93_3 msg)
        {
            duelState = msg;
            DataUpdate((int)MODIFY_DATA_TYPE.DUEL_STATE);
        }

        /// <summary>The team copy's match answer for the duel's map (96203): the kind of match begun.</summary>
        public void UpdateMatchOK(byte type)
        {
            matchType = type;
            DataUpdate((int)MODIFY_DATA_TYPE.MATCH_OK);
        }

        /// <summary>The teams are matched: kept for the fight view and shown at once.</summary>
        public void UpdateMatchResult(MultiDuelMatchResultMsg_93_6 msg)
        {
            matchResult = msg;
            Singleton<CrossTeamDuelMatchOkView>.Instance.OpenView(msg);
            DataUpdate((int)MODIFY_DATA_TYPE.MATCH_RESULT);
        }

        public void OnMultiDuelStatResult(MultiDuelStatResultMsg_93_9 msg)
        {
            statResult = msg;
            DataUpdate((int)MODIFY_DATA_TYPE.STAT_RESULT);
        }
    }
}
