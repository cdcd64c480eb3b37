using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// A story of a map's script: when it starts (its kind and condition) and its actions. A
    /// story plays once unless once="false".
    /// </summary>
    public class ScriptBaseEntry : IParseNode
    {
        public List<BaseAction> actions = new List<BaseAction>();
        public bool once = true;
        public bool played;

        public virtual void ParseNode(XMLNode node)
        {
            once = node.GetValue("@once") != "false";
            actions = Singleton<StoryMode>.Instance.GetActionListByXmlNode(node, "action");
        }

        /// <summary>
        /// Whether the story starts for what happened (param, of the kind's own type).
        /// </summary>
        public virtual bool Check(object param)
        {
            return true;
        }

        protected static uint ReadUInt(XMLNode node, string name)
        {
            return Convert.ToUInt32(node.GetValue(name) ?? "0");
        }
    }

    /// <summary>
    /// "enter_scene": on entering the map.
    /// </summary>
    public class ScriptEnterSceneEntry : ScriptBaseEntry
    {
    }

    /// <summary>
    /// "exit_scene": on leaving the map.
    /// </summary>
    public class ScriptExitSceneEntry : ScriptBaseEntry
    {
    }

    /// <summary>
    /// A copy's stage: param is the phase reached, checked against @phase (0 for any).
    /// </summary>
    public class ScriptStartStageEntry : ScriptBaseEntry
    {
        protected uint phase;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            phase = ReadUInt(node, "@phase");
        }

        public override bool Check(object param)
        {
            return phase == 0 || phase == (uint)param;
        }
    }

    /// <summary>
    /// "fight_stage": the fight of a copy's phase begins.
    /// </summary>
    public class ScriptFightStageEntry : ScriptStartStageEntry
    {
    }

    /// <summary>
    /// "end_stage": a copy's phase is cleared.
    /// </summary>
    public class ScriptEndStageEntry : ScriptStartStageEntry
    {
    }

    /// <summary>
    /// "quest_add": the task @taskId is taken (param: the task id).
    /// </summary>
    public class ScriptReveiveTaskEntry : ScriptBaseEntry
    {
        private uint taskId;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            taskId = ReadUInt(node, "@taskId");
        }

        public override bool Check(object param)
        {
            return taskId == (uint)param;
        }
    }

    /// <summary>
    /// "quest_finished": the task @taskId is handed in (param: the task id).
    /// </summary>
    public class ScriptFinishTaskEntry : ScriptReveiveTaskEntry
    {
    }

    /// <summary>
    /// "level_up": the player reaches @level (param: the new level).
    /// </summary>
    public class ScriptLevelUpEntry : ScriptBaseEntry
    {
        private int level;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            level = Convert.ToInt32(node.GetValue("@level") ?? "0");
        }

        public override bool Check(object param)
        {
            return (int)param >= level;
        }
    }

    /// <summary>
    /// "hp_change": the player's health falls to @percent or below (param: health in percent).
    /// </summary>
    public class ScriptHpChangeEntry : ScriptBaseEntry
    {
        private float percent;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            percent = Convert.ToSingle(node.GetValue("@percent") ?? "0");
        }

        public override bool Check(object param)
        {
            return (float)param <= percent;
        }
    }

    /// <summary>
    /// "born": the player appears on the map for the first time.
    /// </summary>
    public class ScriptBorn : ScriptBaseEntry
    {
    }

    /// <summary>
    /// "hero_arrive_area": the player walks within @radius tiles of (@x, @y) (param: the
    /// player's tile as a Vector2).
    /// </summary>
    public class ScriptHeroArriveAreaEntry : ScriptBaseEntry
    {
        private Vector2 center;
        private float radius;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            center = new Vector2(Convert.ToSingle(node.GetValue("@x")), Convert.ToSingle(node.GetValue("@y")));
            radius = Convert.ToSingle(node.GetValue("@radius") ?? "1");
        }

        public override bool Check(object param)
        {
            return Vector2.Distance(center, (Vector2)param) <= radius;
        }
    }

    /// <summary>
    /// "marriage_start": the wedding ceremony begins.
    /// </summary>
    public class ScriptMarry : ScriptBaseEntry
    {
    }

    /// <summary>
    /// "first_pet": the player's first pet comes out.
    /// </summary>
    public class ScriptFirstPet : ScriptBaseEntry
    {
    }
}
