/*
 * Holds the crystal/memory feature state pushed by MemoryStreamControl and signals views through
 * DataUpdate codes. A state message sets the open flag and refreshes the activity button, and when
 * the flag is set it asks the server for the pass state. Task info is kept as the last message
 * received.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.module.Experience;
using XLua;


[Hotfix(HotfixFlag.Stateless)]
class MemoryStreamMode : BaseMode<MemoryStreamMode>
{
    public const int MEMORY_STREAM_MAX = 9;

    public const byte UPDATE_TIPS_INFO = 111;
    public const byte UPDATE_INFO = 112;

	public BattleFieldTaskInfoMsg_126_3 m_TipsInfo;
	public bool _IsCrystalOpen;
    public bool _IsMemoryPass;
	public bool IsCrystalOpen { 
        get {
           // The feature counts as open only when the server flag is set and the open-level check
           // also passes.
           return  _IsCrystalOpen && OpenLevelLimitManager.CheckOpenState(365,false);
        }
        private set{
                _IsCrystalOpen = value;
                Singleton<ExperienceMode>.Instance.UpdateActBtn(365, IsCrystalOpen);
        }
    }

    public void UpdateInfo(BattleFieldStateMsg_126_1 msg)
    {
        IsCrystalOpen = msg.state == 1;
        // This tests the raw server flag, not the level-checked property, so the pass request goes
        // out even before the level check passes.
        if (_IsCrystalOpen)
        {
            Singleton<MemoryStreamControl>.Instance.Send_126_2();
        }
        DataUpdate(UPDATE_INFO);
    }
    public void UpdatePass(bool pass)
    {
        _IsMemoryPass = pass;
    }
    public void UpdateTipsInfo(BattleFieldTaskInfoMsg_126_3 msg)
    {
        m_TipsInfo = msg;
        DataUpdate(UPDATE_TIPS_INFO);
    }

    public static SysBattleFieldVo GetBattleVo(uint mapid, uint r)
    {
        List<SysBattleFieldVo> list = BaseDataMgr.instance.GetDataListByType<SysBattleFieldVo>();
        foreach (var v in list)
        {
            // The first matching row wins; null is returned when no row matches both ids.
            if (v.map_id == mapid && v.rebirth_id == r) return v;
        }
        return null;
    }

}
