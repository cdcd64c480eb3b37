/*
 * Story step that asks the copy mode to start spawning its monsters when run. It reports itself
 * finished at once, because its flag starts true and nothing in the class changes it.
 */
using UnityEngine;

using Com.Game.Module.Copy;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class BornMonsterAction : BaseAction
    {
        private bool MonsterCreated = true;

        public override bool CanInterrupt
        {
            get
            {
                return MonsterCreated;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
        }

        public override void Run()
        {
            base.Run();

            Singleton<CopyMode>.Instance.StartCopyMonsterBorn();
        }

        public override void Update()
        {
        }

    }
}
