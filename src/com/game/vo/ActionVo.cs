using UnityEngine;

namespace com.game.vo
{
    /// <summary>
    /// One entry of a figure's action queue: its kind ("attack", "run", "injured", "death"),
    /// where it runs to or aims at, and the skill that caused it.
    /// </summary>
    public class ActionVo
    {
        public string ActionType;
        public Vector3 RunDestination;
        public Vector3 TargetPoint;
        public uint SkillId;
    }
}
