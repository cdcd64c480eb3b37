/*
 * Holds star maze state that StarMazeControl writes from server replies and views read: the
 * exchange list, pass and entry flags, the portal position, reward counters and the tip flag.
 * Changes are announced through DataUpdate codes 1001 to 1003 on this mode. StarMaze arms a
 * one-shot map-change listener that shows a message on the next scene change. Setting ShowTips
 * forwards the state to ExperienceMode and may open an activity hint.
 */
using System.Collections.Generic;
using Proto;
using UnityEngine;
using com.game.manager;
using com.game.module.map;
using com.game.module.StarMaze;
using com.game.module.test;
using com.game.data;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.Experience;
using com.game.module.RoleReborn;

namespace com.game.module.StarMaze
{
public class StarMazeMode : BaseMode<StarMazeMode>
{
    public const int ExchangeGoodsListUpdate = 1001;
    public const int MazeInfoListUpdate = 1002;
    public const int UPDATE_REWARD_TIME = 1003;
    public List<PCustomDataType.PKeyValue> exchangeGoodsList = new List<PCustomDataType.PKeyValue>();
    public bool TodayPass;
    public bool CanEnter;
    // 地图传送界面红点显示
    public override bool ShowTips
    {
        // The tip reads true only when the stored value is true and open state 158 also passes at
        // the moment of reading.
        get { return base.ShowTips && OpenLevelLimitManager.CheckOpenState(158); }
        set
        {
            base.ShowTips = value;
            UpdateActBtnState();
        }
    }

    private static string string1 = LanguageManager.GetWord("StarMazeMode_100");
    private static string string2 = LanguageManager.GetWord("StarMazeMode_200");

    private byte pos;
    public byte Pos
    {
        get 
        { return pos; }
        set 
        { pos = value; }
    }

    /// <summary>
    /// Id of the last star maze map entered. Zero means none, which suppresses the comparison
    /// message on the next maze map.
    /// </summary>
    public int lastStarMazeMapID;

	public void StarMaze()
	{
        // Each call adds the handler again. OnChangeMap removes it only after handling code 40010.
        Singleton<MapMode>.Instance.dataUpdated += OnChangeMap;
	}

    bool HasOpen = false;


    public void OnChangeMap(object sender, int code)
    {
        if (code == 40010)
        {
            if (MapParser.Instance.IsStarMaze)
            {
                if (lastStarMazeMapID > 0)
                {
                    // A map id not above the last one shows string1, and a higher id shows
                    // string2. Going from 5 to 6 gives string2, while going from 6 to 5 or staying
                    // on 6 gives string1.
                    if (lastStarMazeMapID >= MapParser.Instance.MapVo.id)
                        MessageManager.Show(string1 + MapParser.Instance.MapVo.name);
                    else
                    {
                        MessageManager.Show(string2 + MapParser.Instance.MapVo.name);
                    }
                }
                lastStarMazeMapID = MapParser.Instance.MapVo.id;
            }
            else
            {
                // Moving to a non-maze map uses string1 and resets the last id to zero.
                MessageManager.Show(string1 + MapParser.Instance.MapVo.name);
                lastStarMazeMapID = 0;
            }
            Singleton<MapMode>.Instance.dataUpdated -= OnChangeMap;
        }
    }

    public void OnUpdateMazeInfo(StarMazeActivityInfoMsg_74_8 msg)
    {
        // Forwards the whole reply to listeners under MazeInfoListUpdate without storing any of
        // it.
        DataUpdateWithParam(MazeInfoListUpdate, msg);
    }

    //更新副本奖励次数  数据更新 隔10秒 你还不上去领取 我就提示你
    public uint m_RewardTime;
    public void UpdateTime(uint lastHitTimes, uint joinTimes)
    {
        m_RewardTime = lastHitTimes;

        m_joinTimes = joinTimes;
        CheckRemainKill();
        DataUpdate(UPDATE_REWARD_TIME);
    }
    float m_LastTime = 0f;
    public uint m_joinTimes;

    public void CheckRemainKill()
    {
        // Runs at most once per ten seconds of Time.time, and m_LastTime advances even when no
        // message is shown. The message also requires both counters to be zero and the current map
        // to be a star maze.
        if (Time.time > m_LastTime + 10f)//最低十秒提示一次  但是不允许你在地图外进行提示 其他部分可以
        {
            m_LastTime = Time.time;

            if (m_RewardTime == 0 && m_joinTimes == 0)
            {
                if (MapParser.Instance.IsStarMaze)
                    MessageManager.Show(LanguageManager.GetWord("StarMazeMode_300"));
            }
        }
    }

    void UpdateActBtnState()
    {
        Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, 
            new ExperienceActBtnUpdateEvent(158, ShowTips));
        if (ShowTips)
        {
            var vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(158u);
            // Before the first sign-in show, the activity is handed to ExperienceMode. After it,
            // the hint view opens at most once per instance, guarded by HasOpen and by the view
            // not already being open.
            if (!Singleton<ExperienceMode>.Instance.isFirstSignInShow)
            {
                Singleton<ExperienceMode>.Instance.SetActivityShow(vo);
            }
            else
            {
                if (!Singleton<ActivityOpenHintView>.Instance.IsOpened && !HasOpen)
                {
                    Singleton<ActivityOpenHintView>.Instance.OpenTheView(vo);
                    HasOpen = true;
                }
            }
        }
        Singleton<ExperienceMode>.Instance.UpdateActBtn(158, ShowTips);
    }
}
}
