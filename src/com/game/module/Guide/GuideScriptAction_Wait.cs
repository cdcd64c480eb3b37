/*
 * A wait step that disables game control for the configured delay, then restores control and ends
 * the step through RunEnd from a vp_Timer callback.
 */
using UnityEngine;
using com.game.consts;
using com.game.module.test;

namespace com.game.module.Guide
{
    /// <summary>
    /// 等待
    /// </summary>
    class GuideScriptAction_Wait : GuideScriptAction
    {
        private float delay;

        public GuideScriptAction_Wait()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            // The delay attribute is required here, unlike in the other steps: text that is not an
            // integer makes int.Parse throw. For example, 2000 gives a 2-second wait.
            delay = int.Parse(node.GetValue("@delay")) * 0.001F;//延时
        }

        public override void Run()
        {
            PkStartCountdownControl.SetGameControl(false);
            vp_Timer.In(delay, () =>
            {
                PkStartCountdownControl.SetGameControl(true);
                RunEnd();
            });
        }

        /// <summary>
        /// This is empty, so the entry's auto timer has no effect; only the timer started in Run
        /// ends this step.
        /// </summary>
        public override void AutoRun()
        {
        }
    }
}
