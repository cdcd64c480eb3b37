/*
 * Story step that leaves the current copy. It opens the loading view, force-stops the running
 * story, then asks the copy mode to quit, and it reports itself finished at once.
 */
using UnityEngine;

using com.game.module.loading;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class LeaveDungeonAction : BaseAction
    {
        public override bool CanInterrupt
        {
            get
            {
                return true;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
        }

        public override void Run()
        {
            base.Run();
            Singleton<StartLoadingView>.Instance.OpenView();
            Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
            Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
