/*
 * Decides whether a game feature is unlocked for the current player by looking up its
 * SysGuideLimitVo row, which holds a required level, a task id and a log flag, and can show an
 * error tip naming the missing level or task. CheckOpenState passes a row's level and task to
 * CheckOpenStateByCondition, which checks level before task. CheckLog takes rows flagged for
 * logging and passes the player's details to StepLogOpen, which builds a query URL and sends it
 * from a coroutine. The remaining getters return a row, its level or its ID, or null or zero when
 * the lookup fails or the row's ID differs.
 */
using UnityEngine;
using System.Collections;
using com.game.module.test;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.consts;
using com.game.start;
using com.game.module.login;
using com.game.module.RoleReborn;
using com.game.module.Task;
using XLua;

/// <summary>
/// The XLua Hotfix attribute marks this class so Lua code can replace its methods at run time.
/// </summary>
[Hotfix]
public class OpenLevelLimitManager : MonoBehaviour {

    /// <summary>
    /// The tabs of the challenge copy screen, by their panel ids (the climbing tower's is 19).
    /// </summary>
    public const int OPEN_CHALLENGE_TOWER = 19;
    public const int OPEN_CHALLENGE_MONSTERCOME = 47;

    /// <summary>
    /// Function ids as the open checks take them: each is the panel id of its screen (guild 7,
    /// gem 52, polish 54, wing 65, luan dou 99, boss 45, fight awake 234, primordial spirit 6);
    /// screens the code has no view for get ids of their own.
    /// </summary>
    public enum moduleID
    {
        Promote_yuanli_main = 6,
        Platform_guild_main = 7,
        Platform_Boss_main = 45,
        Promote_Gem = 52,
        HaoHua_stove_clean = 54,
        HaoHua_forge_wing = 65,
        Competition_riot = 99,
        Promote_awake_main = 234,
        Platform_arena_main = 401,
        Hanghua_adventure_main = 402,
        MetallurgyMagic_androite = 403,
        Promote_bloodmoon_view = 404,
        Promote_bloodmoon_thrill = 405,
    }

    /// <summary>
    /// 检测玩家对应的模块id等级限制（前端引导提示用的）
    /// </summary>
    /// <param name="id">模块id</param>
    /// <param name="playerLevel">玩家等级</param>
    public static bool checkLeveByGuideLimitID(int id, int playerLevel)
    {
        // Returns true when the feature is still locked, which is the opposite of CheckOpenState;
        // a missing row, or one whose ID differs from id, counts as unlocked.
        bool limitLevel = false;
        SysGuideLimitVo limit = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if (limit != null && limit.ID == id && playerLevel < limit.lvl)
        {
            limitLevel = true;
            // The tip shows the raw table level, whereas CheckOpenStateByCondition formats the
            // level through RoleRebornMode.GetRebornAndLv.
            string value = LanguageManager.GetWord("OpenLevelLimitManager.levelLimit", "" + limit.lvl);
            com.game.Public.Message.MessageManager.ShowError(value);
        }
        return limitLevel;
    }

    public static bool CheckOpenState(int id,bool isShowTips = false)
    {
        bool result = true;
        // When id has no row the feature counts as open, so an unconfigured id is never blocked.
        SysGuideLimitVo vaule = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if (vaule != null)
            result = CheckOpenStateByCondition(vaule.lvl, vaule.taskid, isShowTips);

        return result;
    }

    public static bool CheckLog(int id)
    {
        // Until the tables have loaded, no lookup is made and false is returned.
        if (!BaseDataMgr.instance.inited)
            return false;
        SysGuideLimitVo value = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if (value != null && value.log == 1)
        {
            // Only rows whose log field is 1 are reported, and the return value tells the caller
            // whether a report was started.
            StepLogOpen(GameConst.LOAD_STEP_URL, id,
             Singleton<LoginMode>.Instance.serverId.ToString(),
             MeVo.instance.accountName, MeVo.instance.Id.ToString(), MeVo.instance.Level.ToString(), MeVo.instance.FightPoint.ToString(),
             MeVo.instance.diamond.ToString(), MeVo.instance.gold.ToString());
            return true;
        }
        return false;
    }

