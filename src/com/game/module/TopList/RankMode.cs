/*
 * Stores leaderboard messages by rank type, plus opening-server activity timers, and calls
 * DataUpdate after each change so views can refresh. Rank messages sit in a 100-slot array at
 * index type minus one, so type 1 uses slot 0 and PET (21) uses slot 20. OpenServerActivity
 * rebuilds the activity lists and end times from a server message, and CountdownTime, GetTime and
 * IsShow read them back. RankRobTips shows a notice about a title.
 */
using System.Collections.Generic;
using com.game.vo;
using Proto;
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;

namespace Com.Game.Module.TopList{
    class RankMode : BaseMode<RankMode>
    {
        /// <summary>
        /// Rank type codes used as keys for SetRankInfo and GetRankInfo; each must be in 1 to 100
        /// to fit the array.
        /// </summary>
        public const int LEVEL = 1;
        public const int FIGHT = 2;
        public const int GOLD = 3;
        public const int BATTLE = 4;
        public const int CHARM = 5;
        public const int COPY = 6;
        public const int streng = 7;		//强化
        public const int maid = 8;			//女侍
        public const int mount = 9;		//坐骑
        public const int relic = 10;		//神器
        public const int wing = 11;		//羽翼
        public const int fightAwake = 12;	//战灵
        public const int spirit = 13;		//元神

        public const int PET = 21;
        public const int GUILD = 31;

        public const int FLOWER_SEND = 81;
        public const int FLOWER_RECEIVE = 82;

        public const int REDPACKET = 83;
        public const int SEQKILL = 84;

        /// <summary>
        /// DataUpdate code sent after opening-server activity data changes, kept apart from the
        /// rank type codes.
        /// </summary>
        public const int UPDATE_SERVER_ACTIVITY = 110;

        RankInfoMsg_20_1[] rankInfoList;

        /// <summary>
        /// Absolute Time.time end moments indexed by activity key modulo 100; for example, key 21
        /// with value 3600 received at time 50 stores 3650 in slot 21.
        /// </summary>
        float[] EndTime;
        /// <summary>
        /// Key and value pairs exactly as received, searched by GetTime.
        /// </summary>
        List<PKeyValue> endTime;
        bool _isShow;
        /// <summary>
        /// Maps each received activity key to the config rows whose type equals that key.
        /// </summary>
        public Dictionary<uint, List<SysListActivityVo>> acitivitysDictionary;

        public RankMode()
        {
            rankInfoList = new RankInfoMsg_20_1[100];
            EndTime = new float[rankInfoList.Length];

            endTime = new List<PKeyValue>();

            acitivitysDictionary = new Dictionary<uint, List<SysListActivityVo>>();
        }
        public void RankRobTips(TitleRobTipsMsg_42_4 msg)
        {
            string content = string.Empty;
            SysTitleVo title=new SysTitleVo();
            // The title comes from config by msg.titleId; only message types 1 and 2 show a
            // notice, each with its own phrases around the colored name and title.
            title = BaseDataMgr.instance.GetDataById<SysTitleVo>(msg.titleId);
            if (msg.type == 1)
            {

                content = LanguageManager.GetWord("RankMode_100") + string.Format("[1aba00]{0}[-]", msg.name) + LanguageManager.GetWord("RankMode_200") + string.Format("[ee0001]{0}[-]", title.name);
                MessageManager.Show(content, MessageManager.ShowType.NORMAL, 0);

            }
            else if (msg.type == 2)
            {
                 content =LanguageManager.GetWord("RankMode_300") + string.Format("[1aba00]{0}[-]", msg.name) + LanguageManager.GetWord("RankMode_400") + string.Format("[ee0001]{0}[-]", title.name);
                MessageManager.Show(content, MessageManager.ShowType.NORMAL, 0);
            }
		}

        public void SetRankInfo(int type, RankInfoMsg_20_1 rankInfo)
        {
            // Replaces the slot at type minus one, then notifies listeners with the type itself.
            rankInfoList[type - 1] = rankInfo;
            DataUpdate(type);
        }

        public float CountdownTime(byte type)
        {
            // Seconds left until the stored end moment, negative once it has passed; indexes
            // EndTime by type directly, with no modulo.
            return EndTime[type] - Time.time;
        }

        public uint GetTime(int type)
        {
            // Linear search returning the first matching key's raw value, which is the value from
            // the message rather than the time remaining; an unknown type gives 0.
            foreach (var t in endTime)
            {
                if (t.key == type)
                {
                    return t.val;
                }
            }
            return 0;
        }

        public bool IsShow
        {
            get { return _isShow; }
            private set { _isShow = value; }
        }

        public void OpenServerActivity(RankOpenServerActivityMsg_20_2 msg)
        {
            // Both collections are rebuilt from scratch, so keys missing from this message drop
            // out.
            acitivitysDictionary.Clear();
            endTime.Clear();
            foreach (PKeyValue pk in msg.list)
            {
                // A repeated key adds one list, its later end time overwrites the earlier one, and
                // both pairs stay in endTime.
                if (!acitivitysDictionary.ContainsKey(pk.key))
                {
                    acitivitysDictionary.Add(pk.key, new List<SysListActivityVo>());
                }
                EndTime[pk.key % 100] = pk.val + Time.time;
                endTime.Add(pk);
            }
            var dic = BaseDataMgr.instance.GetDicByType<SysListActivityVo>();
            // Only config rows whose type matches a received key are collected.
            foreach (SysListActivityVo vo in dic.Values)
            {
                if (acitivitysDictionary.ContainsKey((uint)vo.type))
                {
                    acitivitysDictionary[(uint)vo.type].Add(vo);
                }
            }

            // Shown only when the latest message carried at least one activity.
            IsShow = msg.list.Count > 0;
            DataUpdate(UPDATE_SERVER_ACTIVITY);
        }

        public RankInfoMsg_20_1 GetRankInfo(ushort type)
        {
            // Type must be in 1 to 100; a slot never set returns null.
            return rankInfoList[type - 1];
        }
    }
}
