/*
 * Holds personal slay state fed by GuildPersonalSlayControl and tells listeners what changed
 * through DataUpdate with one of the static type codes. UpdateSalyInfo replaces the counters,
 * merges reward ids and keeps the whole message as ShowInfo. Later replies adjust these fields
 * locally: an attack lowers the remaining times and boss hp, while buying, strengthening and
 * reviving raise their counters. UpdateAttack reads ShowInfo, so an info message must arrive
 * before any attack reply.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;

namespace com.game.module.GuildSlay
{
    public class GuildPersonalSlayMode : BaseMode<GuildPersonalSlayMode>
    {
        public uint remainAttackTimes;
        public uint reviveTimes;
        public uint buyAttackTimes;
        public uint strenTimes;
        /// <summary>
        /// UpdateSalyInfo adds only ids not already held, UpdateGetReward appends without checking,
        /// and a revive clears the list.
        /// </summary>
        public List<uint> getIds = new List<uint>();
        public SlayInfoMsg_121_1 ShowInfo;
        public SlayAttackMsg_121_2 AttackInfo;
        /// <summary>
        /// Holds the hurt value of the latest attack reply.
        /// </summary>
        public uint preHp;
        /// <summary>
        /// Starts true and changes only when a guide message arrives.
        /// </summary>
        public bool m_IsGuide = true;

        /// <summary>
        /// Type codes passed to DataUpdate; listeners compare the received type against these.
        /// </summary>
        public static int UPDATE_PERSONAL_SALY_INFO = 1;
        public static int ATTACK_RETURN = 2;
        public static int ATTACK_DOUBLE_RETURN = 3;
        public static int RESULT_RETURN = 4;
        public static int REWARD_RETURN = 5;
        public static int UPDATE_BOSS = 6;
        public static int UPDATE_ATTACK_TIMES = 7;
        public static int UPDATE_BOSS_DEAD_RETURN = 8;
        public static int UPDATE_BOSS_MODEL = 9;
        public static int UPDATE_GUIDE_TYPE = 10;

        public void UpdateSalyInfo(SlayInfoMsg_121_1 msg)
        {
            remainAttackTimes = msg.remainAttackTimes;
            reviveTimes = msg.reviveTimes;
            buyAttackTimes = msg.buyAttackTimes;
            strenTimes = msg.strenTimes;
            // Merges rather than replaces, so ids already held stay even when the new message
            // omits them.
            for (int i = 0; i < msg.getIds.Count; i++)
            {
                if (!getIds.Contains(msg.getIds[i]))
                {
                    getIds.Add(msg.getIds[i]);
                }
            }
            // UPDATE_BOSS_MODEL is raised before ShowInfo is replaced, so its listeners still see
            // the previous info.
            if (msg.hp != 0u)
            {
                DataUpdate(UPDATE_BOSS_MODEL);
            }
            ShowInfo = msg;
            DataUpdate(UPDATE_PERSONAL_SALY_INFO);
        }

        public void UpdateAttack(SlayAttackMsg_121_2 msg)
        {
            AttackInfo = msg;
            preHp = msg.hurt;
            remainAttackTimes = remainAttackTimes - 1u;
            // Clamps at zero instead of letting the uint wrap: hp 100 with hurt 150 gives 0.
            if (ShowInfo.hp > msg.hurt)
            {
                ShowInfo.hp = ShowInfo.hp - msg.hurt;
            }
            else
            {
                ShowInfo.hp = 0u;
            }
            // A kill raises only UPDATE_BOSS_DEAD_RETURN and returns before ATTACK_RETURN.
            if (ShowInfo.hp == 0u)
            {
                DataUpdate(UPDATE_BOSS_DEAD_RETURN);
                return;
            }
            DataUpdate(ATTACK_RETURN);
        }

        public void UpdateAddTime(SlayBuyAttackTimesMsg_121_3 msg)
        {
            remainAttackTimes = msg.remainAttackTimes;
            buyAttackTimes = buyAttackTimes + 1u;
            DataUpdate(UPDATE_ATTACK_TIMES);
        }

        public void UpdateDoubleAttack()
        {
            strenTimes = strenTimes + 1u;
            DataUpdate(ATTACK_DOUBLE_RETURN);
        }

        public void UpdateReciveBoss()
        {
            // Clearing the ids means rewards for the revived boss start unclaimed.
            getIds.Clear();
            reviveTimes = reviveTimes + 1u;
            DataUpdate(UPDATE_BOSS);
        }

        public void UpdateGetReward(uint id)
        {
            getIds.Add(id);
            DataUpdate(REWARD_RETURN);
        }

        public void UpdateGuide(byte v)
        {
            // Only a value of exactly 1 turns the guide on.
            m_IsGuide = v == 1;
            DataUpdate(UPDATE_GUIDE_TYPE);
        }
    }
}
