/*
 * Tracks main-view buttons whose functions are not yet unlocked and plays a fly-in animation when
 * one unlocks. On first access, Init groups SysFunctionTrailerVo rows by their child path under
 * MainView and keeps a FunOpenVo only for buttons that still have locked function ids. Asking
 * CheckNeedAddToOpenList about a button triggers the unlock check. The first newly unlocked id
 * with an icon starts the MainView fly coroutine and becomes the single in-flight target held in
 * openVo. When the animation ends, OnRunEndHandler fires any pending guide callback, and Reset
 * prunes fully unlocked entries before the next round.
 */
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.main
{
    class FunOpenMgr
    {
        private static FunOpenMgr _instance;

        public static float t1 = 0.1f;
        public static float t2 = 0.15f;
        public static float t3 = 0.2f;
        public static float t4 = 0.25f;

        public static float AfterT = 0.5f;

        // 当前飞行开启功能ID
        private uint CurFlyFunId = 0;

        // 当前飞行开启功能
        private FunOpenVo openVo = null;

        // 飞行开启功能任务
        private CoroutineTask task = null;

        // 开启功能标记字典
        private Dictionary<GameObject, FunOpenVo> dic;

        // 初始化标记
        public bool IsInited { get; set; }

        // 飞行开启功能运行标记
        public bool IsRunning { get; private set; }

        // 开启功能运行结束后所需回调（当前主要针对进入主界面后的新手引导）
        private System.Action guideCallBack;

        /// <summary>
        /// Init runs here and runs again from Instance whenever IsInited is false, so setting
        /// IsInited to false makes the next access rebuild dic.
        /// </summary>
        public FunOpenMgr()
        {
            this.Init();
        }

        private void Init()
        {
            if (IsInited) return;
            IsInited = true;

            // MainView must already exist; every configured path is resolved relative to its
            // GameObject.
            GameObject mianViewGo = Singleton<MainView>.Instance.gameObject;

            this.dic = new Dictionary<GameObject, FunOpenVo>();

            List<SysFunctionTrailerVo> list = BaseDataMgr.instance.GetDataListByType<SysFunctionTrailerVo>();

            // Rows sharing a path collapse into one FunOpenVo: an unlocked row only marks it open,
            // and a locked row adds its id to the pending list. Example: two rows on one button,
            // one unlocked and one locked, give an open entry with one pending id.
            Dictionary<string, FunOpenVo> tempDic = new Dictionary<string, FunOpenVo>();
            foreach (SysFunctionTrailerVo vo in list)
            {
                bool open = OpenLevelLimitManager.CheckOpenStateByCondition(vo.lvl, vo.condition);

                if (tempDic.ContainsKey(vo.path))
                {
                    FunOpenVo alreadyVo = tempDic[vo.path];
                    if (open)
                    {
                        alreadyVo.IsOpend = true;
                    }
                    else
                    {
                        alreadyVo.AddFunId(vo.id);
                    }
                }
                else
                {
                    GameObject go = NGUITools.FindChild(mianViewGo, vo.path);
                    // A row whose path has no child under the main view is dropped; a later row
                    // with the same path tries the lookup again, since nothing was stored in
                    // tempDic.
                    if (go == null) continue;

                    FunOpenVo newVo = new FunOpenVo(go, new List<uint>());

                    if (open)
                    {
                        newVo.IsOpend = true;
                    }
                    else
                    {
                        newVo.AddFunId(vo.id);
                    }

                    tempDic.Add(vo.path, newVo);
                }
            }

            // Only buttons with at least one locked id are tracked. Buttons whose functions were
            // all unlocked at init, and buttons not listed at all, come back null from
            // FindVoByTarget and count as open.
            foreach (FunOpenVo vo in tempDic.Values)
            {
                if (vo.HasFunIds)
                {
                    dic.Add(vo.Target, vo);
                }
            }

            ClearData();
        }

        /// <summary>
        /// Replaces any earlier callback, and calling with no argument clears it; it runs at most
        /// once, at the next OnRunEndHandler.
        /// </summary>
        public void AddGuideCallBack(System.Action callBack = null)
        {
            this.guideCallBack = callBack;
        }

        /// <summary>
        /// Forgets the in-flight target but leaves the coroutine held in task alone; only
        /// StopFlyTask stops it.
        /// </summary>
        private void ClearData()
        {
            CurFlyFunId = 0;

            IsRunning = false;

            if (this.openVo != null)
            {
                this.openVo = null;
            }
        }

        /// <summary>
        /// 飞行开启动画运行结束回调
        /// </summary>
        public bool OnRunEndHandler()
        {
            // Returns true only when a guide callback was waiting; it is cleared after invoking,
            // so a later run end does not repeat it.
            bool ret = false;
            if (this.guideCallBack != null)
            {
                this.guideCallBack.Invoke();
                this.guideCallBack = null;

                ret = true;
            }

            Reset();

            return ret;
        }

        private void Reset()
        {
            ClearData();

            // Removals are collected first because removing from dic while enumerating dic.Values
            // throws an InvalidOperationException.
            List<FunOpenVo> removeList = null;

            foreach (FunOpenVo vo in dic.Values)
            {
                // vo.Reset drops every id that is now unlocked and clears IsNewOpend; entries left
                // with no ids stop being tracked for good.
                vo.Reset();

                if (vo.HasFunIds == false)
                {
                    if (removeList == null)
                    {
                        removeList = new List<FunOpenVo>();
                    }
                    removeList.Add(vo);
                }
            }

            if (removeList != null)
            {
                foreach (FunOpenVo vo in removeList)
                {
                    dic.Remove(vo.Target);
                }
            }
        }

        public bool CheckNeedAddToOpenList(GameObject go)
        {
            // Order matters: reading IsOpend here latches IsNewOpend when a locked id has just
            // unlocked, and CheckFlyState may then start the animation for that button.
            bool isOpend = this.CheckIsOpen(go);

            if (isOpend == false)
            {
                return false;
            }

            bool isOpenAndFly = this.CheckFlyState(go);

            // While this button is the fly target and still marked newly unlocked, it is left out
            // (false) and appears only after the animation; once Reset clears IsNewOpend it
            // returns true.
            if (isOpenAndFly)
            {
                FunOpenVo vo = this.FindVoByTarget(go);

                return !vo.IsNewOpend;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 查找
        /// </summary>
        public bool CheckIsOpen(GameObject go, out bool allOpen)
        {
            // Untracked buttons report both open and fully open. For a tracked button, allOpen
            // also needs every remaining pending id to be unlocked now.
            FunOpenVo vo = this.FindVoByTarget(go);
            if (vo == null)
            {
                allOpen = true;
                return true;
            }
            
            bool isAllOpen = vo.IsOpend;

            // 所有功能开启
            allOpen = isAllOpen && vo.IsAllOpen;

            return vo.IsOpend;
        }

        // 检查功能是否开启1级（如果有一个功能开启则返回true）
        private bool CheckIsOpen(GameObject go)
        {
            // True when the button is untracked or any one of its functions is unlocked; reading
            // IsOpend may latch the entry open.
            FunOpenVo vo = this.FindVoByTarget(go);
            if (vo == null)
            {
                return true;
            }

            return vo.IsOpend;
        }

        /// <summary>
        /// 通过GameObject查找已经标记的FunOpenVo
        /// </summary>
        public FunOpenVo FindVoByTarget(GameObject go)
        {
            // Returns null for buttons not in dic, and the callers here treat null as open.
            if (dic.ContainsKey(go))
            {
                return dic[go];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 检查生起飞行开启功能状态
        /// </summary>
        private bool CheckFlyState(GameObject go)
        {
            // Only one animation runs at a time: while openVo is set, no new unlock is checked and
            // only that button counts as flying.
            if (this.openVo != null)
            {
                return this.openVo.Target == go;
            }

            FunOpenVo vo = this.FindVoByTarget(go);
            if (vo == null)
            {
                return false;
            }

            // Removes every now-unlocked id from the entry and returns the first one, or 0 if none
            // has unlocked.
            uint funIdUint = vo.CheckOpenFunIdAndDelete();

            if (funIdUint != 0)
            {
                SysFunctionTrailerVo funVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(funIdUint);
                // An id without an icon is consumed silently: it has already been removed from the
                // entry, but no animation starts and openVo stays null.
                if (string.IsNullOrEmpty(funVo.icon) == false)
                {
                    CurFlyFunId = funIdUint;

                    this.openVo = vo;

                    // Stops any earlier coroutine so that task tracks at most one fly coroutine.
                    this.StopFlyTask();

                    this.task = CoroutineManager.StartCoroutine(Singleton<MainView>.Instance.ShowFunFlyIcon(funVo, vo));
                    
                    IsRunning = true;
                }
            }

            return this.openVo != null && this.openVo.Target == go;
        }

        public void Test()
        {
            // Forces the fly animation for function id 7 on one fixed button; it sets IsNewOpend
            // but leaves openVo, CurFlyFunId and IsRunning untouched.
            SysFunctionTrailerVo funVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(7u);

            FunOpenVo openVo = this.FindVoByTarget(Singleton<MainView>.Instance.FindChild("topleft/juese/btn_fuben"));
            openVo.IsNewOpend = true;

            StopFlyTask();
            this.task = CoroutineManager.StartCoroutine(Singleton<MainView>.Instance.ShowFunFlyIcon(funVo, openVo));
        }

        private void StopFlyTask()
        {
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
                task = null;
            }
        }

        public static FunOpenMgr Instance
        {
            get
            {
                // Created on first access, and Init is retried whenever IsInited is false.
                if (_instance == null)
                {
                    _instance = new FunOpenMgr();
                }

                if (!_instance.IsInited)
                {
                    _instance.Init();
                }

                return _instance;
            }
        }
    }

    /// <summary>
    /// Unlock state for one main-view button: its GameObject, the ids of its functions that are
    /// still locked, a latched opened flag and a newly-opened flag that lasts until Reset.
    /// </summary>
    public class FunOpenVo
    {
        private GameObject go; //功能对应的GameObject

        private List<uint> funIds; //对应多个开启功能的ID

        private bool isOpend;

        public bool IsNewOpend { get; set; }

        public FunOpenVo(GameObject go, List<uint> funIds)
        {
            this.go = go;
            this.funIds = funIds;
        }
        
        /// <summary>
        /// Drops the unlocked ids, discarding the returned id, and then clears IsNewOpend.
        /// </summary>
        public void Reset()
        {
            this.CheckOpenFunIdAndDelete();

            this.IsNewOpend = false;
        }

        /// 对应的功能是否开启
        public bool IsOpend
        {
            get
            {
                // Latches: the first time any pending id is unlocked, isOpend and IsNewOpend are
                // set and stay set, so later reads return true even after that id is removed.
                if (!isOpend)
                {
                    foreach (uint funId in funIds)
                    {
                        if (IsOpenFunId(funId))
                        {
                            this.IsOpend = true;
                            this.IsNewOpend = true;

                            return true;
                        }
                    }

                    return false;
                }

                return true;
            }
            set
            {
                isOpend = value;
            }
        }

        // 对应的功能是否全部开启
        public bool IsAllOpen
        {
            get
            {
                // No pending ids means nothing is left locked, so the answer is true.
                if (HasFunIds == false)
                {
                    return true;
                }

                foreach (uint funId in funIds)
                {
                    if (!IsOpenFunId(funId))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public void AddFunId(uint funId)
        {
            // Creates the list on demand; duplicate ids are not filtered.
            if (funIds == null)
            {
                funIds = new List<uint>() { funId };
            }
            else
            {
                funIds.Add(funId);
            }
        }

        public GameObject Target
        {
            get
            {
                return go;
            }
        }

        public void ChangeTarget(GameObject go)
        {
            this.go = go;
        }

        public bool HasFunIds
        {
            get
            {
                return (funIds != null && funIds.Count > 0);
            }
        }

        /// <summary>
        /// 对应的功能ID是否开启
        /// </summary>
        public bool IsOpenFunId(uint funId)
        {
            // Each call looks up the config row and re-evaluates level and condition, so the
            // answer follows the player's current state.
            SysFunctionTrailerVo funVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(funId);
            return OpenLevelLimitManager.CheckOpenStateByCondition(funVo.lvl, funVo.condition);
        }

        public uint CheckOpenFunIdAndDelete()
        {
            List<uint> deleteList = null;

            uint funId = 0;
            uint returnValue = 0;

            if (HasFunIds == false)
            {
                return 0;
            }

            // Ids are only collected inside the loop and removed afterwards, so indexes stay valid
            // while iterating. Example: funIds [3, 5, 8] with 5 and 8 unlocked returns 5 and
            // leaves [3].
            int count = funIds.Count;
            for (int i = 0; i < count; i++)
            {
                funId = funIds[i];

                if (IsOpenFunId(funId))
                {
                    if (deleteList == null)
                    {
                        deleteList = new List<uint>();
                    }
                    deleteList.Add(funId);

                    if (returnValue == 0)
                    {
                        returnValue = funId;

                        // Sets the new-open flag only on the first transition; an entry already
                        // latched through IsOpend keeps its current IsNewOpend.
                        if (this.isOpend == false)
                        {
                            isOpend = true;
                            IsNewOpend = true;
                        }
                    }
                }
            }

            if (deleteList != null)
            {
                foreach (uint vo in deleteList)
                {
                    funIds.Remove(vo);
                }
            }

            // 0 means nothing unlocked, so an id of 0 can never be reported.
            return returnValue;
        }
    }
}
