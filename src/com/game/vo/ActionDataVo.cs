using System.Collections.Generic;
using com.elrinia.bases.display;

namespace com.game.vo
{
    /// <summary>
    /// The action table (ActionMgr.initActData): the event function names and, per model, its
    /// action states.
    /// </summary>
    public class ActionDataVo
    {
        public List<string> functionList;
        public Dictionary<string, ARoleVo> roleList;
    }

    /// <summary>
    /// The action states of one model, by clip name.
    /// </summary>
    public class ARoleVo
    {
        public string assetName;
        public Dictionary<string, AStateVo> Astates;
    }

    /// <summary>
    /// One action state: the events timed along its clip and the transitions it checks.
    /// </summary>
    public class AStateVo
    {
        public string name;
        public List<AEventVo> AEvents;
        public List<AEventStateCheckVo> AEventChanges;
    }

    /// <summary>
    /// An event of a clip: when (in hundredths of the clip), which function with which values,
    /// and an optional state check that chains the next clip.
    /// </summary>
    public class AEventVo
    {
        public byte time;
        public int functionIndex;
        public int intParameter;
        public string stringParameter;
        public AEventStateCheckVo aEventChange;
    }

    /// <summary>
    /// A transition: when the requested state compares (eqType) with value, actionId plays.
    /// </summary>
    public class AEventStateCheckVo
    {
        public EqualsType eqType;
        public int value;
        public string actionId;
    }
}
