/*
 * Tracks progress toward clearing the current dungeon map and starts the end-of-stage slow-motion
 * effect when a goal is met. Gameplay code reports events through addCopyClearData, which checks
 * them against MapParser.Instance.ClearType and the targets in MapParser.Instance.ClearData. When
 * a goal is reached, CopyClearedOver records the finished map, sets HasOvered and briefly slows
 * time. clearCopyClearData resets the per-stage flags and counters, so it has to run before a new
 * stage starts counting. Each member first checks its XLua DelegateBridge, and when a hotfix is
 * registered it hands the call over and skips the C# body.
 */
namespace com.game.module.copy
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// A lazily created singleton reached through Instance, holding the clear state for whichever
    /// map is active.
    /// </summary>
    public class CopyClearManager
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isStartOverEffect;
        /// <summary>
        /// The MapParser map id captured when the last clear fired; clearCopyClearData does not
        /// reset it.
        /// </summary>
        public uint overMapId;
        /// <summary>
        /// While true, addCopyClearData ignores every event. clearCopyClearData sets it back to
        /// false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _notComputeData;
        /// <summary>
        /// Set only by CopyClearedOver. Once true, later events are ignored until
        /// clearCopyClearData resets it.
        /// </summary>
        private bool _hasOvered;
        private int _killedMonsters;
        /// <summary>
        /// XLua hotfix slots, one per member. When a slot is non-null, that member runs the
        /// registered replacement instead of its C# body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_Instance;
        private static CopyClearManager _instance;
        private static DelegateBridge __Hotfix0_set_Instance;
        private static DelegateBridge __Hotfix0_LuanDouMiniOver;
        private static DelegateBridge __Hotfix0_get_IsStartOverEffect;
        private static DelegateBridge __Hotfix0_set_IsStartOverEffect;
        private static DelegateBridge __Hotfix0_CopyClearedOver;
        private static DelegateBridge __Hotfix0_get_NotComputeData;
        private static DelegateBridge __Hotfix0_set_NotComputeData;
        private static DelegateBridge __Hotfix0_get_HasOvered;
        private static DelegateBridge __Hotfix0_clearCopyClearData;
        private static DelegateBridge __Hotfix0_addCopyClearData;

        public CopyClearManager()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Counts one gameplay event toward the clear goal of the active map. The meaning of value
        /// and value2 depends on type. Events are dropped once the stage is over or while
        /// NotComputeData is set.
        /// </summary>
        public void addCopyClearData(CopyClearDataType type, uint value, ulong value2 = 0L)
        {
            DelegateBridge bridge = __Hotfix0_addCopyClearData;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1378(this, type, value, value2);
            }
            else if (!this._hasOvered && !this.NotComputeData)
            {
                // The kill counter goes up for every kill, whatever the clear type.
                if (type == CopyClearDataType.TYPE_KILL_MONSTER)
                {
                    this._killedMonsters++;
                }
                // This is the live list from MapParser, so the currentValue increments below
                // change the shared targets in place.
                List<CopyClearData> clearData = MapParser.Instance.ClearData;
                switch (MapParser.Instance.ClearType)
                {
                    // For these two clear types, killing any monster whose SysMonsterVo quality is
                    // at least 3 triggers the clear. It passes false, so HasOvered stays false and
                    // later events are still counted.
                    case 1:
                    case 3:
                        if (type == CopyClearDataType.TYPE_KILL_MONSTER)
                        {
                            SysMonsterVo dataById = BaseDataMgr.instance.GetDataById<SysMonsterVo>(value);
                            if ((dataById != null) && (dataById.quality >= 3))
                            {
                                this.CopyClearedOver(false);
                            }
                        }
                        break;
                    // value is a monster id. Every target entry with that id gets one more kill.
                    // For example, a single target {id 101, num 2} reaches its goal on the second
                    // kill of monster 101.
                    case 2:
                        if (type == CopyClearDataType.TYPE_KILL_MONSTER)
                        {
                            for (int index = 0; index < clearData.Count; index++)
                            {
                                if (clearData[index].id == value)
                                {
                                    clearData[index].currentValue++;
                                }
                            }
                            bool allReached = true;
                            // The stage ends only when every target has reached its num. An empty
                            // ClearData leaves allReached true, so the first kill on such a map ends it.
                            for (int index = 0; index < clearData.Count; index++)
                            {
                                if (clearData[index].currentValue < clearData[index].num)
                                {
                                    allReached = false;
                                    break;
                                }
                            }
                            if (allReached)
                            {
                                this.CopyClearedOver(true);
                            }
                        }
                        break;
                    // Ends the stage only when the reported value exactly equals the num of the
                    // first target. A value that passes num without ever equalling it does not
                    // trigger the clear.
                    case 4:
                        if (((type == CopyClearDataType.TYPE_CONTINUE_CUT) && (clearData.Count >= 1)) && (clearData[0].num == value))
                        {
                            this.CopyClearedOver(true);
                        }
                        break;
                    // Works like the kill-target case, but counts collected item ids. It has the
                    // same rule: an empty ClearData ends the stage on the first collect event.
                    case 5:
                        if (type == CopyClearDataType.TYPE_COLLECT_ITEM)
                        {
                            for (int i = 0; i < clearData.Count; i++)
                            {
                                if (clearData[i].id == value)
                                {
                                    clearData[i].currentValue++;
                                }
                            }
                            bool allDone = true;
                            for (int i = 0; i < clearData.Count; i++)
                            {
                                if (clearData[i].currentValue < clearData[i].num)
                                {
                                    allDone = false;
                                    break;
                                }
                            }
                            if (allDone)
                            {
                                this.CopyClearedOver(true);
                            }
                        }
                        break;
                    case 6:
                        // value is compared against the first target's id and value2 against its
                        // num. Both must be no greater than those limits for the clear to fire.
                        if (((type == CopyClearDataType.TYPE_LIVE_TIME) && (clearData.Count >= 1)) && ((clearData[0].id >= value) && ((ulong) clearData[0].num >= value2)))
                        {
                            this.CopyClearedOver(true);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing on mirror copies. needOver decides whether HasOvered latches and blocks
        /// further events.
        /// </summary>
        private void CopyClearedOver(bool needOver = true)
        {
            DelegateBridge bridge = __Hotfix0_CopyClearedOver;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp46(this, needOver);
            }
            else if (!MapParser.Instance.IsMirrorCopy)
            {
                this._hasOvered = needOver;
                // IsStartOverEffect stays true only for the slow-motion window, until the timer
                // callback below clears it.
                this.IsStartOverEffect = true;
                this.overMapId = MapParser.Instance.MapId;
                // Slows the game to a fifth of normal speed. After a 0.4 delay, the vp_Timer
                // callback sets timeScale back to 1 and clears the flag. Two clears within that
                // window each schedule their own restore.
                Time.timeScale = 0.2f;
                vp_Timer.In(0.4f, delegate {
                    Time.timeScale = 1f;
                    this.IsStartOverEffect = false;
                }, null);
            }
        }

        /// <summary>
        /// Ends the stage straight away and latches HasOvered, without checking any ClearData
        /// targets.
        /// </summary>
        public void LuanDouMiniOver()
        {
            DelegateBridge bridge = __Hotfix0_LuanDouMiniOver;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.CopyClearedOver(true);
            }
        }

        public static CopyClearManager Instance
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_Instance;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp1377();
                }
                // Creates the instance on first access and returns the same one on every later
                // call.
                if (_instance == null)
                {
                    CopyClearManager manager = new CopyClearManager();
                    _instance = manager;
                    return manager;
                }
                return _instance;
            }
            private set
            {
                DelegateBridge bridge = __Hotfix0_set_Instance;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp13(value);
                }
            }
        }

        public bool NotComputeData
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_NotComputeData;
                return (bridge == null) ? this._notComputeData : bridge.__Gen_Delegate_Imp38(this);
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_NotComputeData;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp46(this, value);
                }
                else
                {
                    this._notComputeData = value;
                }
            }
        }

        public bool IsStartOverEffect
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsStartOverEffect;
                return ((bridge == null) ? this._isStartOverEffect : bridge.__Gen_Delegate_Imp38(this));
            }
            set
            {
                DelegateBridge bridge = __Hotfix0_set_IsStartOverEffect;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp46(this, value);
                }
                else
                {
                    this._isStartOverEffect = value;
                }
            }
        }

        public bool HasOvered
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_HasOvered;
                return ((bridge == null) ? this._hasOvered : bridge.__Gen_Delegate_Imp38(this));
            }
        }

        /// <summary>
        /// Resets the kill count, the finished flag and NotComputeData. It leaves overMapId and the
        /// currentValue counts inside MapParser's ClearData unchanged.
        /// </summary>
        public void clearCopyClearData()
        {
            DelegateBridge bridge = __Hotfix0_clearCopyClearData;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this._killedMonsters = 0;
                this._hasOvered = false;
                this.NotComputeData = false;
            }
        }
    }
}
