/*
 * Story step that runs a set of child actions side by side and is finished only when all of them
 * are. Children come from the node's action elements. Run starts them all and Update forwards
 * frames. Each poll of CanInterrupt calls AfterPlayed on finished children and moves them into
 * delList, so Clear can still reach them.
 */
using System.Collections.Generic;

using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class GroupAction : BaseAction
    {
        protected List<BaseAction> actionList = new List<BaseAction>();
        protected List<BaseAction> delList = new List<BaseAction>();

        public override bool CanInterrupt
        {
            get
            {
                // Walks backwards so that removing an entry doesn't skip the next one; an empty
                // group is finished at once.
                for (int i = actionList.Count - 1; i >= 0; --i)
                {
                    var a = actionList[i];
                    if (a.CanInterrupt)
                    {
                        a.AfterPlayed();
                        actionList.Remove(a);
                        delList.Add(a);
                    }
                }

                return actionList.Count == 0;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.actionList = Singleton<StoryMode>.Instance.GetActionListByXmlNode(node, "action");
        }

        public override void Run()
        {
            base.Run();
            int cur = 0;
            int count = actionList.Count;
            for (; cur < count; ++cur)
            {
                actionList[cur].Run();
            }
        }

        public override void Clear()
        {
            int cur = 0;
            int count = actionList.Count;
            for (; cur < count; ++cur)
            {
                actionList[cur].Clear();
            }
            actionList.Clear();

            cur = 0;
            count = delList.Count;
            for (; cur < count; ++cur)
            {
                delList[cur].Clear();
            }
            delList.Clear();
        }

        public override void Update()
        {
            int cur = 0;
            int count = actionList.Count;
            for (; cur < count; ++cur)
            {
                actionList[cur].Update();
            }
        }

        /// <summary>
        /// Only children still running get AfterPlayed here; finished ones already got it when they
        /// were removed.
        /// </summary>
        public override void AfterPlayed()
        {
            int cur = 0;
            int count = actionList.Count;
            for (; cur < count; ++cur)
            {
                actionList[cur].AfterPlayed();
            }
        }
    }
}
