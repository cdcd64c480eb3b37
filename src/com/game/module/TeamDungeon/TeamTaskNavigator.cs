/*
 * Shows the team dungeon task in a small navigator panel: a task-text item inside a scroll grid
 * and a progress slider set to completed cycles over total cycles. Init binds the widgets under a
 * given root object and subscribes to the TeamDungeonModel data event. A full-update event, or
 * OpenView, rebuilds the display from the model's current taskInfo. A separate once-per-second
 * countdown writes remaining time into a label it is handed, driven by vp_Timer callbacks.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.module.Task;
using Random = UnityEngine.Random;
using com.game.sound;
using Proto;

//7.11.3	组队副本任务导航
namespace com.game.module.TeamDungeon
{
    class TeamTaskNavigator : Singleton<TeamTaskNavigator>
    {
        private GameObject gameObject;
        private GameObject taskItemTemplate;
        private UIPanel scrollPanel;
        private UIScrollView scrollView;
        private UIGrid grid;
        private bool _canShowHHHDCanAccept = false;
        public GameObject taskGuide;
        public GameObject taskGuideEffectParent;
        private GameObject effectGo;
        private UISlider slider;
        private UISprite bg;

        /// <summary>
        /// Shows this panel and hides the MainTeamDungeon panel, or the reverse, so only one of the
        /// two is visible.
        /// </summary>
        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
            if (Singleton<MainTeamDungeon>.Instance.gameObject)
                Singleton<MainTeamDungeon>.Instance.gameObject.SetActive(!isActive);
        }

        public void Init(GameObject obj)
        {
            gameObject = obj;

            scrollView = gameObject.FindInChild<UIScrollView>("ScrollView");
            scrollPanel = scrollView.GetComponent<UIPanel>();
            slider = gameObject.FindInChild<UISlider>("slider");
            slider.value = 0;
            grid = gameObject.FindInChild<UIGrid>("ScrollView/Grid");
            // The grid's first child acts as the single task item that SetAllTask shows and fills.
            taskItemTemplate = grid.transform.GetChild(0).gameObject;
            bg = gameObject.FindInChild<UISprite>("bg");

            RegisterEvent();
            
        }

        public void OpenView()
        {
            if (gameObject != null)
            {
                RegisterEvent();
                SetAllTask();
            }
        }

        public override void Clear()
        {
            RemoveEvent();
            base.Clear();
        }

        /// <summary>
        /// Hides every grid child first, so with no task the panel shows nothing and the slider is
        /// hidden.
        /// </summary>
        public void SetAllTask(bool resetScrollView = false)
        {
            if (gameObject == null)
            {
                return;
            }
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject go = grid.transform.GetChild(i).gameObject;
                go.SetActive(false);
            }
            TeamDungeonTaskInfoMsg_49_23 task = Singleton<TeamDungeonModel>.Instance.taskInfo;
            if (task==null)
            {
                slider.SetActive(false);
                return;
            }

            slider.SetActive(true);
            // Multiplying by 1f forces float division: cycle 3 of sumCycle 10 gives 0.3 instead of
            // 0.
            slider.value = task.cycle * 1f / task.sumCycle;
            GameObject taskItemGo = grid.transform.GetChild(0).gameObject;
            taskItemGo.SetActive(true);
            UpdateTaskText(task, taskItemGo);
            grid.Reposition();
            if (resetScrollView)
                scrollView.ResetPosition();
        }

        private void UpdateTaskText(TeamDungeonTaskInfoMsg_49_23 task, GameObject taskItemGo)
        {
            if (task == null || taskItemGo == null)
                return;
            UILabel labelType = taskItemGo.FindInChild<UILabel>("tips");
            UILabel labelContent = taskItemGo.FindInChild<UILabel>("tips/tips");
            labelContent.text = string.Format("{0}({1}/{2})", TaskUtil.GetTaskTypeDesc(TaskType.TeamTask), task.cycle, task.sumCycle);
            // The label named tips gets the task description and its child gets the type with the
            // count, such as "(3/10)".
            labelType.text = TaskUtil.GetTaskDescribe(task);
            {
                Vector2 v = labelType.printedSize;
                // A printed height above 48 grows the background by the excess and moves the
                // slider down by the same amount. For example, 72 gives an excess of 24, a 189x123
                // background and a slider y of -129.
                if (v.y > 48)
                {
                    int heightSize = (int)labelType.printedSize.y - 48;
                    bg.SetDimensions(189, 99 + heightSize);
                    slider.transform.localPosition = new Vector3(-20.4f, (-105 - heightSize), 0);
                }
                else
                {
                    bg.SetDimensions(189, 99);
                    slider.transform.localPosition = new Vector3(-20.4f, -105, 0);
                }
            }
        }

        void RegisterEvent()
        {
            Singleton<TeamDungeonModel>.Instance.dataUpdated += DataUpdated;
        }

        void RemoveEvent()
        {
            Singleton<TeamDungeonModel>.Instance.dataUpdated -= DataUpdated;
        }


        /// <summary>
        /// Only ALL_UPDATE triggers a rebuild; ACTIVE_UPDATE and other codes are ignored.
        /// </summary>
        void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case TeamDungeonDataType.ALL_UPDATE:

                    SetAllTask();
                    break;
                case TeamDungeonDataType.ACTIVE_UPDATE:
                    break;
                default:
                    break;
            }
        }

        private int remainTime = 0;
        private UILabel txtZhiXian;

        /// <summary>
        /// 为按钮检测显示那是倒计时
        /// </summary>
        /// <param name="vo"></param>
        public void showZhiXianTime(UILabel txtTaskType, Task.TaskVo vo, bool isStop = false)
        {
            // Stopping clears the count and cancels pending timer callbacks registered under the
            // name showZXTime.
            if (isStop)
            {
                remainTime = 0;
                vp_Timer.CancelAll("showZXTime");
                return;
            }
            remainTime = (int)vo.RemainTime;
            txtZhiXian = txtTaskType;
            // A remaining time of 1 or less skips the countdown and shows a fixed word instead.
            if (remainTime > 1)
            {
                showZXTime();
            }
            else
            {
                txtTaskType.text = LanguageManager.GetWord("TaskNavigator_1400");
            }
        }

        void showZXTime()
        {
            // Cancels any pending tick first, so repeated starts never run two countdowns at once.
            vp_Timer.CancelAll("showZXTime");
            // Decrements before displaying, so a start value of 3 shows 2, then 1. At 0 the tick
            // neither updates the label nor reschedules.
            remainTime--;
            if (txtZhiXian != null)
            {
                if (remainTime > 0)
                {
                    string strTime = com.game.utils.TimeUtil.GetTimeHhmmss(remainTime);
                    txtZhiXian.text = LanguageManager.GetWord("TaskNavigator_1500") + "(" + strTime + ")";
                    vp_Timer.In(1f, showZXTime);
                }
            }
        }
    }

}
