/*
 * A guide step that closes the guide view, waits for an optional delay, runs one UI operation
 * chosen by the name attribute, and then finishes through RunEnd. ParseNode reads name, id and
 * delay from the XML node. Run starts the CallFunction coroutine, which does the work. When the
 * current guide type is BubbleViewGuide, completion is held back by one second. AutoRun does
 * nothing, so an entry's auto timer cannot push this step along.
 */
using System;
using System.Collections;
using com.game.module.main;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using com.game.module.Task;
using com.game.consts;
using Assets.Scripts.com.game.module.Task;

namespace com.game.module.Guide
{
    /// <summary>
    /// 调用方法
    /// </summary>
    class GuideScriptAction_Function : GuideScriptAction
    {
        private string name;
        private string id;
        private float delay;

        public GuideScriptAction_Function()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            name = node.GetValue("@name");
            id = node.GetValue("@id");
            string s_delay = node.GetValue("@delay");
            // The delay attribute is in milliseconds, so 1500 becomes 1.5 seconds. A missing or
            // empty value leaves delay at 0, and the wait below is skipped; text that is not an
            // integer makes int.Parse throw.
            if (!String.IsNullOrEmpty(s_delay))
                delay = int.Parse(s_delay) * 0.001F;//延时
        }

        public override void Run()
        {
            CoroutineManager.StartCoroutine(CallFunction());
        }

        IEnumerator CallFunction()
        {
            Singleton<GuideView>.Instance.CloseView();

            if (delay > 0)
            {
                yield return new UnityEngine.WaitForSeconds(delay);
            }

            // A name that matches no case invokes nothing, but the step still reaches RunEnd
            // below.
            switch (name)
            {
                case "ShowMainIcons":
                    ShowMainIcons();
                    break;
                case "HideMainIcons":
                    HideMainIcons();
                    break;
                case "ShowTask":
                    ShowTask();
                    break;
                case "ShowTopRightIcons":
                    ShowTopRightIcons();
                    break;
                case "UIGuide":
                    UIGuide();
                    break;
            }

            if (GuideScriptManager.Instance.curGuideType == GuideModel.BubbleViewGuide)
            {
                //延迟一秒再结束
                vp_Timer.In(1f, RunEnd);
            }
            else
            {
                RunEnd();
            }
            yield break;
        }

        void ShowTask()
        {
            MainLeftView.Instance.ShowTask();
            Singleton<TaskNavigator>.Instance.SetActive(true);
        }

        /// <summary>
        /// This is left empty so that the entry's auto timer never acts on a function step; only
        /// CallFunction ends it.
        /// </summary>
        public override void AutoRun()
        {
            return;
        }

        void UIGuide()
        {
            // The id attribute must hold integer text, because int.Parse throws otherwise.
            UIGuideConst.openByUIGuideID2(int.Parse(id));
        }

        public void ShowMainIcons()
        {
            // Every view is closed and the main view is opened if needed before the bottom-right
            // icons are toggled. HideMainIcons follows the same sequence and differs only in
            // passing true.
            ViewManager.CloseAllView();
            if (!Singleton<MainView>.Instance.IsOpened)
            {
                Singleton<MainView>.Instance.OpenView();
            }
            Singleton<MainBottomRightView>.Instance.QuickHideIcons(false);
        }

        public void HideMainIcons()
        {
            ViewManager.CloseAllView();
            if (!Singleton<MainView>.Instance.IsOpened)
            {
                Singleton<MainView>.Instance.OpenView();
            }
            Singleton<MainBottomRightView>.Instance.QuickHideIcons(true);
        }

        public void ShowTopRightIcons()
        {
            MainTopRightView.Instance.QuickShowIcons();
        }
    }
}