    public static void StepLogOpen(string http,int ID, string serverId, string suid, string roid, string lvl, string fight, string diam, string gold)
    {
        // In debug builds nothing is sent.
        if (AppStart.IsDebug())
            return;
        string url = http;
        url += "?cmd=ui_dot";
        url += "&platform=" + WWW.EscapeURL(SDKManager.SDKType.GetValue());
        url += "&server_id=" + WWW.EscapeURL(serverId);
        url += "&accname=" + WWW.EscapeURL(suid);
        url += "&role_id=" + WWW.EscapeURL(roid);
        url += "&level=" + WWW.EscapeURL(lvl);
        url += "&fight=" + WWW.EscapeURL(fight);
        url += "&diam=" + WWW.EscapeURL(diam);
        url += "&gold=" + WWW.EscapeURL(gold);
        url += "&ui=" + WWW.EscapeURL(ID+"");
        // A static method has no MonoBehaviour of its own, so the request's coroutine runs on
        // TaskManager.singleton.
        TaskManager.singleton.StartCoroutine(realStepLog(url));
    }

    private static IEnumerator realStepLog(string url)
    {
        WWW download = new WWW(url);
        yield return download;
        // Failures are only written to the log; the request is not retried, and the caller never
        // learns the outcome.
        if (download.error != null)
        {
            Debug.LogError("打开界面日志错误：" + download.error);
        }
    }

    /// <summary>
    /// 按条件检查开启状态, 默认不显示错误提示
    /// </summary>
    /// <param name="level">等级限制(0表示无限制)</param>
    /// <param name="task">任务id(0表示无限制)</param>
    public static bool CheckOpenStateByCondition(int level, uint task , bool isShowTips = false)
    {
        // state stays true while the feature is locked and is negated on return, so a true result
        // means open.
        bool state = false;

        if (MeVo.instance.Level < level)
        {
            state = true;
            if(isShowTips)
            {
                string levelLimit = LanguageManager.GetWord("OpenLevelLimitManager.levelLimit", Singleton<RoleRebornMode>.Instance.GetRebornAndLv(level));
                com.game.Public.Message.MessageManager.ShowError(levelLimit);
            }
        }
        else
        {
            // The task is checked only after the level is met, so at most one tip is shown, and
            // the level tip comes first.
            if (!Singleton<TaskModel>.Instance.IsDoneTask(task))
            {
                state = true;
                if(isShowTips)
                {
                    SysTask config = BaseDataMgr.instance.GetDataById<SysTask>(task);
                    // A task level field of "[]" falls back to level 1; otherwise the tip uses the
                    // first element that StringUtils.GetStringToInt returns for that field.
                    var taskLevel = (config.level != "[]") ? StringUtils.GetStringToInt(config.level)[0] : 1;
                    string taskLimit = string.Format(LanguageManager.GetWord("OpenLevelLimitManager_100"), Singleton<RoleRebornMode>.Instance.GetShowLv(taskLevel), TaskUtil.GetTaskTypeDesc((TaskType)config.type, false), config.name);
                    com.game.Public.Message.MessageManager.ShowError(taskLimit);
                }
            }
        }

        return !state;
    }

    public static int GetOpenLevel(int id)
    {
        SysGuideLimitVo value = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        // Zero is returned both for a missing row and for a row whose ID does not match.
        if (value != null && value.ID == id)
        {
            return value.lvl;
        }
        return 0;
    }

    public static SysGuideLimitVo GetOpenGuideLimitVo(int id)
    {
        SysGuideLimitVo value = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if (value != null && value.ID == id)
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Returns id itself when a matching row exists and 0 otherwise, so callers can use it as an
    /// existence test.
    /// </summary>
    public static int GetOpenGuideLimitVoID(int id)
    {
        SysGuideLimitVo value = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
        if (value != null && value.ID == id)
        {
            return value.ID;
        }
        return 0;
    }
}
