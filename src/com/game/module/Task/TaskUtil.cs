/*
 * Static helpers that turn a task's configuration and state into tracker text, list order and
 * automatic actions. Most paths start from a trace string that GetTraceInfo picks by task status.
 * It is split on dots into a kind tag, then map or target ids, then optional x and y coordinates,
 * and GetTaskDescribe, ShowFlyShoe, OnFlyToTask and OnTaskClick all branch on that tag. DoTask
 * keeps one coroutine running, which calls OnTaskClick to commit, open a panel, fly or walk
 * through DoMapMove, LocalMapMove and CrossMapMove. Transformation and escort spawning share the
 * _isChangingBody busy flag and a stored task or item array, which their load callbacks read
 * before movement resumes.
 */
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.TeamDungeon;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.effect;
using PCustomDataType;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace com.game.module.Task
{
    /// <summary>
    /// 任务公用类
    /// </summary>
    public class TaskUtil
    {
        /// <summary>
        /// DoTask skips one run of a task whose id equals this value (convoy tasks excepted) and
        /// then resets it to 0.
        /// </summary>
        public static uint ErrorTask = 0;
        /// <summary>
        /// 引导打开的任务
        /// </summary>
        public static List<string> UIGuideTaskList = new List<string>();
        public static TaskFlyVo taskFlyVo = null;
        /// <summary>
        /// 是否需要提交任务
        /// </summary>
        public static uint waitCommitTaskId = 0;

        /// <summary>
        /// Task that started the current transformation; ChangeBodyCallback passes it back to
        /// OnTaskClick so the click resumes once the model swap finishes.
        /// </summary>
        private static TaskVo _taskVo = null;
        /// <summary>
        /// 任务信息切换通知
        /// </summary>
        public static EventDelegate.Callback changeCallback;

        /// <summary>
        /// Keys are "type_subType" strings of tasks that show a numeric count; IsOnlyUpdateProgress
        /// and CheckProgress build their keys the same way, so both agree on which tasks have
        /// progress.
        /// </summary>
        public static List<string> taskProgressKey = new List<string>{ "13_117", "10_116" , "15_134" , "14_129" , "11_138" };

        /// <summary>
        /// 变身状态
        /// </summary>
        private static bool _isChangingBody = false;

        /// <summary>
        /// 任务参数
        /// </summary>
        private static string[] _items = null;
        /// <summary>
        /// 自动任务任务携程
        /// </summary>
        private static CoroutineTask task = null;
      public static bool m_IsNoAutoTask = false;
      /// <summary>
      /// Set from the task's type each time DoTask gets past its guards.
      /// </summary>
      public static TaskType m_CurrTask = TaskType.Main;

        /// <summary>
        /// 是否只更新任务进度
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static bool IsOnlyUpdateProgress(TaskVo vo)
        {
            // Returns true only when the task's key is listed and the count is still below the
            // target. For example, a type 13, subtype 117 task at Num 2 of Sum 5 gives true, and
            // at 5 of 5 gives false. A null task or missing config gives false.
            if (vo == null)
            {
                return false;
            }
            SysTask sysTask = vo.SysTaskVo;
            if (sysTask == null)
            {
                return false;
            }
            string key = sysTask.type + "_" + sysTask.subType;
            if (taskProgressKey.Contains(key))
            {
                return vo.Num < vo.Sum;
            }
            return false;
        }

        /// <summary>
        /// 任务系数，25级及以后使用
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        public static float GetExpRatio(TaskVo taskVo)
        {
            // Week tasks scale with player level and accept count: level 50 with taskAccept 1
            // gives (80 * 10) / 10 = 80. Main stays at 1, and types outside the square-root range
            // use the task's star value.
            float ratio = 1f;
            switch (taskVo.type)
            {
            case TaskType.Week:                         // 循环 = (玩家等级 + 30) * (接受任务人数 + 9) / 10;
                ratio = (MeVo.instance.Level + 30) * (taskVo.taskAccept + 9) / 10;
                break;
            default:
                // Week is caught by its own case first, so it never takes the square-root branch
                // even where it falls in this enum range.
                if (taskVo.type > TaskType.Main && taskVo.type <= TaskType.Reward)
                {
                    ratio = Mathf.Pow(MeVo.instance.Level, 0.5f);   // 奖惩 = sqrt(personLevel)
                }
                else if (taskVo.type == TaskType.Main)
                {
                    return 1f;                                      // 主线 = 1
                }
                else
                {
                    ratio = taskVo.star;                     // 支线 = 星级
                }
                break;
            }
            return ratio;
        }

        /// <summary>
        /// 绑定金币，25级及以后使用
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        public static float GetGoldRatio(TaskVo taskVo)
        {
            // Types from Week to Reward by enum order get 1 + level / 1000, so level 50 gives
            // 1.05; every other type gets 1.
            float ratio = (taskVo.type >= TaskType.Week && taskVo.type <= TaskType.Reward) ? (1f + MeVo.instance.Level / 1000f) : 1f;
            return ratio;
        }

        /// <summary>
        /// 获取任务描述
        /// </summary>
        /// <param name="taskVo"></param>
        /// <param name="Color_format_prefix"></param>
        /// <param name="Color_format_TaskDescribe"></param>
        /// <returns></returns>
        public static string GetTaskDescribe(TaskVo taskVo, string Color_format_prefix = null, string Color_format_TaskDescribe = null)
        {
            // The result is a status prefix from GetTracePrefix plus a part chosen by the trace
            // tag. Color_format_prefix wraps the prefix and Color_format_TaskDescribe wraps or
            // recolours the target part. Several subtypes return early with fixed text before the
            // trace is parsed at all.
            string result = string.Empty;
            string describe = GetTracePrefix(taskVo);
            if (Color_format_prefix != null)
            {
                describe = string.Format(Color_format_prefix, describe);
            }
            string traceInfo = GetTraceInfo(taskVo);
            string[] items = null;
            //1019，接取后的非追线任务
            if (taskVo.Statu == TaskStatu.StatuAccepted && taskVo.SysTaskVo.subType == 21)
            {
                // Accepted subtype 21 tasks show only their commit text, with no trace part.
                if (Color_format_prefix != null)
                {
                    return string.Format(Color_format_prefix, taskVo.SysTaskVo.com_text);
                }
                else
                {
                    return taskVo.SysTaskVo.com_text;
                }
            }
            //2016,住线对话任务
            if (taskVo.SysTaskVo.subType == 5)
            {
                //重置跑任务
                if (taskVo.Statu == TaskStatu.StatuFinished || taskVo.CanCommit)
                {
                    // Talk tasks hold a comma-separated list of traces, one per NPC visit, indexed
                    // by NpcTalkNum. Once the task is finished or committable, the index is reset
                    // to 0, so building the description also changes the task's state.
                    taskVo.NpcTalkNum = 0;
                }
                // For example, trace "n.1001.2001,n.1001.2002" with NpcTalkNum 1 yields the items
                // n, 1001 and 2002. NpcTalkNum has to stay below the number of segments or the
                // index throws.
                items = traceInfo.Split(',')[taskVo.NpcTalkNum].Split('.');
            }
            else//其他类型
            {
                if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 1)
                {
                    // For finished subtype 1 tasks, the item id is the second dot field of the
                    // trace.
                    string[] tempArr = traceInfo.Split('.');
                    SysItemVo _sysItemVo = BaseDataMgr.instance.getGoodsVo(uint.Parse(tempArr[1]));
                    return describe + string.Format(LanguageManager.GetWord("TaskUtil_600"), _sysItemVo.name);
                }
                if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 9)
                {
                    return describe + LanguageManager.GetWord("TaskUtil_1500");
                }
                if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 10)
                {
                    return describe + LanguageManager.GetWord("TaskUtil_1600");
                }
                if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 12)
                {
                    return describe + LanguageManager.GetWord("TaskUtil_1700");
                }
                if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 13)
                {
                    // The NPC name comes from the config's npcMid, parsed as an unsigned id.
                    SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                    return describe + string.Format(LanguageManager.GetWord("TaskUtil_1800"), npc.name);
                }
              if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 20)
              {
                // The collection config is looked up by the task id itself, not by a trace field.
                SysKillerCollectionVo killer = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(taskVo.TaskId);
                return describe + string.Format(LanguageManager.GetWord("TaskUtil_3700"), killer.goods_name);
              }
            if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 19)
            {
              // Only the first id in kill_monster is used, and an absent or unknown monster gives
              // an empty description. This branch starts from uncom_text rather than the status
              // prefix.
              int[] code = StringUtils.GetArrayStringToInt(taskVo.SysTaskVo.kill_monster);
              if (code.Length > 0)
              {
                uint monsterId = (uint)code[0];
                SysMonsterVo _sysMonsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
                if (_sysMonsterVo != null)
                {
                  var killText = string.Format(LanguageManager.GetWord("TaskUtil_3800"), _sysMonsterVo.name);
                  return taskVo.SysTaskVo.uncom_text + killText;
                }
              }
              return string.Empty;
            }
            // Side-line tasks skip trace parsing and show the uncommitted text with progress, or
            // with the commit suffix once committable.
            if (taskVo.IsZhiXian)
            {
              result = GetUncomText(taskVo, Color_format_prefix);
              return result; //earlier exit
            }
            else
            {
                // Dot-separated trace: items[0] is the kind tag, and what the later fields mean is
                // fixed per tag by the helpers below.
                items = traceInfo.Split('.');
            }
            }
            //任务描述
            switch (items[0])
            {
                // A "t" trace also stores items[2] into taskVo.ItemId as a side effect, then
                // describes the trap with that id.
                case "t":
                    {
                        taskVo.ItemId = int.Parse(items[2]);
                    }
                    result = describe + GetCollectionTaskDescribe(items, taskVo, Color_format_TaskDescribe);
                    break;
                case "n":
                    result = describe + GetFindNpcTaskDescribe(items, Color_format_TaskDescribe);
                    break;
                case "tznpc":
                    {
                        SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                        result = describe + GetTzNpcTaskDescribe(npc.name, Color_format_TaskDescribe);
                    }
                    break;
                case "protect":
                    result = describe + GetProtectTaskDescribe(items, Color_format_TaskDescribe);
                    break;
                case "fb":
                    result = describe + GetFindCopyTaskDescribe(items, Color_format_TaskDescribe);
                    break;
                case "fbt":
                    // Results for "fbt" and "cj" carry no status prefix, unlike the other tags.
                    result = GetFindCopyTaskDescribe2(items, Color_format_TaskDescribe);
                    break;
                case "fbjq":
                    result = describe + GetMapEnterTaskDescribe(items, Color_format_TaskDescribe);
                    break;
                case "zs":
                    result = describe + GetFindFlowerzsTaskDescribe(items, Color_format_TaskDescribe);
                    break;
                case "sd":
                    result = describe + GetFindFlowersdTaskDescribe(items, taskVo, Color_format_TaskDescribe);
                    break;
                case "gm":
                    result = describe + GetFindGoodsTaskDescribe(items, taskVo, Color_format_TaskDescribe);
                    break;
                case "hd":
                    result = describe + GetFindActivityTaskDescribe(items, taskVo, Color_format_TaskDescribe);
                    break;
                case "sh":
                    result = describe + LanguageManager.GetWord("TaskUtil_1900");
                    break;
                case "cj":
                    result = LanguageManager.GetWord("TaskUtil_2000");
                    break;
                case "sr":
                    result = describe + getSilkRoadDesc(taskVo, Color_format_TaskDescribe);
                    break;
                case "pfb":
                case "jfb":
                case "kfb":
                    result = describe + GetFindFbTaskDescribe(items, taskVo, Color_format_TaskDescribe);
                    break;
                case "m":
                    result = describe + GetKillMonstTaskDescribe(items, taskVo);
                    // For kill traces whose req string is longer than four characters, ItemId
                    // becomes the first number of the first group parsed from req.
                    if (taskVo.SysTaskVo.req.Length > 4)
                    {
                        taskVo.ItemId = StringUtils.GetArrayStringToInt2(taskVo.SysTaskVo.req)[0][0];
                    }
                    break;
                case "ts":
                    result = describe;
                    break;
                case "gd":
                    // "gd" reuses GetUncomText with the prefix format, not the describe format.
                    result = GetUncomText(taskVo, Color_format_prefix);
                    break;
            }
            // A tag with no case above leaves the result as the empty string.
            return result;
        }

        private static string GetUncomText(TaskVo taskVo,string Color_format_prefix)
        {
            // Committable tasks get the commit suffix word. Otherwise the uncommitted text gets
            // the progress from CheckProgress when the task's key is listed, or nothing.
            if(taskVo.CanCommit)
            {
                if (Color_format_prefix != null)
                {
                    return string.Format(Color_format_prefix, taskVo.SysTaskVo.uncom_text) + LanguageManager.GetWord("TaskUtil_3500");
                }
                else
                {
                    return taskVo.SysTaskVo.uncom_text + LanguageManager.GetWord("TaskUtil_3500");
                }
            }
            else
            {
                string uncom_text = null;
                if (Color_format_prefix != null)
                {
                    uncom_text = string.Format(Color_format_prefix, taskVo.SysTaskVo.uncom_text);
                }
                else
                {
                    uncom_text = taskVo.SysTaskVo.uncom_text;
                }
                string tempStr = CheckProgress(taskVo);
                if (!string.IsNullOrEmpty(tempStr)) uncom_text += tempStr;
                return uncom_text;
            }
        }
        /// <summary>
        /// 显示任务进度
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        private static string CheckProgress(TaskVo taskVo)
        {
            // Returns null when the config is missing or the key is not in taskProgressKey, and
            // callers read null as "no suffix". For example, Num 3 and Sum 10 render as (3/10)
            // inside a colour tag.
            SysTask vo = taskVo.SysTaskVo;
            if (vo == null) return null;
            string key = vo.type + "_" + vo.subType;
            if (taskProgressKey.Contains(key))
            {
                return string.Format("[0ea4cf]({0}/{1})[-]",taskVo.Num,taskVo.Sum);
            }
            return null;
        }
        /// <summary>
        /// 活动任务，修炼任务，情缘任务
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetSpecialTaskDescribe(TaskType type,uint id)
        {
            // Activity and cultivation entries show a finished word once the count reaches the
            // config limit (or times), and count/limit before that. Love tasks add a finished word
            // only when the server entry has state 1. Any other type returns empty.
            if (type == TaskType.GamiTaskActivity)
            {
                var vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id);
                int count = Singleton<Com.Game.Module.ActivitySystem.GamiMode>.Instance.GetActivityCount(id);
                return vo.name + (count >= vo.limit ? ColorConst.GreenText(LanguageManager.GetWord("TaskUtil_3900")) : string.Format("[0ea4cf]({0}/{1})[-]", count, vo.limit));
            }
            else if (type == TaskType.GamiTaskCulture)
            {
                var vo = BaseDataMgr.instance.GetDataById<SysCultivateActivity>(id);
                int count = Singleton<Com.Game.Module.ActivitySystem.GamiMode>.Instance.GetCultureCount(id);
                return vo.name + (count >= vo.times ? ColorConst.GreenText(LanguageManager.GetWord("TaskUtil_4000")) : string.Format("[0ea4cf]({0}/{1})[-]", count, vo.times));
            }
            else if (type == TaskType.LoveTask)
            {
                // The server list is searched by id; a missing entry is treated as not finished.
                var serverVo = Singleton<com.game.module.Baby.LoveMissionMode>.Instance.LoveTasks.Find(o => o.id == id);
                var vo = BaseDataMgr.instance.GetDataById<SysLoveTaskVo>(id);
                if (serverVo != null && serverVo.state == 1)
                {
                    return vo.desc + ColorConst.GreenText(LanguageManager.GetWord("TaskUtil_4100"));
                }
                else
                {
                    return vo.desc;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取护送任务的描述
        /// </summary>
        /// <returns></returns>
        public static string GetConvoyTaskDescribe()
        {
            // A missing NPC config leaves the name empty instead of failing.
            uint npcId = Singleton<com.game.module.Convoy.ConvoyMode>.Instance.GetConvoyTargetNpc();
            SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(npcId);
            string npcName = string.Empty;
            if (npcVo != null)
            {
                npcName = npcVo.name;
            }
            return string.Format(LanguageManager.GetWord("TaskUtil_4200"), npcName);
        }

        /// <summary>
        /// 取队伍任务主描述
        /// </summary>
        /// <param name="task"></param>
        /// <param name="simple"></param>
        /// <returns></returns>
        public static string GetTaskDescribe(TeamDungeonTaskInfoMsg_49_23 task, bool simple = false)
        {
            // A null message or unknown team task config returns empty. Simple mode shows only a
            // fixed word and the map name.
            if (task == null)
            {
                return string.Empty;
            }
            SysTeamTaskVo teamTask = BaseDataMgr.instance.GetDataById<SysTeamTaskVo>(task.taskId);
            if (teamTask == null)
            {
                return string.Empty;
            }
            string describe = null;
            if (simple)
            {
                SysMapVo mapCfg = BaseDataMgr.instance.GetDataById<SysMapVo>(teamTask.map);
                describe = LanguageManager.GetWord("TaskUtil_4300") + ColorConst.BlueText3(mapCfg.name);
                return describe;
            }
            describe = teamTask.describe;
            SysKillerCollectionVo killerCfg = null;
            // Only team tasks of type 2 load a collection config, keyed by the team task id; it
            // names targets whose id is 0.
            if (teamTask.type == 2)
            {
                killerCfg = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(teamTask.id);
            }
            foreach (PTeamTaskTrack target in task.list)
            {
                string targetName = string.Empty;
                // Names are looked up in order: collection goods for id 0, then monster, then
                // item. When nothing matches, the line still appears with an empty name and its
                // counts.
                if (target.id == 0 && killerCfg != null)
                {
                    targetName = string.Format(LanguageManager.GetWord("TaskUtil_4400") + "[4958c5]{0}[-]", killerCfg.goods_name);
                }
                else
                {
                    SysMonsterVo monsterCfg = BaseDataMgr.instance.GetDataById<SysMonsterVo>(target.id);
                    if (monsterCfg != null)
                    {
                        targetName = monsterCfg.name;
                    }
                    else
                    {
                        SysItemVo itemCfg = BaseDataMgr.instance.GetDataById<SysItemVo>(target.id);
                        if (itemCfg != null)
                        {
                            targetName = itemCfg.name;
                        }
                    }
                }
                // Each target adds a new line "name(n/sum)": a monster with n 2 and sum 5 appends
                // its name and (2/5) in colour tags.
                describe += string.Format("\n{0}([5769ec]{1}[-]/[ee0001]{2}[-])", targetName, target.n, target.sum);
            }
            return describe;
        }

        private static string getSilkRoadDesc(TaskVo taskVo, string Color_format_TaskDescribe = null)
        {
            if (Color_format_TaskDescribe != null)
            {
                // Silk road progress comes from the task's Num and Sum and is wrapped by the
                // describe format when one is given.
                return string.Format(Color_format_TaskDescribe, string.Format(LanguageManager.GetWord("TaskUtil_2100"), taskVo.Num, taskVo.Sum));
            }
            return string.Format(LanguageManager.GetWord("TaskUtil_2100"), taskVo.Num, taskVo.Sum);
        }
        private static string GetFindNpcTaskDescribe(string[] items, string Color_format_TaskDescribe = null)
        {
            // items[2] is the NPC id; an unknown NPC gives an empty string.
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[2]));
            if (npc == null)
            {
                return string.Empty;
            }
            if (Color_format_TaskDescribe != null)
            {
                return string.Format(Color_format_TaskDescribe, npc.name);
            }
            else
            {
                return string.Format(" [ffff00]{0}[-]", npc.name);
            }
        }

        private static string GetTzNpcTaskDescribe(string name, string Color_format_TaskDescribe = null)
        {
            if (Color_format_TaskDescribe != null)
            {
                return string.Format(Color_format_TaskDescribe, name);
            }
            else
            {
                return string.Format(" [ffff00]{0}[-]", name);
            }
        }

        private static string GetChangeTaskDescribe(string[] items)
        {
            // This variant reads the NPC id from items[3], not items[2].
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[3]));
            if (npc == null)
            {
                return string.Empty;
            }
            return string.Format("{0} [ffff00]{1}[-]", LanguageManager.GetWord("TaskUtil_100"), npc.name);
        }

        private static string GetProtectTaskDescribe(string[] items, string Color_format_TaskDescribe = null)
        {
            // For protect traces the NPC id is items[1], right after the tag.
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[1]));
            if (npc == null)
            {
                return string.Empty;
            }
            if (Color_format_TaskDescribe != null)
            {
                return string.Format(Color_format_TaskDescribe, npc.name);
            }
            else
            {
                return string.Format(" [ffff00]{0}[-]", npc.name);
            }
        }

        private static string GetFindCopyTaskDescribe(string[] items, string Color_format_TaskDescribe = null)
        {
            // items[1] is the map id. The format argument only switches between two colour tags
            // and is not used as a format string.
            SysMapVo map = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            if (Color_format_TaskDescribe != null)
            {
                return string.Format("{0} [4958c5]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), map.name);
            }
            else
            {
                return string.Format("{0} [0ea4cf]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), map.name);
            }
        }

        private static string GetFindCopyTaskDescribe2(string[] items, string Color_format_TaskDescribe = null)
        {
            // Same map lookup and colour switch as GetFindCopyTaskDescribe.
            SysMapVo map = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            if (Color_format_TaskDescribe != null)
            {
                return string.Format("{0} [4958c5]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), map.name);
            }
            else
            {
                return string.Format("{0} [0ea4cf]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), map.name);
            }
        }

        private static string GetMapEnterTaskDescribe(string[] items, string Color_format_TaskDescribe = null)
        {
            // Same map lookup and colour switch, used for "fbjq" traces.
            SysMapVo map = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            if (Color_format_TaskDescribe != null)
            {
                return string.Format("{0} [4958c5]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), map.name);
            }
            else
            {
                return string.Format("{0} [0ea4cf]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), map.name);
            }
        }

        private static string GetFindFlowerzsTaskDescribe(string[] items, string Color_format_TaskDescribe = null)
        {
            // items[1] is the item id.
            SysItemVo item = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            if (Color_format_TaskDescribe != null)
            {
                return string.Format(Color_format_TaskDescribe, item.name);
            }
            else
            {
                return string.Format(" [0ea4cf]{0}[-]", item.name);
            }
        }

        private static string GetFindFlowersdTaskDescribe(string[] items, TaskVo vo, string Color_format_TaskDescribe = null)
        {
            SysItemVo item = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            // Committable "sd" tasks switch to a completion sentence that names the item.
            if(vo.CanCommit)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_400"), item.name);
            }
            else
            {
                if (Color_format_TaskDescribe != null)
                {
                    return string.Format(Color_format_TaskDescribe, item.name);
                }
                else
                {
                    return string.Format(" [0ea4cf]{0}[-]", item.name);
                }
            }
        }

        private static string GetFindGoodsTaskDescribe(string[] items, TaskVo vo, string Color_format_TaskDescribe = null)
        {
            // items[1] may hold several ids, one per job. With more than one id, the entry at job
            // - 1 is used, so with three ids a job 2 player gets the second. items[2] is the
            // required count.
            int[] ids = StringUtils.GetStringToInt(items[1]);
            int pos = 0;
            if (ids.Length > 1)
            {
                pos += MeVo.instance.job - 1;
            }
            uint itemId = (uint)ids[pos];
            string needCount = items[2];
            string name = string.Empty;
            // Equipment ids are looked up in the equipment table and all other ids in the goods
            // table.
            if (GoodsConst.IsEquip(itemId))
            {
                name = BaseDataMgr.instance.getEquipVo(itemId).name;
            }
            else
            {
                name = BaseDataMgr.instance.getGoodsVo(itemId).name;
            }
            // Finished tasks show the full count, for example 5/5, instead of the live Num.
            if (Color_format_TaskDescribe != null)
            {
                return string.Format("[4958c5]{0} ({1}/{2})[-]", name,
                        vo.Statu == TaskStatu.StatuFinished ? needCount : vo.Num.ToString(),
                        needCount);
            }
            else
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_700"), name,
                        vo.Statu == TaskStatu.StatuFinished ? needCount : vo.Num.ToString(),
                        needCount);
            }
        }

        private static string GetFindActivityTaskDescribe(string[] items, TaskVo vo, string Color_format_TaskDescribe = null)
        {
            // The activity's display name is taken directly from items[3] of the trace.
            string name = items[3];
            if (Color_format_TaskDescribe != null)
            {
                return string.Format(" [4958c5]{0}({1}/{2})[-]", name, vo.Num, vo.Sum);
            }
            else
            {
                return string.Format(" [0ea4cf]{0}({1}/{2})[-]", name, vo.Num, vo.Sum);
            }
        }

        private static string GetKillMonstTaskDescribe(string[] items, TaskVo vo, string Color_format_TaskDescribe = null)
        {
          // Type 1 subtype 20 tasks name their collection goods, found by task id, instead of the
          // monster in items[2].
          if (vo.SysTaskVo.type == 1 && vo.SysTaskVo.subType == 20)
          {
            SysKillerCollectionVo killer = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(vo.TaskId);
            if (Color_format_TaskDescribe != null)
            {
              return string.Format(" [4958c5]{0}({1}/{2})[-]", killer.goods_name, vo.Num, vo.Sum);
            }
            else
            {
              return string.Format(" [0ea4cf]{0}({1}/{2})[-]", killer.goods_name, vo.Num, vo.Sum);
            }
          }
          // items[2] is the monster id.
          SysMonsterVo monster = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(items[2]));
            if (Color_format_TaskDescribe != null)
            {
                return string.Format(" [4958c5]{0}({1}/{2})[-]", monster.name, vo.Num.ToString(), vo.Sum.ToString());
            }
            else
            {
                return string.Format(" [0ea4cf]{0} ({1}/{2})[-]", monster.name, vo.Num.ToString(), vo.Sum.ToString());
            }
        }

        private static string GetCollectionTaskDescribe(string[] items, TaskVo vo, string Color_format_TaskDescribe = null)
        {
            // items[2] is the trap config id.
            SysTrapVo trapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(uint.Parse(items[2]));
            if (Color_format_TaskDescribe != null)
            {
                return string.Format("[4958c5]{0}({1}/{2})[-]", trapVo.name, vo.Num.ToString(), vo.Sum.ToString());
            }
            return string.Format(LanguageManager.GetWord("TaskUtil_2500"), trapVo.name, vo.Num.ToString(), vo.Sum.ToString());
        }

        private static string GetFindFbTaskDescribe(string[] items, TaskVo vo, string Color_format_TaskDescribe = null)
        {
            string dnName = string.Empty;
            // items[1] values "0", "1" or "2" pick a dungeon word; any other value leaves the name
            // empty.
            switch (items[1])
            {
                case "0":
                    dnName = LanguageManager.GetWord("TaskUtil_1000");
                    break;
                case "1":
                    dnName = LanguageManager.GetWord("TaskUtil_1100");
                    break;
                case "2":
                    dnName = LanguageManager.GetWord("TaskUtil_1200");
                    break;
            }

            // Non-main committable tasks get a different sentence; Main tasks never take this
            // branch.
            if (vo.type != TaskType.Main && vo.CanCommit)
            {
                if (Color_format_TaskDescribe != null)
                {
                    return string.Format(LanguageManager.GetWord("TaskUtil_4500"), dnName);
                }
                else
                {
                    return string.Format(LanguageManager.GetWord("TaskUtil_1300"), dnName);
                }
            }
            if (Color_format_TaskDescribe != null)
            {
                return string.Format("[4958c5]{0}[-]", dnName);
            }
            else
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_1400"), dnName);
            }
        }

        /// <summary>
        /// 从任务数组获取任务表现
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static BaseDisplay GetTaskDisplay(string[] items)
        {
            // Resolves the on-map object for a trace. Tags other than n, tznpc, fb and t give
            // null, which LocalMapMove treats as having no object to walk to.
            switch (items[0])
            {
                case "n":
                    return GetNpcDisplay(items);
                case "tznpc":
                    return GetServerNpc(items);
                case "fb":
                    return GetMapPointDisplay(items);
                case "t":
                    return GetTrapDisplay(items);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取Npc表现
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private static NpcDisplay GetNpcDisplay(string[] items)
        {
            // items[2] is the NPC id on the current map.
            uint addCodeId = uint.Parse(items[2]);
            return AppMap.Instance.GetNpcDisplay(addCodeId);

        }

        /// <summary>
        /// 取服务器Npc
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static ServerNpcDisplay GetServerNpc(string[] items)
        {
            // Server NPCs are looked up by the string form of the parsed id.
            uint npcId = uint.Parse(items[2]);
            return AppMap.Instance.GetServerNpc(npcId.ToString());

        }

        /// <summary>
        /// 获取陷阱表现
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private static TrapDisplay GetTrapDisplay(string[] items)
        {
            // Trap traces parse items[2] as a 64-bit id.
            ulong tdUId = ulong.Parse(items[2]);
            return AppMap.Instance.GetTrapDisplay(tdUId);
        }

        private static MapPointDisplay GetMapPointDisplay(string[] items)
        {
            return null;
        }

        /// <summary>
        /// 任务所处地图
        /// </summary>
        ///<param name="taskVo"></param>
        /// <returns></returns>
        public static string GetTraceInfo(TaskVo taskVo)
        {
          // Team tasks build an "n" trace from the first NPC entry: map 1001, npc 2002 at 30,40
          // gives "n.1001.2002.30.40". With no entries the trace is empty.
          if (taskVo != null && taskVo.type == TaskType.TeamTask)
          {
            var list = taskVo.teamTaskInfo.npcInfo;
            if (list != null && list.Count > 0)
            {
              var info = list[0];
              return string.Concat("n.", info.mapId, ".", info.npcId, ".", info.x, ".", info.y);
            }
            return string.Empty;
          }
          // Unaccepted tasks use trace_accept. Accepted tasks use trace_com once committable,
          // otherwise trace_uncom, or the task's own npcTrace for subtype 13. Finished tasks use
          // trace_com, and any other status gives empty.
          if (taskVo == null || taskVo.SysTaskVo == null)
            {
                return string.Empty;
            }
            string trace = string.Empty;
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    trace = taskVo.SysTaskVo.trace_accept;
                    break;
                case TaskStatu.StatuAccepted:
                    {
                        if (taskVo.CanCommit)
                        {
                            trace = taskVo.SysTaskVo.trace_com;
                        }
                        else
                        {
                            if (taskVo.SysTaskVo.subType == 13)
                            {
                                trace = taskVo.npcTrace;
                            }
                            else
                            {
                                trace = taskVo.SysTaskVo.trace_uncom;
                            }
                        }
                    }
                    break;
                case TaskStatu.StatuFinished:
                    trace = taskVo.SysTaskVo.trace_com;
                    break;
            }
            return trace;
        }

        public static string GetTracePrefix(TaskVo taskVo)
        {
            // Chooses by status the same way GetTraceInfo does, so the prefix text and the trace
            // always belong to the same stage.
            if (taskVo == null || taskVo.SysTaskVo == null)
            {
                return string.Empty;
            }
            string prefix = string.Empty;
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    prefix = taskVo.SysTaskVo.accept_text;
                    break;
                case TaskStatu.StatuAccepted:
                    {
                        if (taskVo.CanCommit)
                        {
                            prefix = taskVo.SysTaskVo.com_text;
                        }
                        else
                        {
                            prefix = taskVo.SysTaskVo.uncom_text;
                        }
                    }
                    break;
                case TaskStatu.StatuFinished:
                    prefix = taskVo.SysTaskVo.com_text;
                    break;
            }
            return prefix;
        }

        /// <summary>
        /// 任务触发类型：0 接受，1 点击，2 交付
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        public static int GetTaskTriggerType(TaskVo taskVo)
        {
            // Only an accepted task yields 2; every other status yields 0.
            int type = 0;
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuAccepted:
                    type = 2;
                    break;
            }
            return type;
        }
        
        /// <summary>
        /// 任务接受对话
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public static string GetNpcTalkAccept(SysTask task)
        {
            // 1.战士 2.魔法师 3.刺客 4.弓箭手
            if (task == null)
            {
                // If the second or third variant is "0" or empty, the first text is used for every
                // job. Otherwise jobs 1 to 3 each get their own text and any other job gets empty.
                return string.Empty;
            }
            if (task.talk_accept_2 == "0" || task.talk_accept_2 == string.Empty ||
            task.talk_accept_3 == "0" || task.talk_accept_3 == string.Empty)
            {
                return task.talk_accept_1;
            }
            byte job = MeVo.instance.job;
            switch (job)
            {
                case 1:
                    return task.talk_accept_1;
                case 2:
                    return task.talk_accept_2;
                case 3:
                    return task.talk_accept_3;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 任务完成对话
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public static string GetNpcTalkComplete(SysTask task)
        {
            // 1.战士 2.魔法师 3.刺客 4.弓箭手
            if (task == null)
            {
                // Same selection rule as GetNpcTalkAccept, applied to the completion texts.
                return string.Empty;
            }
            if (task.talk_com_2 == "0" || task.talk_com_2 == string.Empty ||
            task.talk_com_3 == "0" || task.talk_com_3 == string.Empty)
            {
                return task.talk_com_1;
            }
            byte job = MeVo.instance.job;
            switch (job)
            {
                case 1:
                    return task.talk_com_1;
                case 2:
                    return task.talk_com_2;
                case 3:
                    return task.talk_com_3;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 简要任务类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetSimpleTaskType(TaskType type)
        {
            // Checks run in order, so a type in several groups gets the first match: Main, special
            // side-line, side-line, cultivation or activity, love, then a default word.
            if (type == TaskType.Main)
            {
                return LanguageManager.GetWord("TaskUtil_4600");
            }
            else if (IsSpecailZhiXian(type))
            {
                return LanguageManager.GetWord("TaskUtil_4700");
            }
            else if (Singleton<TaskModel>.Instance.IsZhiXian(type))
            {
                return LanguageManager.GetWord("TaskUtil_4800");
            }
            else if (type == TaskType.GamiTaskCulture || type == TaskType.GamiTaskActivity)
            {
                return LanguageManager.GetWord("TaskUtil_4900");
            }
            else if (type == TaskType.LoveTask)
            {
                return LanguageManager.GetWord("TaskUtil_5000");
            }
            return LanguageManager.GetWord("TaskUtil_5100");
        }

        /// <summary>
        /// 获取任务类型描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetTaskTypeDesc(TaskType type, bool AddSuffix = true)
        {
            // ret stays empty for types without a case; the special side-line test afterwards can
            // still override it.
            string ret = string.Empty;
            switch (type)
            {
                case TaskType.Main:
                    ret = LanguageManager.GetWord("TaskUtil_2600");
                    break;
                case TaskType.Week:
                    ret = LanguageManager.GetWord("TaskUtil_2700");
                    break;
                case TaskType.Guild:
                    ret = LanguageManager.GetWord("TaskUtil_2800");
                    break;
                case TaskType.Map:
                    ret = LanguageManager.GetWord("TaskUtil_2900");
                    break;
                case TaskType.Practice:
                    ret = LanguageManager.GetWord("TaskUtil_3000");
                    break;
                case TaskType.Exp:
                    ret = LanguageManager.GetWord("TaskUtil_3100");
                    break;
                case TaskType.Reward:
                    ret = LanguageManager.GetWord("TaskUtil_3200");
                    break;
                case TaskType.SilkRoad:
                    ret = LanguageManager.GetWord("TaskUtil_3300");
                    break;
                case TaskType.ZhiXian:
                case TaskType.ZhiXian1:
                case TaskType.ZhiXian2:
                case TaskType.ZhiXian3:
                case TaskType.ZhiXian4:
                case TaskType.ZhiXian5:
                case TaskType.ZhiXian6:
                    ret = LanguageManager.GetWord("TaskUtil_3600");
                    break;
                case TaskType.TeamTask:
                    // Team tasks read their name from the daily task table, using the enum's
                    // numeric value as the id.
                    SysDailyTaskVo _sysDailyTaskVo = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)type);
                    ret = _sysDailyTaskVo.name;
                    break;
            }
            // Special side-line types get the side-line word whatever the switch chose.
            if (IsSpecailZhiXian(type)) ret = LanguageManager.GetWord("TaskUtil_3600");
            // AddSuffix appends one shared word after the type name.
            return AddSuffix ? ret + LanguageManager.GetWord("TaskUtil_3400") : ret;
        }

        /// <summary>
        /// 是否是行会，悬赏等特殊任务
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSpecailZhiXian(TaskType type)
        {
            // Relies on enum order: every value from ZhiXian20 to GamiTaskCulture inclusive
            // matches, so adding values inside that span changes this test.
            return type >= TaskType.ZhiXian20 && type <= TaskType.GamiTaskCulture;
        }

        /// <summary>
        /// 获取任务名称
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="AddSuffix"></param>
        /// <returns></returns>
        public static string GetTaskName(TaskVo vo, bool AddSuffix = true)
        {
            // Main and side-line kinds use the configured name, and a few types use fixed words.
            // The rest use the type name, followed by accepted/total when taskCountInfo is
            // present, so 3 of 10 gives the name plus (3/10).
            TaskType type = vo.type;
            if (type == TaskType.Main || Singleton<TaskModel>.Instance.IsZhiXian(type) || IsSpecailZhiXian(type))
            {
                return vo.SysTaskVo.name;
            }
            else if (type == TaskType.ConvoyTask)
            {
                return LanguageManager.GetWord("TaskUtil_5200");
            }
            else if (type == TaskType.GamiTaskActivity)
            {
                return LanguageManager.GetWord("TaskUtil_5300");
            }
            else if (type == TaskType.GamiTaskCulture)
            {
                return LanguageManager.GetWord("TaskUtil_5400");
            }
            else if (type == TaskType.LoveTask)
            {
                return LanguageManager.GetWord("TaskUtil_5500");
            }
            else if (type == TaskType.TeamTask || type == TaskType.SilkRoad || vo.taskCountInfo == null)
            {
                // Team and silk road tasks, and tasks without count info, show only the type name.
                return GetTaskTypeDesc(type, false);
            }
            return GetTaskTypeDesc(type, false) + string.Format("({0}/{1})", vo.taskCountInfo.accept, vo.taskCountInfo.total);
        }

        /// <summary>
        /// 获取任务类型
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static string GetTaskTypeDesc(TaskVo vo, bool AddSuffix = true)
        {
            // Main, side-line and special side-line tasks put the configured name into a
            // type-specific sentence. Convoy tasks use a fixed word, and other types fall back to
            // the type description.
            if (vo.type == TaskType.Main)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_5600"), vo.SysTaskVo.name);
            }
            else if (Singleton<TaskModel>.Instance.IsZhiXian(vo.type))
            {
                // Side-line types whose enum value is above 12 use a different sentence than the
                // lower ones.
                if ((int)vo.type > 12)
                {
                    return string.Format(LanguageManager.GetWord("TaskUtil_5700"), vo.SysTaskVo.name);
                }
                return string.Format(LanguageManager.GetWord("TaskUtil_5800"), vo.SysTaskVo.name);
            }
            else if (IsSpecailZhiXian(vo.type))
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_5900"), vo.SysTaskVo.name);
            }
            else if (vo.type == TaskType.ConvoyTask)
            {
                return LanguageManager.GetWord("TaskUtil_6000");
            }
            else if (vo.type == TaskType.TeamTask)
            {
                return GetTaskTypeDesc(vo.type, AddSuffix);
            }
            else if (vo.type == TaskType.SilkRoad || vo.taskCountInfo == null)
            {
                return GetTaskTypeDesc(vo.type, AddSuffix);
            }
            return GetTaskTypeDesc(vo.type, AddSuffix) + string.Format("({0}/{1})", vo.taskCountInfo.accept, vo.taskCountInfo.total);
        }

        public static bool MoveToTeamDungeonNpc(bool isExitFromTeamDugeon = false)
        {
            // Returns true when a movement was started. The first NPC of the team dungeon task
            // info takes priority. Otherwise, only when leaving the dungeon before the time limit
            // is reached, the player walks to the start NPC of guide limit config 281.
            TeamDungeonTaskInfoMsg_49_23 msg = Singleton<TeamDungeonModel>.Instance.taskInfo;
            PTaskNpc npcInfo = null;
            if (msg != null)
            {
                npcInfo = (msg.npcInfo != null && msg.npcInfo.Count > 0) ? msg.npcInfo[0] : null;
            }
            if (npcInfo != null)
            {
                // Half-auto AI is switched off before the path starts; a wait of 0 schedules no
                // restart.
                StopGuaJi(0);
                AutoRoad.intance.moveTo(new RunPathVo(npcInfo.mapId, 0, 0, npcInfo.id.ToString(), "tznpc"), null, false);
                return true;
            }

            if (isExitFromTeamDugeon && !Singleton<TeamDungeonModel>.Instance.IsMaxTime())
            {
                StopGuaJi(0);
                var guideCfg = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(281);
                AutoRoad.intance.MoveToNpc(guideCfg.start_npc, false);
                return true;
            }

            return false;
        }

        #region 半自动任务功能

        /// <summary>
        /// 跨地图移动
        /// </summary>
        /// <param name="items"></param>
        /// <param name="taskTargetMapId"></param>
        /// <param name="taskVo"></param>
        private static void CrossMapMove(string[] items, uint taskTargetMapId, TaskVo taskVo = null)
        {
            // Traces with five or more fields carry coordinates in items[3] and items[4]. Shorter
            // ones pass 0,0 and rely on the target id in items[2]. On arrival, kill traces turn
            // half-auto AI on and "ts" traces open the special task view.
            bool isKillMonster = items[0] == "m";
            bool isSpecial = items[0] == "ts";
            RunPathVo pathVo = null;
            if (items.Length >= 5)
            {
                pathVo = new RunPathVo(taskTargetMapId, float.Parse(items[3]), float.Parse(items[4]), items[2], items[0]);
            }
            else
            {
                pathVo = new RunPathVo(taskTargetMapId, 0, 0, items[2], items[0]);
            }
            // The flags are captured before the call because the callback runs later, after the
            // cross-map move completes.
            AutoRoad.intance.moveTo(pathVo, (o) =>
            {
                if (isKillMonster)
                {
                    o.AiController.SetHalfAi(true);
                }
                else if (isSpecial)
                {
                    OnSpecial(taskVo);
                }

            }, true);
        }



        private static void OnSpecial(TaskVo taskVo)
        {
            // The special task config is keyed by the task id.
            SysSpecialTaskVo vo = BaseDataMgr.instance.GetDataById<SysSpecialTaskVo>(taskVo.TaskId);
            Singleton<TaskSpecialView>.Instance.OpenView(vo);
        }

        /// <summary>
        /// 本地移动
        /// </summary>
        /// <param name="items"></param>
        /// <returns>只有当目标地址无法移动时返回 false</returns>
        private static bool LocalMapMove(string[] items, TaskVo taskVo = null)
        {
            // With coordinates and no resolvable display, the player walks to (x, 1, y), with the
            // trace's y used as world z. With a display, it walks to that object.
            if (items.Length >= 5)
            {
                bool isKillMonster = items[0] == "m";
                bool isSpecial = items[0] == "ts";
                var basicTaskPath = GetTaskDisplay(items);
                if (basicTaskPath == null || basicTaskPath.GoBase == null)
                {
                    // Arrival runs the same kill or special handling as CrossMapMove.
                    AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(float.Parse(items[3]), 1, float.Parse(items[4])), 0, (o) =>
                    {
                        if (isKillMonster)
                        {
                            o.AiController.SetHalfAi(true);
                        }
                        else if (isSpecial)
                        {
                            OnSpecial(taskVo);
                        }
                    }, true, false);
                }
                else
                {
                    AutoRoad.intance.moveTo(basicTaskPath);
                }
            }
            else
            {
                // Without coordinates, a missing display or game object returns false, and
                // DoMapMove stops there.
                var basicTaskPath = GetTaskDisplay(items);
                if (basicTaskPath == null)
                {
                    return false;
                }
                if (basicTaskPath.GoBase == null)
                {
                    return false;
                }

                AutoRoad.intance.moveTo(basicTaskPath);
            }

            return true;
        }
        #endregion

        /// <summary>
        /// 地图切换时重置状态
        /// </summary>
        public static void ResetStatus()
        {
            // Clearing the busy flag on map change keeps a transform or escort spawn started
            // earlier from blocking later ones.
            TaskUtil._isChangingBody = false;
        }

        /// <summary>
        /// 检测是否变身任务
        /// </summary>
        /// <returns></returns>
        public static bool IsChangeTask(TaskVo taskVo = null)
        {
            // Returns false while following a partner. With no task given, it checks the current
            // main task.
            if( MeVo.instance.FollowLove != null )
            {
                return false;
            }

            if( null == taskVo )
            {
                taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            }

            if( null == taskVo )
            {
                return false;
            }

            // "change_accept" must be tested first because it also starts with "change". It
            // applies only after acceptance, while plain "change" applies in every status.
            if( taskVo.SysTaskVo.change.StartsWith( "change_accept" ) )
            {
                return taskVo.Statu != TaskStatu.StatuUnAccept;
            }
            else
            {
                return taskVo.SysTaskVo.change.StartsWith( "change" );
            }
        }

        /// <summary>
        /// 检测是否保护任务
        /// </summary>
        /// <returns></returns>
        public static bool IsProtectTask()
        {
            // A protect task is recognised by the current main task's trace starting with
            // "protect".
            TaskVo taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (taskVo == null)
            {
                return false;
            }
            string traceInfo = GetTraceInfo(taskVo);
            return traceInfo.StartsWith("protect");
        }

        /// <summary>
        /// 检测是否需要变身
        /// </summary>
        /// <returns></returns>
        private static bool CheckNeedChange(MeDisplay me)
        {
            // Only an untransformed player needs a change.
            if (MeVo.instance.ChangedBody)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检测是否需要创建保障Npc
        /// </summary>
        /// <returns></returns>
        private static bool CheckNeedProtect(MeDisplay me, uint npcId)
        {
            //检测之前是否已经有Npc
            int pid = 999999;

            // 999999 is the same id DoCreateProtectNpc gives the spawned escort, so an existing
            // escort means no new spawn.
            if (AppMap.Instance.GetMonster(pid.ToString()) != null)
            {
                return false;
            }

            // A target NPC that is not on the map needs an escort.
            BaseDisplay targetNpc = AppMap.Instance.GetNpc(npcId.ToString());
            if (targetNpc == null)
            {
                return true;
            }
            // Within 1.5 units of the target the player walks directly; farther away an escort is
            // spawned.
            return Vector3.Distance(me.GoBase.transform.position, targetNpc.GoBase.transform.position) > 1.5f;
        }

        /// <summary>
        /// 执行变身
        /// </summary>
        /// <param name="taskVo"></param>
        public static void DoChangeBody(TaskVo taskVo)
        {
            // Ignored while another transform or escort spawn is running. The task is kept for
            // ChangeBodyCallback, which clears the flag and replays the click.
            MeDisplay me = AppMap.Instance.me;
            if (me == null || me.GoBase == null || _isChangingBody)
            {
                return;
            }
            _isChangingBody = true;
            _taskVo = taskVo;
            // The model id is the second dot field of the change string, so "change.3001" gives
            // 3001.
            uint modelId = uint.Parse(taskVo.SysTaskVo.change.Split('.')[1]);
            DisplayCreater.SetMeVoChange(MeVo.instance, modelId, ChangeBodyCallback);
            me.ChangeBody(MeVo.instance, true);
        }

        /// <summary>
        /// 取消变身
        /// </summary>
        public static void DoCancelChangeBody()
        {
            // Does nothing while the current main task still requires the transformed body, and
            // reverts only when the player is actually transformed.
            MeDisplay me = AppMap.Instance.me;
            if (me == null || me.GoBase == null || _isChangingBody || IsChangeTask(null))
            {
                return;
            }
            if (MeVo.instance.ChangedBody)
            {
                _isChangingBody = true;
                DisplayCreater.CheckChangeCard(MeVo.instance, ChangeBodyCallback);
                me.ChangeBody(MeVo.instance, MeVo.instance.ChangedBody, -1);
            }
        }

        /// <summary>
        /// 变身回调
        /// </summary>
        /// <param name="player"></param>
        private static void ChangeBodyCallback(BaseDisplay player)
        {
            // The busy flag is cleared first so the replayed OnTaskClick is not blocked. The
            // follow effect and replay run only if the player ended up transformed, so reverting
            // does not restart a task.
            _isChangingBody = false;
            PlayerMgr.InitPlayerHud(player as PlayerDisplay);
            if (MeVo.instance.ChangedBody)
            {
                EffectMgr.Instance.CreateMainFollowEffect("999", player.GoBase, Vector3.zero, true);
                TaskUtil.OnTaskClick(_taskVo);
            }
        }

        /// <summary>
        /// 执行追踪NPC的保障模式
        /// </summary>
        public static void DoCreateProtectNpc(string[] items, string trace, uint npcId)
        {
            // items here is the rewritten trace from OnTaskClick, so items[2] is the target NPC,
            // while npcId is the escort taken from the original protect field.
            MeDisplay me = AppMap.Instance.me;
            if (me == null || me.GoBase == null || _isChangingBody)
            {
                return;
            }
            if (CheckNeedProtect(me, uint.Parse(items[2])))
            {
                // The escort is built as a monster with fixed id 999999, placed half a unit off
                // the player (Y holds world z) and flagged as a protect NPC. The busy flag and
                // items stay set until LoadProtectNpcCallback runs.
                MonsterVo monsterVo = new MonsterVo();
                monsterVo.isProtectTaskNpc = true;
                monsterVo.job = 10;
                monsterVo.monsterId = npcId;
                monsterVo.Id = 999999;
                monsterVo.Name = "npc_" + npcId;
                monsterVo.X = AppMap.Instance.me.GoBase.transform.position.x - 0.5f;
                monsterVo.Y = AppMap.Instance.me.GoBase.transform.position.z + 0.5f;
                monsterVo.CurHp = 100000;
                monsterVo.ModelLoadCallBack = LoadProtectNpcCallback;
                _isChangingBody = true;
                _items = items;
                DisplayCreater.CreateNpcToMonster(monsterVo);
            }
            else
            {
                // With an escort already present or the target close by, movement starts at once.
                DoMapMove(items);
            }
        }

        /// <summary>
        /// 怪物加载完成回调
        /// </summary>
        /// <param name="display"></param>
        private static void LoadProtectNpcCallback(BaseDisplay display)
        {
            // Movement begins only after the escort's model has loaded, and only then is the busy
            // flag released.
            EffectMgr.Instance.CreateMainFollowEffect("999", display.GoBase, Vector3.zero, true);
            DoMapMove(_items);
            _isChangingBody = false;
        }

        /// <summary>
        /// 执行地图移动
        /// </summary>
        /// <param name="items"></param>
        /// <param name="taskVo"></param>
        private static void DoMapMove(string[] items, TaskVo taskVo = null)
        {
            // items[1] is the target map. A trace on the current map moves locally and clears
            // NeedGuideMainTask; a trace on another map uses a cross-map path.
            uint mapId = uint.Parse(items[1]);
            if (mapId == MapParser.Instance.MapId)
            {
                Singleton<MapMode>.Instance.NeedGuideMainTask = false;
                if (!LocalMapMove(items, taskVo))
                {
                    return;
                }
            }
            else
            {
                CrossMapMove(items, mapId, taskVo);
            }
        }

        /// <summary>
        /// 任务是否可以开启挂机
        /// </summary>
        /// <param name="type"></param>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public static bool CanAutoTaskAI(TaskType type, uint taskId)
        {
            if (type == TaskType.ZhiXian44 && taskId > 225004) return false;
            return true;
        }

        /// <summary>
        /// 任务完毕自动跳转至指定任务
        /// </summary>
        /// <param name="taskId">指定任务ID</param>
        public static void AutoTask(uint taskId)
        {
            // Skipped during forced guides. Unknown task ids do nothing.
            if (Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide && com.game.module.Guide.GuideScriptManager.Instance.Isforce)
                return;
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoById(taskId);
            if (vo != null)
            {
                // A level field of "[]" means no requirement (treated as 1). Otherwise the first
                // number is the required level, and below it the task is not run.
                int reqLevel = (vo.SysTaskVo.level != "[]") ? StringUtils.GetStringToInt(vo.SysTaskVo.level)[0] : 1;
                if (reqLevel > MeVo.instance.Level)
                {
                    return;
                }

                // Committable subtype 3 tasks close the shop view before continuing.
                if (vo.SysTaskVo.subType == 3 && vo.CanCommit)
                {
                    Singleton<Assets.Scripts.com.game.module.Shop.ShopView>.Instance.CloseView();
                }

                //如果任务界面已经打开则不自动前往下一个任务
                if (Singleton<TaskDrawView>.Instance.IsOpened)
                {
                    // An open task dialog view stops the automatic move to the next task.
                    return;
                }

                // forceDotask is false here, so TaskModel.CanDoTask still gates the run.
                DoTask(vo, false);
            }
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <param name="vo"></param>
        public static void DoTask(TaskVo vo, bool forceDotask = false, bool manual = false)
        {
            //任务引导时跑任务第6节点，关闭此路线的任务，防止任务切换的问题
            Singleton<TaskControl>.Instance.CancelFun6_5_AutoTask();

            // Forced guides and the treasure view block task runs; the pending guide step was
            // already cancelled above.
            if (Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide && com.game.module.Guide.GuideScriptManager.Instance.Isforce)
                return;

            if (Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.IsOpened)
                return;

            if (vo == null)
            {
                return;
            }

            // A task whose id equals ErrorTask (convoy excepted) is skipped once, and ErrorTask
            // returns to 0 so the next call proceeds.
            if (vo.TaskId == ErrorTask && vo.type != TaskType.ConvoyTask)
            {
                ErrorTask = 0;
                return;
            }
            // forceDotask bypasses TaskModel.CanDoTask.
            if (!forceDotask && !Singleton<TaskModel>.Instance.CanDoTask(vo))
            {
                return;
            }
            // Current type and id are recorded before the run starts; IsDoingTask compares against
            // CurTaskType when sorting.
            m_CurrTask = vo.type;

            Singleton<TaskModel>.Instance.CurTaskType = vo.type;
            Singleton<TaskModel>.Instance.CurTaskId = vo.TaskId;

            // Stopping the previous coroutine first keeps at most one automatic task run alive.
            StopTask();
            task = CoroutineManager.StartCoroutine(AutoClikTask(vo, manual), true);
        }

        /// <summary>
        /// 停止任务
        /// </summary>
        private static void StopTask()
        {
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
                task = null;
            }
        }
        /// <summary>
        /// 自动任务.(携程,检测自己寻径状态，结束状态后做任务！)
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        private static IEnumerator AutoClikTask(TaskVo vo, bool manual = false)
        {
            // Follows the player to its movement controller and does nothing if any link is
            // missing. OnTaskClick returns false only when the trace needs movement that is not
            // allowed yet. The controller is then polled up to 15 times, 0.3 seconds apart (about
            // 4.5 seconds), and the click is retried once movement is allowed.
            BaseControler controller;
            AiControllerBase aiControl;
            ActionControler me;
            if (AppMap.Instance.me != null)
            {
                controller = AppMap.Instance.me.Controller;
                if (controller != null)
                {
                    aiControl = controller.AiController;
                    if (aiControl != null)
                    {
                        me = aiControl.MeController;
                        if (me != null)
                        {
                            if (!TaskUtil.OnTaskClick(vo, me.isCanMove(), manual))
                            {
                                for (int i = 0; i < 15; i++)
                                {
                                    // If this check fails, that iteration passes without waiting.
                                    if (me)
                                    {
                                        if (me.isCanMove())
                                        {
                                            TaskUtil.OnTaskClick(vo, true, manual);
                                            break;
                                        }
                                        yield return new WaitForSeconds(0.3f);
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// 任务栏是否要显示飞鞋按钮
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        public static bool ShowFlyShoe(TaskVo taskVo)
        {
          if (MapParser.Instance.isSpecialMirrorCopy)
            return false;

          TaskType type = taskVo.type;
            if (type == TaskType.ZhiXian44 && NeedEnterSchoolCopy(taskVo))
            {
                return false;
            }
            if (type == TaskType.TeamTask)
            {
                return false;
            }
            // Only Main, the listed daily kinds and side-line types qualify.
            if (type != TaskType.Main &&
                type != TaskType.Exp &&
                type != TaskType.Reward &&
                type != TaskType.Week &&
                type != TaskType.Guild &&
                type != TaskType.Map &&
                type != TaskType.SilkRoad &&
                !IsSpecailZhiXian(taskVo.type) && //行会，悬赏等任务
                !Singleton<TaskModel>.Instance.IsZhiXian(taskVo.type))
            {
                return false;
            }

            // A Main task also needs the player to be at or above the task's level.
            if (taskVo.type == TaskType.Main)
            {
                if (MeVo.instance.Level < taskVo.Level)
                {
                    return false;
                }
            }
            string traceInfo = GetTraceInfo(taskVo);
            string[] items = traceInfo.Split('.');
            // Only tags the fly logic can place on a map qualify, the same set OnFlyToTask flies
            // for.
            switch (items[0])
            {
                case "n":
                case "m":
                case "t":
                case "tznpc":
                case "ts":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 飞行任务地图
        /// </summary>
        /// <param name="taskVo"></param>
        public static void OnFlyToTask(TaskVo taskVo)
        {
            // Ignored for a null task or while a scene change is running.
            if (taskVo == null || Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }
            string traceInfo = GetTraceInfo(taskVo);
            //对话任务
            if (taskVo.type != TaskType.TeamTask && taskVo.SysTaskVo.subType == 5)
            {
                // Talk tasks fly to the trace segment at NpcTalkNum. Team tasks are excluded
                // because their trace is built from team info.
                traceInfo = GetTraceInfo(taskVo).Split(',')[taskVo.NpcTalkNum];
            }

            string[] items = traceInfo.Split('.');

            // Half-auto AI stops before teleporting, with no restart scheduled.
            StopGuaJi();
            switch (items[0])
            {
                case "n":
                case "m":
                case "t":
                case "tznpc":
                case "ts":
                    FlayTo(items, false, taskVo);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 停止挂机
        /// </summary>
        /// <param name="wait"></param>
        public static void StopGuaJi(float wait = 0f)
        {
            // Turns half-auto AI off. A positive wait schedules StartGuaJi after that many
            // seconds, so 2 restarts it two seconds later, while 0 leaves it off.
            if (MeVo.instance.Controller != null)
                MeVo.instance.Controller.AiController.SetHalfAi(false);

            if (wait > 0)
            {
                // StartGuaJi also sets the battle module's half-auto flag, not just the AI.
                vp_Timer.In(wait, StartGuaJi);
            }
        }

        /// <summary>
        /// 开始挂机
        /// </summary>
        public static void StartGuaJi()
        {
            // Sets the half-auto system flag even when the player has no controller yet.
            Singleton<com.game.module.battle.BattleMode>.Instance.IsHalfAutoSystem = true;
            if (MeVo.instance.Controller != null)
                MeVo.instance.Controller.AiController.SetHalfAi(true);
        }

        /// <summary>
        /// 飞到地图任务坐标点
        /// </summary>
        /// <param name="items"></param>
        /// <param name="justShow">是否只显示主角</param>
        public static void FlayTo(string[] items, bool justShow, TaskVo taskVo = null)
        {
            // x and y stay 0 if no source provides them.
            ushort x = 0;
            ushort y = 0;

            uint mapId = uint.Parse(items[1]);

            // Without explicit coordinates, only "n" and "t" traces can be resolved from map
            // config; the first entry of the map's resource list selects the map data.
            if (items.Length < 5)
            {
                if (items[0] != "n" && items[0] != "t")
                {
                    return;
                }
                SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
                if (mapVo == null || string.IsNullOrEmpty(mapVo.resource))
                {
                    return;
                }
                int[][] menuIds = StringUtils.GetArrayStringToInt2(mapVo.resource);
                if (menuIds == null || menuIds.Length == 0)
                {
                    return;
                }
                // Empty map data stops the flight.
                MapDataVo _menu = BaseDataMgr.instance.GetMapDataVo((uint)menuIds[0][0]);
                if (_menu == null || 0 == _menu.elements.Length)
                {
                    return;
                }
                int targetCode = int.Parse(items[2]);
                switch (items[0])
                {
                    case "n":
                        // For "n", the first element with itemType 4 and a matching id supplies
                        // the tile coordinates.
                        foreach (var element in _menu.elements)
                        {
                            if (element.itemType == 4)
                            {
                                if (element.id == targetCode)
                                {
                                    x = (ushort)element.tx;
                                    y = (ushort)element.ty;
                                    break;
                                }
                            }
                        }
                        break;
                    case "t":
                        // For "t", memo is read as groups of id, x, y. There is no break, so the
                        // last matching group wins.
                        int[][] memo = StringUtils.GetArrayStringToInt2(mapVo.memo);
                        foreach (var element in memo)
                        {
                            if (element[0] == targetCode)
                            {
                                x = (ushort)element[1];
                                y = (ushort)element[2];
                            }
                        }
                        break;
                    default:
                        return;
                }
            }
            else
            {
                // With five fields, the trace's own coordinates are used; they must fit in ushort.
                x = ushort.Parse(items[3]);
                y = ushort.Parse(items[4]);
            }

            // justShow only updates the route role display in the bottom bar. A real flight also
            // needs the player not to be in team follow and a task to pass on.
            if (justShow)
            {
                Singleton<com.game.module.main.MainBottomView>.Instance.ShowAutoRole(mapId, x, y);
            }
            else
            {
                if (MeVo.instance.CheckTeamFollowState())
                {
                    return;
                }
                if (taskVo != null)
                {
                    Singleton<com.game.module.map.MapControl>.Instance.FlyToMap(mapId, x, y, true, taskVo);
                }
            }
        }

        public static bool NeedEnterSchoolCopy(TaskVo task)
        {
            return task.type == TaskType.ZhiXian44 && task.SysTaskVo.ins_req != "[]" && task.Statu == TaskStatu.StatuAccepted && !task.CanCommit;
        }

        /// <summary>
        /// 任务页面点击任务的
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        private static bool OnTaskClick(TaskVo taskVo, bool isCanMove = true, bool manual = false)
        {
          if (taskVo == null || Singleton<MapMode>.Instance.IsChangingScene || MapMode.InStory || !MapParser.Instance.IsCommonMap())
          {
            if (taskVo != null && MapParser.Instance.isClimbTowerMap && taskVo.type == TaskType.ZhiXian1 && taskVo.CanCommit)
            {
              Singleton<TaskModel>.Instance.CommitTask(taskVo.TaskId, 0);
            }
            return true;
          }
          // Players in team follow do not act on task clicks.
          if (MeVo.instance.CheckTeamFollowState())
          {
            return true;
          }

          TaskType type = taskVo.type;
          // Convoy tasks walk to the convoy target NPC when there is one and never read a trace.
          if (type == TaskType.ConvoyTask)
          {
              // 护送任务，点击寻路到护送NPC
              StopGuaJi();
              uint npcId = Singleton<com.game.module.Convoy.ConvoyMode>.Instance.GetConvoyTargetNpc();
              if (npcId != 0)
              {
                  AutoRoad.intance.MoveToNpc(npcId, false);
              }
              return true;
          }

          //检测变身
          if (TaskUtil.IsChangeTask(taskVo))
          {
            // While a transform is running the click is dropped. An untransformed player starts
            // one, and ChangeBodyCallback replays this click with the same task.
            if (_isChangingBody)
            {
              return true;
            }
            else if (!MeVo.instance.ChangedBody)
            {
              TaskUtil.DoChangeBody(taskVo);
              return true;
            }
          }

          // 检测等级
          int reqLevel = (taskVo.SysTaskVo.level != "[]") ? StringUtils.GetStringToInt(taskVo.SysTaskVo.level)[0] : 1;
          // A level below the requirement opens the level section of the strengthen window, unless
          // the climb tower main view is open.
          if (reqLevel > MeVo.instance.Level)
          {
                if (Singleton<Com.Game.Module.ClimbTower.ClimbTowerMainView>.Instance.IsOpened)
                {
                    return true;
                }

                Singleton<com.game.module.IWantStrong.IWantStrongView>.Instance.OpenWin(com.game.module.IWantStrong.IWantStrongView.WinType.level);
                return true;
          }
          //未加入行会时点击行会任务跳转到UIguide 7（行会面板）
          if (type == TaskType.Guild && MeVo.instance.guildId == 0)
          {
            // Guild tasks clicked without a guild open UI guide 7.
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(7);
            return true;
          }

          // 非主线任务可提交时直接提交
          if (taskVo.type != TaskType.Main &&
                taskVo.CanCommit &&
               taskVo.SysTaskVo.subType != 3 &&     // 剔除经验恢复,和爵位提升
               taskVo.SysTaskVo.subType != 5 &&     // 对话任务
               taskVo.SysTaskVo.subType != 11 &&    // 科研任务
                taskVo.SysTaskVo.subType != 12 &&     // 面试任务
                !IsSpecailZhiXian(taskVo.type)) //行会，悬赏等任务
          {
              // can commit task
              com.game.module.test.ViewManager.CheckOpenStateTaskImmediately();
              // If any view is still open after the check, the id goes to waitCommitTaskId instead
              // of being committed now.
              if (!com.game.module.test.ViewManager.HasOpen)
              {
                  Singleton<TaskModel>.Instance.CommitTask(taskVo.TaskId, 0);
                  return true;
              }
              else
              {
                  waitCommitTaskId = taskVo.TaskId;
                  return true;
              }
          }

          string traceInfo = GetTraceInfo(taskVo);
          //对话任务
          if (taskVo.SysTaskVo.subType == 5)
          {
            // Talk tasks act on the segment for the current NPC visit.
            traceInfo = GetTraceInfo(taskVo).Split(',')[taskVo.NpcTalkNum];
          }

          string[] items = traceInfo.Split('.');
          string tpye = items[0];
          // Half-auto AI stops for every tag except "gd" and "sr", and for "m" it also keeps
          // running when the AI already targets this task's monster.
          bool fixedHalfAutoSystem = tpye != "gd" && tpye != "sr";
          if (items[0] == "m")
          {
            // The stored task monster set below lets a repeated click on the same kill task leave
            // half-auto AI running.
            TaskMonsterVo data = MeVo.instance.Controller.AiController.GetTaskMonster();
            if (data != null && taskVo.TaskId == data.TaskId)
            {
              fixedHalfAutoSystem = false;//trans 如果在任务栏里点击过一次，那么就不会打开半自动开关，多个同样的任务就没法接着做了
            }
          }
          if (fixedHalfAutoSystem)
          {
            StopGuaJi();
          }

          switch (items[0])
          {
            case "n":
            case "m":
            case "t":
            case "tznpc":
            case "ts":
                // Movement tags first show the route marker, then move; without movement
                // permission they return false for a retry.
                if (!isCanMove)
                {
                    return false;   //只允许自动寻路用
                }                
              FlayTo(items, true);
              DoMapMove(items, taskVo);

              if (items.Length >= 5 && items[0] == "m")
              {
                // Stores the task id, the monster id from items[2] and the spot (x, 0, y).
                MeVo.instance.Controller.AiController.SetTaskMonster(new TaskMonsterVo(taskVo.TaskId, uint.Parse(items[2]), new Vector3(float.Parse(items[3]), 0, float.Parse(items[4]))));
              }
              break;
                //进入副本
            case "fbjq":
              if (!isCanMove)
              {
                return false;   //只允许自动寻路用
              }     
              uint mapId = uint.Parse(items[1]);
              // A scene change is requested only when none is already running.
              if (!Singleton<MapMode>.Instance.IsChangingScene)
              {
                Singleton<MapMode>.Instance.changeScene(mapId);
              }
              break;

            case "protect":
              if (!isCanMove)
              {
                return false;   //只允许自动寻路用
              }     
              // The original items[1] is the escort NPC id. The regex turns
              // "protect.5.1001.2002.30.40" into "n.1001.2002.30.40", so DoCreateProtectNpc
              // receives an ordinary NPC trace.
              uint npcId = uint.Parse(items[1]);
              //trace去掉protect.npcId，正则表达式
              traceInfo = Regex.Replace(traceInfo, @"protect\.[0-9]+", "n");
              items = traceInfo.Split('.');
              DoCreateProtectNpc(items, traceInfo, npcId);
              break;
            case "fb":
              // Set before opening the dungeon panel; DoMapMove clears it on same-map moves.
              Singleton<MapMode>.Instance.NeedGuideMainTask = true;
              uint dungeonId = uint.Parse(items[1]);
              Singleton<Com.Game.Module.Copy.CopyControl>.Instance.RunAndOpenCopy(dungeonId, false, true);
              break;
            case "fbt":
              if (!isCanMove)
              {
                return false;   //只允许自动寻路用
              }     
              if (MapMode.InStory)
                    return false;
              uint fbtmapId = uint.Parse(items[1]);
              Singleton<MapMode>.Instance.changeScene(fbtmapId);
              break;
            case "hd":
              
              // items[1] is the UI guide id. The task is recorded so IsUIGuideTask reports it as
              // opened.
              Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(int.Parse(items[1]));
              RecordTaskId(taskVo);
              break;
            case "qh":
              // 魔武装备强化
              Singleton<Assets.Scripts.com.game.module.Alchemy.AlchemyView>.Instance.OpenStrengthenView(int.Parse(items[1]));
              break;
            case "zs":
              MessageManager.Show(LanguageManager.GetWord("TaskNavigator_600"));
              break;
            case "sd":
              MessageManager.Show(LanguageManager.GetWord("TaskNavigator_700"));
              break;
            case "sh":
              Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Limit, consts.StoreShopConst.StoreType.LIMIT);
              break;
            case "cj":
              Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(11);
              RecordTaskId(taskVo);
              // 日常任务-跳转UIGuideID
              break;
            case "gd":
                RecordTaskId(taskVo);
                // The guide script id is items[1]; manual clicks pass 0 as the second argument
                // instead of FunOpenMgr.AfterT.
                com.game.module.Guide.GuideScriptManager.Instance.BeginScript(Int32.Parse(items[1]), manual ? 0 : Assets.Scripts.com.game.module.main.FunOpenMgr.AfterT);
              break;

            case "gm":
              // Same per-job id choice as GetFindGoodsTaskDescribe.
              int[] ids = StringUtils.GetStringToInt(items[1]);
              int pos = 0;
              if (ids.Length > 1)
              {
                pos += MeVo.instance.job - 1;
              }
              uint itemId = (uint)ids[pos];
              SysGuideProduct guideProduct = BaseDataMgr.instance.GetDataById<SysGuideProduct>(itemId);
              if (guideProduct != null)
              {
                int[] codes = StringUtils.GetArrayStringToInt(guideProduct.guide_to);
                // When the guide config has at least two codes and the first is the VIP or welfare
                // panel, the shop is primed with the item and the byte count from items[2], and
                // the player walks to that panel's NPC. Every other case opens the get-item guide
                // view.
                if (codes.Length > 1)
                {
                  if (codes[0] == (int)Com.Game.Module.Guide.GuidePanelType.VIPPANEL || codes[0] == (int)Com.Game.Module.Guide.GuidePanelType.WELFAREPANEL)
                  {
                    Singleton<Assets.Scripts.com.game.module.Shop.ShopView>.Instance.BuyItem = itemId;
                    Singleton<Assets.Scripts.com.game.module.Shop.ShopView>.Instance.BuyCount = byte.Parse(items[2]);
                    if (codes[0] == (int)Com.Game.Module.Guide.GuidePanelType.VIPPANEL)
                    {
                      AutoRoad.intance.MoveToNpc(100025, true);
                    }
                    else if (codes[0] == (int)Com.Game.Module.Guide.GuidePanelType.WELFAREPANEL)
                    {
                      AutoRoad.intance.MoveToNpc(100032, true);
                    }
                    return true;
                  }
                }
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(itemId);
              }
              else
              {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(itemId);
              }
              break;
            case "sr":
              // Requests silk road info for the player, then records the task.
              Singleton<Assets.Scripts.com.game.module.SilkRoad.SilkRoadControl>.Instance.GetInfo(MeVo.instance.Id,1);
              RecordTaskId(taskVo);
              break;
            default:
              break;
          }
          return true;
        }

        /// <summary>
        /// 记录当前点击的任务ID(这里只存了日常任务的ID与日常任务对应的按钮状态)
        /// </summary>
        /// <param name="vo"></param>
        private static void RecordTaskId(TaskVo vo)
        {
            // The key combines id and committable state: task 123 not yet committable gives
            // "123_False", so the same task is recorded again once it becomes committable.
            // Duplicates are not added.
            string key = vo.TaskId + "_" + vo.CanCommit;
            if (UIGuideTaskList.IndexOf(key) == -1)
            {
                UIGuideTaskList.Add(key);
            }
        }

        /// <summary>
        /// 当前产品是否被打开过（UIGuide,GudieScript）
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static bool IsUIGuideTask(TaskVo vo)
        {
            // Matches only the exact id and committable state recorded by RecordTaskId.
            string key = vo.TaskId + "_" + vo.CanCommit;
            return UIGuideTaskList.Contains(key);
        }

        /// <summary>
        /// 是否拥有日常任务
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool HasRiChanTask(List<TaskVo> list)
        {
            // Entries with id UInt32.MaxValue are skipped; GetTaskWeight sorts those near the end.
            foreach (TaskVo to in list)
            {
                if (to.TaskId == UInt32.MaxValue)
                {
                    continue;
                }
                //日常任务、组队任务及特殊任务，非主线
                TaskType type = to.type;
                // Week through Map by enum order, team tasks and special side-line types count as
                // daily tasks.
                if ((type >= TaskType.Week && type <= TaskType.Map) ||
                    type == TaskType.TeamTask || IsSpecailZhiXian(type))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 任务列表排序
        /// 1.护送任务，
        /// 2.Doing状态的任务
        /// 3.finished状态的任务
        /// 4.triggered状态的任务
        /// 5.accepted状态的任务
        /// 6.acceptable状态的任务
        /// </summary>
        /// <param name="list"></param>
        public static void SortTaskList(List<TaskVo> list)
        {
            // hasRiChan must be set before sorting, because GetTaskWeight reads it for Main tasks
            // that cannot be taken.
            hasRiChan = TaskUtil.HasRiChanTask(list);
            list.Sort(TaskListSort);
            // 如果组队引导需要显示组队副本任务
            if (com.game.module.Guide.GuideScriptManager.Instance.IsInTeamDungeonGuide)
            {
                // During the team dungeon guide, the first team task moves to index 1, just after
                // the first entry. The loop breaks right after Remove, because changing a List
                // during foreach would throw on the next step.
                foreach (TaskVo task in list)
                {
                    if (task.type == TaskType.TeamTask)
                    {
                        list.Remove(task);
                        // 组队任务一定要在护送任务之后
                        if (list.Count > 0)
                        {
                            list.Insert(1, task);
                        }
                        else
                        {
                            list.Add(task);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 任务列表排序-具体实现
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="vo2"></param>
        /// <returns></returns>
        public static int TaskListSort(TaskVo vo, TaskVo vo2)
        {
            // Ascending by weight, so a convoy task (1) sorts before a Main task (4).
            return TaskUtil.GetTaskWeight(vo) - TaskUtil.GetTaskWeight(vo2);
        }

        /// <summary>
        /// 当前任务是否Doing状态
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        private static bool IsDoingTask(TaskVo vo)
        {
            // Compares type only, so every task of the current task type counts as doing.
            return vo.type == Singleton<TaskModel>.Instance.CurTaskType;
        }

        /// <summary>
        /// 当前任务是否Finished状态
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        private static bool IsFinishedTask(TaskVo vo)
        {
            // Finished tasks sort just after the current type and before Main.
            return vo.Statu == TaskStatu.StatuFinished;
        }

        /// <summary>
        /// 获取任务权重(之前任务有7中状态目前简化了成4个)
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static int GetTaskWeight(TaskVo vo)
        {
            if (vo.TaskId == UInt32.MaxValue)
            {
                return int.MaxValue - 2;
            }
            TaskType type = vo.type;
            if (type == TaskType.ZhiXian44)
            {
                return 0;
            }

            // Special side-line tasks above the player's level sink to 1000 plus sort id. At or
            // below that level they skip the CanTake check and fall through.
            if (IsSpecailZhiXian(type)) //行会，悬赏等任务
            {
                if (vo.Level > MeVo.instance.Level)
                {
                    return 1000 + GetSortId(vo);
                }
            }
            else if (!vo.CanTake)
            {
                // An untakeable Main task keeps weight 4 when the list holds no daily task.
                if (!hasRiChan && vo.type == TaskType.Main)
                {
                    return 4;
                }
                return 1000 + GetSortId(vo);
            }
            if (type == TaskType.ConvoyTask)
            {
                return 1;
            }
            if (IsDoingTask(vo))
            {
                return 2;
            }
            if (IsFinishedTask(vo))
            {
                return 3;
            }
            if (type == TaskType.Main)
            {
                return 4;
            }
            return 100 + GetSortId(vo);
        }

        /// <summary>
        /// 获取任务序号
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public static int GetSortId(TaskVo vo)
        {
            TaskType type = vo.type;
            // The indexer throws if the type has no entry in taskSortDic, so every type that
            // reaches the 100 or 1000 tiers needs one.
            return Singleton<TaskModel>.Instance.taskSortDic[type];
        }

        /// <summary>
        /// 是否拥有日常任务
        /// </summary>
        private static bool hasRiChan = false;





    }
}
