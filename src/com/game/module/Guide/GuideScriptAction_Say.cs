/*
 * A dialogue step that shows a downward guide prompt with the configured tip text after an
 * optional delay given in milliseconds. Run closes any open guide view and holds game control off
 * during the wait, then turns control back on and opens the prompt. AutoRun only closes the guide
 * view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using com.game.consts;
using com.game.module.test;

namespace com.game.module.Guide
{
    /// <summary>
    /// 对话
    /// </summary>
    class GuideScriptAction_Say : GuideScriptAction
    {
        private string tip;
        private float delay;

        public GuideScriptAction_Say()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            tip = node.GetValue("@tip");

            string s_delay = node.GetValue("@delay");
            // The value is in milliseconds, so 800 becomes 0.8 seconds. Without the attribute,
            // delay stays 0 and the prompt opens at once.
            if (!String.IsNullOrEmpty(s_delay))
                delay = int.Parse(s_delay) * 0.001F;//延时
        }

        public override void Run()
        {
            CoroutineManager.StartCoroutine(OpenGuide());
        }

        public override void AutoRun()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        /// <summary>
        /// 打开引导界面
        /// </summary>
        /// <returns></returns>
        IEnumerator OpenGuide()
        {
            Singleton<GuideView>.Instance.CloseView();

            // Control is switched off and back on even when delay is 0; it is restored before the
            // prompt appears.
            PkStartCountdownControl.SetGameControl(false);
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            PkStartCountdownControl.SetGameControl(true);

            Singleton<GuideView>.Instance.OpenDownGuide(null, tip);//打开向下引导
            yield break;
        }
    }
}
