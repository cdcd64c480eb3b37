/*
 * Holds one guide sequence parsed from XML and runs its actions one after another. ParseNode
 * creates each action through GuideScriptAction.Create, passing RunNext as the completion callback
 * along with this entry. Run resets index to -1 and calls RunNext, which advances to the next
 * action or, past the last one, closes the guide view and sets IsRunning to false, which also
 * closes the mask view. When autoTime is positive, each step also starts a coroutine that calls
 * that step's AutoRun after autoTime seconds. Stop clears isRun so that later RunNext calls only
 * set IsRunning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.consts;

namespace com.game.module.Guide
{
    /// <summary>
    /// 引导流程
    /// </summary>
    class GuideScriptEntry
    {
        //一个引导流程里的所有引导动作
        public List<GuideScriptAction> actions = new List<GuideScriptAction>();

        //是否强制执行
        public bool isforce = false;

        //自动执行下个动作的时间
        public float autoTime = 0;

        bool _isRunning = false;
        /// <summary>
        /// Setting this to false also closes GuideMaskView, while setting it to true has no side
        /// effect.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
            set
            {
                _isRunning = value;
                if (!value)
                {
                    Singleton<GuideMaskView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// This is the position of the current action: -1 before the first step, and equal to
        /// actions.Count once the sequence is finished.
        /// </summary>
        int index = 0;

        /// <summary>
        /// 解析配置
        /// </summary>
        /// <param name="node"></param>
        public void ParseNode(XMLNode node)
        {
            actions.Clear();

            string s_isforce = node.GetValue("@isforce");
            // Only the exact text "1" makes the entry forced. Neither isforce nor autoTime is
            // reset here, so parsing again keeps earlier values when attributes are absent.
            if (!String.IsNullOrEmpty(s_isforce) && s_isforce == "1")
                isforce = true;
            string auto = node.GetValue("@auto");
            // autoTime is in seconds because it goes straight to WaitForSeconds; invalid text
            // makes float.Parse throw.
            if (!String.IsNullOrEmpty(auto))
                autoTime = float.Parse(auto);
            ArrayList nodeList = node.GetNodeList("action");
            foreach (XMLNode child in nodeList)
            {
                string type = child.GetValue("@type");

                // The type is matched case-insensitively, so "wait" and "Wait" give the same
                // action. A missing or unknown type throws, and the remaining nodes are not
                // parsed.
                GuideScriptAction action =
                GuideScriptAction.Create(
                    (GuideScriptActionType)Enum.Parse(typeof(GuideScriptActionType), type, true),
                    RunNext,
                    this);

                action.ParseNode(child);

                actions.Add(action);
            }
        }

        bool isRun = false;
        private CoroutineTask cTask;
        /// <summary>
        /// The parameter shadows the field; the step the coroutine was started for is compared with
        /// the current index so that only an unchanged step is auto-run.
        /// </summary>
        IEnumerator AutoRun(int index)
        {
            yield return new UnityEngine.WaitForSeconds(autoTime);

            //索引未变化时自动执行当前动作
            if (this.index == index)
            {
                actions[index].AutoRun();
            }
            yield break;
        }

        /// <summary>
        /// 结束当前引导
        /// </summary>
        public void Stop()
        {
            isRun = false;
            if (cTask != null)
            {
                CoroutineManager.StopCoroutine(cTask);
                cTask = null;
            }
            Singleton<GuideView>.Instance.CloseView();
        }

        /// <summary>
        /// 开始新的引导
        /// </summary>
        public void Run()
        {
            //停止移动
            if (isforce && MeVo.instance != null && MeVo.instance.Controller != null)
                MeVo.instance.Controller.StopWalk();

            isRun = true;
            // Starting at -1 lets the first RunNext increment land on action 0.
            index = -1;
            RunNext();
        }

        /// <summary>
        /// 执行下个行为
        /// </summary>
        void RunNext()
        {
            Singleton<GuideView>.Instance.ClearCloseCallBack();
            IsRunning = true;
            if (!isRun)
                return;
            index++;
            // The previous step's timer is stopped before moving on, so it cannot fire AutoRun for
            // a step that has already ended.
            if (cTask != null)
            {
                CoroutineManager.StopCoroutine(cTask);
                cTask = null;
            }
            if (actions.Count > index)
            {
                if (autoTime > 0)
                {
                    // For example, with autoTime 3 at step 2, AutoRun for step 2 fires after 3
                    // seconds only if the sequence is still at step 2.
                    int ind = index;
                    cTask = CoroutineManager.StartCoroutine(AutoRun(ind));
                }

                actions[index].Run();
            }
            else
            {
                // This branch runs once every action is done, for example when index reaches 4
                // with four actions.
                Singleton<GuideView>.Instance.CloseView();
                IsRunning = false;
            }
        }
    }
}
