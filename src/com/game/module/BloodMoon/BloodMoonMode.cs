/*
 * Keeps the client-side state of the current blood moon task and decides when to pop the blood
 * moon notice on entering a map. UpdateTaskInfo copies the task id, state and progress count from
 * the server message, then raises UPDATE_TASK_INFO through DataUpdate so listeners such as
 * BloodMoonView refresh. ShowBuff checks the module's open state, the buff tip flag and the
 * current map's pk_drop entry, then uses MapDic as a per-map cooldown so the notice opens at most
 * once per CdTime seconds for each map.
 */
using Proto;
using System.Collections.Generic;
using Com.Game.Module.Buff;
using Com.Game.Module.Chat;
using com.game;
using com.game.module.test;
using com.game.module.SystemData;
using UnityEngine;

namespace Com.Game.Module.BloodMoon
{
    public class BloodMoonMode : BaseMode<BloodMoonMode>
    {
        public readonly byte UPDATE_TASK_INFO = 1;

        public byte NowTask = 0x00;
        public byte NowState = 0x00;
        public byte NowNum = 0x00;
        public bool ShowRedPoint = false;
        public float XueYueEndTime = 0;
        public bool isShowXueyue = false;
        /// <summary>
        /// Map id to the server timestamp before which ShowBuff will not reopen the notice for that
        /// map.
        /// </summary>
        public Dictionary<int, int> MapDic = new Dictionary<int, int>();
        /// <summary>
        /// Cooldown in seconds, added to ServerTime's timestamp.
        /// </summary>
        private int CdTime = 900;
        public bool isShowICon
        {
            get
            {
                if (NowTask == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// True only while the task is in state 1, the same state in which BloodMoonView shows the
        /// Get button.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NowState == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public void ShowBuff()
        {
            if (OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.moduleID.Promote_bloodmoon_thrill, false) == false)
            {
                return;
            }
            // Only maps whose first pk_drop entry is nonzero trigger the notice.
            if (Singleton<BuffMode>.Instance.isNotTips == false && MapParser.Instance.MapVo.pk_drop != null && MapParser.Instance.MapVo.pk_drop[0] != 0)
            {
                int mapId = (int)MapParser.Instance.MapId;
                if (MapDic.ContainsKey(mapId))
                {
                    // Example: a first show at timestamp 1000 stores 1900; entering again at 1900
                    // or later reopens the notice and stores 2800.
                    if (ServerTime.Instance.Timestamp >= MapDic[mapId])
                    {
                        MapDic[mapId] = ServerTime.Instance.Timestamp + CdTime;
                        Singleton<XueYueMessageView>.Instance.OpenView();
                    }
                }
                else
                {
                    MapDic.Add(mapId, ServerTime.Instance.Timestamp + CdTime);
                    Singleton<XueYueMessageView>.Instance.OpenView();
                }
            }
        }
        public void UpdateTaskInfo(GiftBloodmoonInfoMsg_29_73 msg)
        {
            NowTask = msg.id;
            NowState = msg.state;
            NowNum = msg.num;
            DataUpdate(UPDATE_TASK_INFO);
        }
    }
}
