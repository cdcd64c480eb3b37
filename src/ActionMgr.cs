/*
 * Drives a character's Animation component from a shared action table and an integer state
 * machine. initActData parses a binary blob into a static map of roles. Each role has named states
 * that hold timed events and state-check transitions. InitAnimation picks one role by id and
 * attaches its events to the matching clips. Callers change behaviour through SetState, which
 * stores a requested value that the current clip's transitions test, or through the
 * Set*Immediately helpers. PlayAnimation rewrites the clip name for wings, mounts, city maps and
 * clip variants, then ReallyPlay starts the clip and records CurClipName, whose setter derives
 * State from ClipState.
 */
using com.game.vo;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using com.elrinia.bases.display;
using Proto;


/// <summary>
/// Start and InitAnimation both fetch ActionEventController, and ReallyPlay calls its InitLoopNum
/// whenever the played clip changes, so the component must be present.
/// </summary>
[RequireComponent (typeof (ActionEventController))]
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ActionMgr : MonoBehaviour
{
    /// <summary>
    /// Only its runtime type is checked here: PlayerDisplay enables the seated height offset in
    /// CurClipName, and PetDisplay enables the idle timer in ReallyPlay.
    /// </summary>
    public BaseDisplay display;
    /// <summary>
    /// 临时的状态
    /// </summary>
    private int _tempState = 0;
    /// <summary>
    /// 是否使用R版动作
    /// </summary>
    public int isRAction = 0;
    /// <summary>
    /// 是否需要动作切换
    /// </summary>
    public bool NeedActionReplace = false;
    /// <summary>
    /// 翅膀动画
    /// </summary>
    public Animation WingAnimation = null;
    /// <summary>
    /// Appended to wing clip names in WingPlay, so the default 1 selects "idel_01" or "run_01".
    /// </summary>
    public int WingRole = 1;
    /// <summary>
    /// 坐骑动画
    /// </summary>
    public Animation MountAnimation = null;
    /// <summary>
    /// Selects the ride clip rewrite in PlayAnimation: values 1 to 5 each map idel and run to a
    /// ride pair, with 3 and 4 also keyed on sex; any other value leaves the names unchanged.
    /// </summary>
    public int MountType = 0;

    /// <summary>
    /// Read only for MountType 3 and 4, where 1 picks one ride clip pair and every other value
    /// picks the other.
    /// </summary>
    public int sex = 0;

    /// <summary>
    /// 当前状态值
    /// </summary>
    public int _state = 0;
    /// <summary>
    /// Backing field of CurClipName; writing it directly skips the State and offsetY updates done
    /// in the setter.
    /// </summary>
    public string _curClipName;
    /// <summary>
    /// Role chosen by InitAnimation from the static table; while it is null, PlayAnimation only
    /// records the clip name and SetState returns false.
    /// </summary>
    private ARole aRole;
    private ActionEventController acEventController;
    /// <summary>
    /// Set by Start; before that, SetState parks its request in _notStartState and PlayAnimation
    /// only records the name, and Start replays both.
    /// </summary>
    private bool isStart = false;
    private int _notStartState = 0;
    /// <summary>
    /// Assigned in Start and read by SetState, which refuses every state except 0 and 1 while the
    /// object is inactive.
    /// </summary>
    private GameObject cachedObject;
    /// <summary>
    /// Tracks whether offsetY is currently lowered, so the setter changes it only on entering or
    /// leaving a seated ride clip.
    /// </summary>
    private bool sitState = false;
    /// <summary>
    /// -0.6 while a PlayerDisplay plays a seated ride clip, otherwise 0.
    /// </summary>
    public float offsetY = 0;

    /// <summary>
    /// Static and shared by every instance; initActData clears and refills it, so it must run
    /// before InitAnimation can find any role id.
    /// </summary>
    private static Dictionary<string, ARole> roleList = new Dictionary<string, ARole>();
    //人物动作状态字典
    private static Dictionary<string, int> ClipState = new Dictionary<string, int>{
		{"idel",0},
		{"run",1},
        {"idel_city",0},
        {"idel_city1",0},
		{"run_city",1},
		
		{"ride_idel",0},
		{"ride_run",1},
		{"ride_idel1",0},
		{"ride_run1",1},
		{"roll",2},
		{"attack1",3},
		{"attack2",4},
		{"attack3",5},
		{"attack4",6},
		{"skill1",7},
		{"skill2",8},
		{"skill3",9},
        {"skill4",17},
        {"die",11},
		{"hit",10},
		{"hitfly",14},
		{"victory",18},
		{"float",19},
		{"jump",43},
		{"gather",21},
		{"arder1",30},
		{"wedding",38},
		{"rest1",111},
		{"rest2",112},
		{"show",22},
		{"show2",46},
		{"feedback",23},
		{"hitdown",12},
        {"ride_wed1",39},//坐骑上婚礼男
		{"ride_wed2",40},//坐骑上婚礼女
		{"wedding1",41},//走路婚礼男
		{"wedding2",42},//婚礼男
        {"ride_run2",1},
        {"ride_idel2",0}
		};

    /// <summary>
    /// Realtime timestamp taken when a pet entered its idel clip; 0 means the timer is off.
    /// </summary>
    private float lastPetIdleTime = 0;

    /// <summary>
    /// 宠物发呆  多长时间出休闲动作  10 秒
    /// </summary>
    public const float PetIdleWiatTime = 10f;

    /// <summary>
    /// Result of the most recent Play call; ReallyPlay updates CurClipName only when the clip
    /// existed.
    /// </summary>
    private bool haveClip = false;


    /// <summary>
    ///行走速度  
    /// </summary>
    private float _speed = 1.0f;

    private int next_Arder = 1;


    /// <summary>
    /// Looks the component up on each access instead of caching it.
    /// </summary>
    private Animation animation
    {
        get { return GetComponent<Animation>(); }
    }

    /// <summary>
    /// Completes deferred work: a state requested before Start is applied now, and a clip name
    /// recorded by an early PlayAnimation is played.
    /// </summary>
    private void Start()
    {
        cachedObject = gameObject;
        acEventController = GetComponent<ActionEventController>();
        isStart = true;
        if (_notStartState != 0)
        {
            // isStart is already true, so the stored value now goes through SetState's normal
            // guards and transition checks.
            SetState(_notStartState);
            _notStartState = 0;
        }
        if (CurClipName != null)
        {
            PlayAnimation(CurClipName);
        }
    }

    /// <summary>
    /// Only these four ride clips count as seated; ride_idel1 and ride_run1, used by MountType 2,
    /// do not lower offsetY.
    /// </summary>
    private bool IsSitState(String action)
    {
        return action == "ride_idel" || action == "ride_idel2" || action == "ride_run" || action == "ride_run2";
    }

    /// <summary>
    /// Setting the name also recomputes State: "ride_run2" maps to 1 through ClipState, while a
    /// name not in the table takes the current _tempState.
    /// </summary>
    public string CurClipName
    {
        get { return _curClipName; }
        private set
        {
            _curClipName = value;
            if (display is com.elrinia.bases.display.character.PlayerDisplay)
            {
                if (IsSitState(value))
                {
                    if (!sitState)
                    {
                        sitState = true;
                        offsetY = -0.6f;
                    }
                }
                else
                {
                    if (sitState)
                    {
                        sitState = false;
                        offsetY = 0;
                    }
                }
            }

            // Null, empty and unknown names fall through to _tempState, so State then mirrors the
            // last requested state.
            if (!string.IsNullOrEmpty(_curClipName) && ClipState.ContainsKey(_curClipName))
            {
                State = ClipState[_curClipName];
            }
            else
            {
                State = _tempState;
            }
        }
    }
    /// <summary>
    /// Written only through the CurClipName setter; CheckIsShowCityState reads it to decide whether
    /// to replay idle.
    /// </summary>
    public int State
    {
        get
        {
            return _state;
        }
        private set
        {
            _state = value;
        }
    }
    public int TempState
    {
        get { return _tempState; }
    }

    /// <summary>
    /// The blob holds a function-name list, then the roles; each role has its asset name and
    /// states, and each state has timed events and state-check transitions, every list prefixed by
    /// a ushort count. The parsed objects are then converted into ARole instances that replace the
    /// whole static table. Duplicate role or state names make Dictionary.Add throw.
    /// </summary>
    public static void initActData(byte[] data)
    {
        // The bytes are copied into a stream positioned at 0 so that proto_util can read them
        // sequentially.
        MemoryStream ms = new MemoryStream();
        ms.Write(data, 0, data.Length);
        ms.Position = 0;
        ActionDataVo gd = new ActionDataVo();
        gd.functionList = new List<string>();
        gd.roleList = new Dictionary<string, ARoleVo>();
        //方法解析
        ushort fCount = proto_util.readUShort(ms);
        for (int i = 0; i < fCount; i++)
        {
            string f = proto_util.readString(ms);
            gd.functionList.Add(f);
        }

        //人物解析
        fCount = proto_util.readUShort(ms);
        for (int i = 0; i < fCount; i++)
        {
            ARoleVo rVo = new ARoleVo();
            rVo.Astates = new Dictionary<string, AStateVo>();
            rVo.assetName = proto_util.readString(ms);
            gd.roleList.Add(rVo.assetName, rVo);
            //人物动作解析
            ushort statesCount = proto_util.readUShort(ms);
            for (int j = 0; j < statesCount; j++)
            {
                AStateVo avo = new AStateVo();
                avo.AEvents = new List<AEventVo>();
                avo.AEventChanges = new List<AEventStateCheckVo>();
                avo.name = proto_util.readString(ms);
                rVo.Astates.Add(avo.name, avo);
                //动作方法解析
                ushort fcCount = proto_util.readUShort(ms);
                for (int k = 0; k < fcCount; k++)
                {
                    AEventVo avv = new AEventVo();
                    avo.AEvents.Add(avv);
                    // The raw value is scaled by 0.001 and stored as a byte; a raw 50000 gives 50,
                    // which becomes 0.5 of the clip length after the division by 100 below.
                    avv.time = (byte)(proto_util.readInt(ms) * 0.001f);
                    avv.functionIndex = proto_util.readInt(ms);
                    avv.intParameter = proto_util.readInt(ms);
                    avv.stringParameter = proto_util.readString(ms);
                    // An empty string is stored as null, so the resulting AnimationEvent carries
                    // no string argument.
                    if (string.IsNullOrEmpty(avv.stringParameter))
                        avv.stringParameter = null;
                    // A true flag marks an event that carries a combo check instead of a function
                    // call; its eqType, value and target action follow inline.
                    bool aVHasAEventChange = proto_util.readBool(ms);
                    if (aVHasAEventChange)
                    {
                        avv.aEventChange = new AEventStateCheckVo();
                        avv.aEventChange.eqType = (EqualsType)proto_util.readUByte(ms);
                        avv.aEventChange.value = proto_util.readInt(ms);
                        avv.aEventChange.actionId = proto_util.readString(ms);
                    }
                }
                //状态转换解析
                fcCount = proto_util.readUShort(ms);
                // State-level transitions, which PlayAnimation and SetState test in this order;
                // the first one that passes wins.
                for (int k = 0; k < fcCount; k++)
                {
                    AEventStateCheckVo astateCheckV = new AEventStateCheckVo();
                    avo.AEventChanges.Add(astateCheckV);
                    astateCheckV.eqType = (EqualsType)proto_util.readUByte(ms);
                    astateCheckV.value = proto_util.readInt(ms);
                    astateCheckV.actionId = proto_util.readString(ms);
                }
            }
        }
        // Runs only after the whole blob is parsed, so if a read throws, the previous table stays
        // in place.
        roleList.Clear();

        foreach (String roleName in gd.roleList.Keys)
        {
            ARoleVo rvo = gd.roleList[roleName];
            ARole role = new ARole();
            role.id = roleName;
            foreach (String aStateName in rvo.Astates.Keys)
            {
                AState astate = new AState();
                var avo = rvo.Astates[aStateName];
                astate.name = avo.name;
                foreach (AEventVo aevo in avo.AEvents)
                {

                    var aEvent = new AEvent();
                    // Converts the stored byte to a fraction of the clip length, capped at 1 so
                    // that the event never lands past the clip's end.
                    aEvent.time = aevo.time / 100f;
                    if (aEvent.time > 1)
                        aEvent.time = 1f;
                    aEvent.intParameter = aevo.intParameter;
                    aEvent.stringParameter = aevo.stringParameter;
                    if (aevo.aEventChange != null)
                    {
                        // Packs the check into "eqType,value,actionId" using the enum's name,
                        // which CheckStateString splits and parses back when the event fires.
                        aEvent.stringParameter = aevo.aEventChange.eqType + "," + aevo.aEventChange.value + "," + aevo.aEventChange.actionId;
                        //伪方法标记 用以检测动作连招
                        aEvent.functionName = "CheckStateString";
                    }
                    else
                    {
                        // functionIndex is used directly as a list index, so it must lie within
                        // the function list read above.
                        aEvent.functionName = gd.functionList[aevo.functionIndex];
                    }
                    astate.AEvents.Add(aEvent);
                }
                foreach (AEventStateCheckVo aevo in avo.AEventChanges)
                {
                    // Transition objects are shared by reference with the parsed data rather than
                    // rebuilt.
                    astate.AEventChanges.Add(aevo);
                }
                role.Astates.Add(aStateName, astate);
            }
            roleList.Add(roleName, role);
        }
    }

    /// <summary>
    /// 初始化动作时间  注册方法
    /// </summary>
    /// <returns>
    public bool InitAnimation(string id)
    {
        // Returns false without changing anything when initActData has not loaded this id.
        if (!roleList.ContainsKey(id)) return false;
        aRole = roleList[id];
        acEventController = GetComponent<ActionEventController>();
        // Starts the base idle clip, then resets the wing, mount and clip-variant settings to
        // their defaults.
        ReallyPlay("idel");
        _tempState = 0;
        isRAction = 0;
        WingAnimation = null;
        MountAnimation = null;
        MountType = 0;
        WingRole = 1;

        // Maps each clip to a table state name. Everything from the first "_r" onward is cut, so
        // "attack1_r2" becomes "attack1" and "ride_idel" becomes "ride". With NeedActionReplace,
        // only clips that contain "_2" after position 0 are kept, cut at "_2".
        foreach (AnimationState state in GetComponent<Animation>())
        {
            String clipName = state.name;
            if (clipName.IndexOf("_r") != -1)
            {
                clipName = clipName.Substring(0, clipName.IndexOf("_r"));
            }
            if (NeedActionReplace)
            {
                int index = clipName.IndexOf("_2");
                if (index > 0)
                {
                    clipName = clipName.Substring(0, index);
                }
                else
                {
                    continue;
                }
            }
            if (!aRole.Astates.ContainsKey(clipName))
                continue;
            var sVo = aRole.Astates[clipName];
            if (sVo != null)
            {
                // Events are added only to clips that have none yet, so repeated InitAnimation
                // calls do not duplicate them.
                if (state.clip.events.Length == 0)//如果动画时间没有被加载 加载时间
                {
                    foreach (AEvent eVo in sVo.AEvents)
                    {
                        AnimationEvent aEve = new AnimationEvent();
                        // Event time is the stored fraction times the clip length: a fraction of
                        // 0.5 on a 1.2 s clip fires at 0.6 s.
                        aEve.time = state.length * eVo.time;
                        // Unity invokes this method name by animation event dispatch;
                        // "CheckStateString" entries reach the private method of that name below.
                        aEve.functionName = eVo.functionName;
                        aEve.intParameter = eVo.intParameter;
                        aEve.stringParameter = eVo.stringParameter;
                        state.clip.AddEvent(aEve);
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="clipName"></param>
    private void PlayAnimation(string clipName)
    {
        // Returns quietly when this component, its GameObject or its Animation has been destroyed.
        if (!this || !gameObject || !animation) return;
        // Before Start or InitAnimation has run, only the name is recorded, and Start plays it
        // once it runs.
        if (!isStart || aRole == null || aRole.Astates == null)
        {
            CurClipName = clipName;
            return;
        }
        if (aRole.Astates.ContainsKey(clipName))
        {
            AState s = aRole.Astates[clipName];
            // The first passing transition recursively redirects to its target clip; a transition
            // that points back at the same clip ends the search and plays the clip itself.
            foreach (AEventStateCheckVo evo in s.AEventChanges)
            {
                if (CheckState_(evo))
                {
                    if (evo.actionId.Equals(clipName))
                    {
                        break;
                    }
                    PlayAnimation(evo.actionId);
                    return;
                }
            }
        }
        // The wing follows the body clip; arder1 becomes idel here, and that replacement also
        // carries on to the body clip below.
        if (WingAnimation != null)
        {
            if (clipName == "arder1")
            {
                clipName = "idel";
            }
            WingPlay(clipName);
        }
        if (MountAnimation != null)
        {
            if (clipName == "arder1")
            {
                clipName = "idel";
            }
            // Only idel and run are rewritten into a ride set: with MountType 3, run becomes
            // ride_run for sex 1 and ride_run2 for any other sex.
            switch (MountType)
            {
                case 1:
                    if (clipName.Equals("idel"))
                    {
                        clipName = "ride_idel";
                    }
                    else if (clipName.Equals("run"))
                    {
                        clipName = "ride_run";
                    }
                    break;
                case 2:
                    if (clipName.Equals("idel"))
                    {
                        clipName = "ride_idel1";
                    }
                    else if (clipName.Equals("run"))
                    {
                        clipName = "ride_run1";
                    }
                    break;
                case 3:
                    if (clipName.Equals("idel"))
                    {
                        clipName = sex == 1 ? "ride_idel" : "ride_idel2";
                    }
                    else if (clipName.Equals("run"))
                    {
                        clipName = sex == 1 ? "ride_run" : "ride_run2";
                    }
                    break;
                case 4:
                    if (clipName.Equals("idel"))
                    {
                        clipName = sex == 1 ? "ride_idel2" : "ride_idel";
                    }
                    else if (clipName.Equals("run"))
                    {
                        clipName = sex == 1 ? "ride_run2" : "ride_run";
                    }
                    break;
                case 5:
                    if (clipName.Equals("idel"))
                    {
                        clipName = "ride_idel2";
                    }
                    else if (clipName.Equals("run"))
                    {
                        clipName = "ride_run2";
                    }
                    break;
            }
            // MountPlay reduces the rewritten name to the mount's own idel or run clip.
            MountPlay(clipName);
        }
        ReallyPlay(clipName);
    }

    void Update()
    {
        // Ten real-time seconds after a pet entered idel, this requests state 30, the value
        // ClipState gives "arder1"; the current clip's transitions decide what plays.
        if (lastPetIdleTime != 0 && Time.realtimeSinceStartup - lastPetIdleTime > PetIdleWiatTime)
        {

            SetState(30);
            // Reset so that the request fires once per idle period; ReallyPlay re-arms it on the
            // next idel.
            lastPetIdleTime = 0;
        }
    }

    private void ReallyPlay(string clipName)
    {
        // Any clip cancels the pet idle timer, and only idel on a PetDisplay starts it again.
        lastPetIdleTime = 0;
        if (clipName == "idel" && display != null
            && display is com.elrinia.bases.display.character.PetDisplay)
            lastPetIdleTime = Time.realtimeSinceStartup;

        // City maps swap the idle and run clips: map type 8 uses idel_city1 and run_city, and
        // other city maps use idel_city and keep run.
        if (isCity)
        {
            if (com.game.MapParser.Instance.MapVo.type == 8)
            {
                if (clipName.Equals("idel"))
                {
                    clipName = "idel_city1";
                }
                else if (clipName.Equals("idel_city"))
                {
                    clipName = "idel_city1";
                }
                else if (clipName.Equals("run"))
                {
                    clipName = "run_city";
                }
            }
            else
            {
                if (clipName.Equals("idel"))
                {
                    clipName = "idel_city";
                }
                else if (clipName.Equals("run"))
                {
                    clipName = "run";
                }
            }
        }
        Animation ani = GetComponent<Animation>();
        // Adds the clip variant suffix: NeedActionReplace adds "_2", isRAction 1 adds "_r", and
        // any other nonzero value adds "_r" plus the number, so isRAction 3 turns attack1 into
        // "attack1_r3".
        if (NeedActionReplace)
        {
            Play(ani, clipName + "_2");
        }
        else
        {
            if (isRAction == 0)
            {
                // Gather is not played while FightSpirit is set, which leaves haveClip and
                // CurClipName as they were.
                if (MeVo.instance.FightSpirit != null && clipName == "gather")
                {
                    return;
                }
                Play(animation, clipName);
            }
            else if (isRAction == 1)
            {
                Play(ani, clipName + "_r");
            }
            else
            {
                Play(ani, clipName + "_r" + isRAction);
            }
        }
        // CurClipName keeps the unsuffixed name; the length and time getters add the suffix again
        // when they read it.
        if (haveClip)
        {
            if (CurClipName != clipName)
            {
                // The controller's loop count is reset only when the clip actually changes.
                acEventController.InitLoopNum();
            }
            CurClipName = clipName;
        }
    }

    /// <summary>
    /// Body, mount and wing all use this method, so haveClip reflects whichever played last;
    /// ReallyPlay calls it after MountPlay and WingPlay. A missing clip leaves the current
    /// animation running.
    /// </summary>
    private void Play(Animation ani, string action)
    {
        if (ani.GetClip(action) != null)
        {
            ani.Stop();
            ani.Play(action);
            haveClip = true;
        }
        else
        {
            haveClip = false;
        }
    }



    /// <summary>
    /// With no argument it follows CurClipName; any run-type name plays the mount's run clip, and
    /// everything else plays its idel.
    /// </summary>
    public void MountPlay(string clipName = null)
    {
        if (MountAnimation == null)
        {
            return;
        }
        if (clipName == null)
        {
            clipName = CurClipName;
        }

        string clip = "idel";
        if (clipName == "run" || clipName == "ride_run" || clipName == "run_city"
            || clipName == "ride_run1" || clipName == "ride_run2")
        {
            clip = "run";
        }
        Play(MountAnimation, clip);
    }

    /// <summary>
    /// die stops the wing and hides the wing effect on the controller's Me object. Any other clip
    /// shows the effect and plays idel_0N or run_0N, where N is WingRole, and does nothing if that
    /// clip is missing.
    /// </summary>
    public void WingPlay(string clipName = null)
    {
        if (WingAnimation == null)
        {
            return;
        }
        if (clipName == null)
        {
            clipName = CurClipName;
        }

        if (clipName == "die")
        {
            if (acEventController != null && acEventController.MeControler != null
                && acEventController.MeControler.Me != null)
                acEventController.MeControler.Me.IsShowWingEffect = false;
            WingAnimation.Stop();
            return;
        }
        else
        {
            if (acEventController != null && acEventController.MeControler != null
                && acEventController.MeControler.Me != null)
                acEventController.MeControler.Me.IsShowWingEffect = true;
        }

        string clip = "idel_0" + WingRole;
        if (clipName == "run" || clipName == "run_city" || clipName == "ride_run")
        {
            clip = "run_0" + WingRole;
        }
        if (WingAnimation.GetClip(clip) != null)
        {
            Play(WingAnimation, clip);
        }
    }



    /// <summary>
    /// Replays the wing and the last recorded body clip when the component is enabled again.
    /// </summary>
    void OnEnable()
    {
        WingPlay();
        if (CurClipName != null)
        {
            ReallyPlay(CurClipName);
        }
    }

    /// <summary>
    /// 检测动作状态 动作连招
    /// </summary>
    /// <param name="st"></param>
    private void CheckStateString(String st)
    {
        // Expects the string built in initActData: "Greater,5,skill2" plays skill2 once _tempState
        // exceeds 5.
        var parts = st.Split(',');
        AEventStateCheckVo evo = new AEventStateCheckVo();
        evo.eqType = (EqualsType)Enum.Parse(typeof(EqualsType), parts[0]);
        evo.value = int.Parse(parts[1]);
        evo.actionId = parts[2];
        if (CheckState_(evo))
        {
            PlayAnimation(evo.actionId);
        }
    }

    /// <summary>
    /// 检测动作是否符合条件
    /// </summary>
    /// <param name="ac">AEventStateCheckVo</param>
    /// <returns>bool</returns>
    private bool CheckState_(AEventStateCheckVo ac)
    {
        // Compares against _tempState, the requested state, not State, which belongs to the clip
        // that is playing; unlisted eqType values give false.
        switch (ac.eqType)
        {
            case EqualsType.Equals:
                if (_tempState == ac.value) return true;
                break;
            case EqualsType.Less:
                if (_tempState < ac.value) return true;
                break;
            case EqualsType.Greater:
                if (_tempState > ac.value) return true;
                break;
            case EqualsType.NotEqual:
                if (_tempState != ac.value) return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// 设置状态机
    /// </summary>
    /// <param name="state_">状态</param>
    /// <returns>bool</returns>
    public bool SetState(int state_)
    {
        // Before Start, the value is stored and true is returned; Start applies it later.
        if (!isStart)
        {
            _notStartState = state_;
            return true;
        }
        // Repeating the current request returns false without testing transitions again.
        if (_tempState == state_)
        {
            return false;
        }
        if (aRole == null || aRole.Astates == null) return false;
        // An inactive object accepts only states 0 and 1.
        if (!cachedObject || (!cachedObject.activeSelf && (state_ != 1 && state_ != 0)))
        {
            return false;
        }
        // _tempState is stored only after all the guards pass; transitions come from the current
        // clip, and true is returned whether or not one fired.
        if (string.IsNullOrEmpty(CurClipName)) return false;
        _tempState = state_;
        if (aRole.Astates.ContainsKey(CurClipName))
        {
            AState s = aRole.Astates[CurClipName];
            foreach (AEventStateCheckVo evo in s.AEventChanges)
            {
                if (CheckState_(evo))
                {
                    PlayAnimation(evo.actionId);
                    return true;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 设置播放速度
    /// </summary>
    public float speed
    {
        // Applies the value only to the hit clip; _speed is shared with speedAll, so a value equal
        // to the last one stored through either property is ignored.
        get { return _speed; }
        set
        {
            if (_speed == value) return;
            _speed = value;
            foreach (AnimationState state in GetComponent<Animation>())
            {
                if (state.name == "hit")
                    state.speed = value;
            }
        }
    }

    /// <summary>
    /// Sets the first state with exactly this name; a suffixed variant such as an "_r" clip needs
    /// its full name.
    /// </summary>
    public void SetActionSpeed(string name, float value)
    {
        foreach (AnimationState state in GetComponent<Animation>())
        {
            if (state.name == name)
            {
                state.speed = value;
                break;
            }
        }
    }
    /// <summary>
    /// 设置播放速度
    /// </summary>
    public float speedAll
    {
        // Applies the value to every clip state of the Animation.
        set
        {
            if (_speed == value) return;
            _speed = value;
            foreach (AnimationState state in GetComponent<Animation>())
            {
                state.speed = value;
            }
        }
    }

    /// <summary>
    /// 获取当前动作播放时间
    /// </summary>
    /// <returns></returns>
    public float CurrAnimationTime()
    {
        // Returns 0 when no clip has been recorded; otherwise reads the suffixed clip, built the
        // same way ReallyPlay builds it.
        if (!string.IsNullOrEmpty(CurClipName))
        {
            if (NeedActionReplace)
            { return GetComponent<Animation>()[CurClipName + "_2"].time; }
            else if (isRAction == 0)
            { return GetComponent<Animation>()[CurClipName].time; }
            else if (isRAction == 1)
            { return GetComponent<Animation>()[CurClipName + "_r"].time; }
            else
            { return GetComponent<Animation>()[CurClipName + "_r" + isRAction].time; }
        }
        return 0;
    }

    /// <summary>
    /// Uses whichever ClipState name with this value enumerates first, so state 0 can resolve to
    /// idel or to one of the city or ride idles; returns 1 when no name has the value.
    /// </summary>
    public float getAnimationLength(int state)
    {
        foreach (string clipName in ClipState.Keys)
        {
            if (ClipState[clipName] == state)
            {
                return getAnimationLength(clipName);
            }
        }
        return 1;
    }

    /// <summary>
    /// 是否包含动作（动画片段）
    /// </summary>
    /// <returns></returns>
    public bool HasAnimation(string clipName)
    {
        // Matches exact state names, suffixes included.
        foreach (AnimationState state in GetComponent<Animation>())
        {
            if (state.name == clipName)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 是否包含动作（动画片段）
    /// </summary>
    /// <returns></returns>
    public bool HasAnimation(int state)
    {
        foreach (AnimationState _state in GetComponent<Animation>())
        {
            // True only when a clip's exact name maps to this state, so "attack1_r" does not count
            // for state 3.
            if (ClipState.ContainsKey(_state.name) && ClipState[_state.name] == state)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取当前动画总时间
    /// </summary>
    /// <returns></returns>
    public float getAnimationLength(string ClipName)
    {
        // Returns 0 for an empty name and for a clip that is missing under the current suffix.
        if (!string.IsNullOrEmpty(ClipName))
        {
            AnimationState clip = null;
            if (NeedActionReplace)
            { clip = GetComponent<Animation>()[ClipName + "_2"]; }
            else if (isRAction == 0)
            { clip = GetComponent<Animation>()[ClipName]; }
            else if (isRAction == 1)
            { clip = GetComponent<Animation>()[ClipName + "_r"]; }
            else
            { clip = GetComponent<Animation>()[ClipName + "_r" + isRAction]; }

            if (clip != null)
            {
                return clip.length;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取当前动画总时间
    /// </summary>
    /// <returns></returns>
    public float CurrAnimationLength()
    {
        if (!string.IsNullOrEmpty(CurClipName))
        {
            if (NeedActionReplace)
            { return GetComponent<Animation>()[CurClipName + "_2"].length; }
            else if (isRAction == 0)
            { return GetComponent<Animation>()[CurClipName].length; }
            else if (isRAction == 1)
            { return GetComponent<Animation>()[CurClipName + "_r"].length; }
            else
            { return GetComponent<Animation>()[CurClipName + "_r" + isRAction].length; }
        }
        return 0;
    }

    /// <summary>
    /// 设置动画计算规则
    /// </summary>
    /// <param name="cullingType"></param>
    public void SetCullingType(AnimationCullingType cullingType)
    {
        GetComponent<Animation>().cullingType = cullingType;
    }

    public void SetFloatImmediately()
    {
        // Requests state 19 and then plays float directly, so float starts even when no transition
        // fires.
        SetState(19);
        PlayAnimation("float");
    }

    public void SetHurtFlyImmediately()
    {
        SetState(14);
        PlayAnimation("hitfly");
    }
    public void SetImmediately(string actionName)
    {
        // Names missing from ClipState are ignored.
        if (!ClipState.ContainsKey(actionName))
        {
            return;
        }
        SetState(ClipState[actionName]);
        PlayAnimation(actionName);
    }

    /// <summary>
    /// Set by CheckIsShowCityState and read by ReallyPlay to pick the city clips.
    /// </summary>
    private bool isCity = false;
    /// <summary>
    /// 检测是否进入城镇
    /// </summary>
    public void CheckIsShowCityState(int roleType, int mapType, bool play = true, int force = 0)
    {
        // Only role types 800, 900, 100 and 101 on map types 1, 8 or 9 use city clips; force 1 or
        // 2 overrides that result either way.
        if (roleType == 800
            || roleType == 900
            || roleType == 100
            || roleType == 101)
        {
            if (mapType == 1 || mapType == 8 || mapType == 9)
            {
                isCity = true;
            }
            else
            {
                isCity = false;
            }
        }
        else
        {
            isCity = false;
        }
        if (force == 1)
        {
            isCity = true;
        }
        else if (force == 2)
        {
            isCity = false;
        }

        if (play)
        {
            // Replays idle only when the current clip maps to state 0, so the new city choice
            // shows at once without interrupting other actions.
            if (State == 0)
            {
                PlayAnimation("idel");
            }
        }
    }
    private void PlayArder()
    {
    }

}

/// <summary>
/// Per-role action table built by initActData and keyed by state name; id holds the role's asset
/// name.
/// </summary>
class ARole
{
    public Dictionary<string, AState> Astates = new Dictionary<string, AState>();
    public string id { get; set; }
}

/// <summary>
/// AEvents become AnimationEvents in InitAnimation, and AEventChanges are the ordered transitions
/// tested against _tempState.
/// </summary>
class AState
{
    public List<AEvent> AEvents = new List<AEvent>();
    public List<AEventStateCheckVo> AEventChanges = new List<AEventStateCheckVo>();
    public string name { get; set; }
}

class AEvent
{
    /// <summary>
    /// A fraction of the clip length from 0 to 1, not seconds; InitAnimation multiplies it by the
    /// clip length.
    /// </summary>
    public float time { get; set; }
    public string functionName { get; set; }
    public int intParameter { get; set; }
    public string stringParameter { get; set; }
}
