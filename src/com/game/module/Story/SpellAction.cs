using System;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// "spell": a figure of the story plays an action (skill is its action state), once or
    /// over and over; a blocking spell holds the story for delay seconds.
    /// </summary>
    public class SpellAction : BaseAction
    {
        protected string createId;
        protected int skill;
        protected bool repeat;
        protected float delay;

        public override bool CanInterrupt
        {
            get { return !block || finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            BaseParseNode(node);
            createId = node.GetValue("@id");
            skill = Convert.ToInt32(node.GetValue("@skill"));
            repeat = Convert.ToBoolean(node.GetValue("@repeat") ?? "false");
            delay = Convert.ToSingle(node.GetValue("@delay") ?? "0");
            block = Convert.ToBoolean(node.GetValue("@block") ?? "false");
        }

        /// <summary>
        /// Reads the attributes every action has, leaving out this class's own.
        /// </summary>
        protected void BaseParseNode(XMLNode node)
        {
            base.ParseNode(node);
        }

        public override void Run()
        {
            base.Run();
            ActionMgr action = StoryMode.GetActionMgr(createId);
            if (action != null)
            {
                action.SetState(skill);
            }
            vp_Timer.In(delay, Finish);
        }

        protected override void Finish()
        {
            base.Finish();
            ActionMgr action = StoryMode.GetActionMgr(createId);
            if (!repeat && action != null)
            {
                action.SetState(0);
            }
        }
    }
}
