/*
 * Draws the star war battle HUD, which TryOpen opens only on star war maps and closes elsewhere.
 * It holds a sliding panel with a task tab and a team tab. The team tab hosts MainTeamStarWar,
 * which is given the panel/team object in Init, is opened when that tab turns on and is closed
 * with this view. The task list is drawn from StarWarMode.Tasks on open and on every code 2
 * update. Tasks in state 1 are committed automatically after a one-second delay, and isCommitting
 * keeps the delay to a single pending timer.
 */
namespace com.game.module.StarWar
{
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.battle;
    using com.game.module.test;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    internal class StarWarFightView : BaseView<StarWarFightView>, BattleViewNode
    {
        private UIToggle togTask;
        private UIToggle togTeam;
        private Button btnLeft;
        private UnityEngine.GameObject panel;
        private UILabel task;
        private UnityEngine.GameObject teamobj;
        private UnityEngine.GameObject taskobj;
        /// <summary>
        /// The panel starts expanded, which matches a local x of 0.
        /// </summary>
        private bool isOpen = true;
        private Button btnTeamQuick;
        private float closeMessageTime;
        /// <summary>
        /// True from the moment a commit timer is scheduled until CommitTask runs, so repeated
        /// updates do not stack timers.
        /// </summary>
        private bool isCommitting;

        protected override void Init()
        {
            this.btnTeamQuick = base.FindInChild<Button>("panel/bt_TeamQuick");
            this.panel = base.FindChild("panel");
            this.btnLeft = NGUITools.FindInChild<Button>(gameObject, "panel/btnLeft");
            this.btnLeft.onClick = new UIWidgetContainer.VoidDelegate(this.FunctionMenuSwitch);
            this.teamobj = base.FindChild("panel/team");
            // Gives MainTeamStarWar the panel/team object, which this view opens from the team tab
            // and closes in HandleBeforeCloseView.
            Singleton<MainTeamStarWar>.Instance.gameObject = this.teamobj;
            this.taskobj = base.FindChild("panel/task");
            this.togTask = base.FindInChild<UIToggle>("panel/btnTask");
            this.togTeam = base.FindInChild<UIToggle>("panel/btnTeam");
            // Both toggles share one handler, which uses UIToggle.current to tell them apart.
            this.togTask.onStateChange = this.togTeam.onStateChange = new UIToggle.OnStateChange(this.onStateChange);
            this.task = base.FindInChild<UILabel>("panel/task/ScrollView/Grid/1/tips");
            this.btnTeamQuick.onClick = o => this.OnBtnTeamQuickClick();
        }

        private void OnBtnTeamQuickClick()
        {
            Singleton<com.game.module.Team.TeamView>.Instance.OpenView(60007, false);
        }

        private void onStateChange(bool state)
        {
            // Callbacks for a toggle turning off are ignored, and only the toggle turning on
            // changes what is shown.
            if (state)
            {
                if (UIToggle.current == this.togTask)
                {
                    this.taskobj.SetActive(true);
                    this.teamobj.SetActive(false);
                    this.btnTeamQuick.SetActive(true);
                }
                else if (UIToggle.current == this.togTeam)
                {
                    Singleton<MainTeamStarWar>.Instance.OpenView();
                    this.teamobj.SetActive(true);
                    this.taskobj.SetActive(false);
                    this.btnTeamQuick.SetActive(false);
                }
            }
        }

        private void FunctionMenuSwitch(UnityEngine.GameObject go)
        {
            // Drops any pending ChagenTeamStarWarTaskViewPos call, so reopening within 0.2 s does
            // not move the button to its collapsed position afterwards.
            vp_Timer.CancelAll("ChagenTeamStarWarTaskViewPos");
            this.isOpen = !this.isOpen;
            Vector3 localPosition = this.panel.transform.localPosition;
            if (this.isOpen)
            {
                localPosition.x = 0f;
                this.btnLeft.transform.localScale = new Vector3(1f, 1f, 1f);
                this.btnLeft.transform.localPosition = new Vector3(80f, 46f, 0f);
            }
            else
            {
                // Collapsed state: the panel slides to x -263 and the button is mirrored. After
                // the 0.2 s tween the button moves from x 80 to x 198.
                localPosition.x = -263f;
                this.btnLeft.transform.localScale = new Vector3(-1f, 1f, 1f);
                vp_Timer.In(0.2f, new vp_Timer.Callback(this.ChagenTeamStarWarTaskViewPos), null);
            }
            TweenPosition.Begin(this.panel, 0.2f, localPosition);
        }

        private void ChagenTeamStarWarTaskViewPos()
        {
            this.btnLeft.transform.localPosition = new Vector3(198f, 46f, 0f);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<MainTeamStarWar>.Instance.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // The tab is selected in a zero-delay timer and not directly during the open call.
            vp_Timer.In(0f, delegate {
                this.togTask.value = true;
            }, null);
            UpdateTasks();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 2)
            {
                UpdateTasks();
            }
        }

        private void UpdateTasks()
        {
            bool canCommit = false;
            // With no task list yet, the label is cleared and no commit is scheduled.
            if (Singleton<StarWarMode>.Instance.Tasks == null)
            {
                this.task.text = string.Empty;
                return;
            }
            List<PStarWarTask> source = Singleton<StarWarMode>.Instance.Tasks.FindAll(delegate (PStarWarTask e) {
                // Tasks above state 2 are not listed.
                return e.state <= 2;
            });
            string taskText = string.Empty;
            foreach (PStarWarTask task in source)
            {
                SysStarWarVo vo = BaseDataMgr.instance.GetDataById<SysStarWarVo>(task.taskId);
                string taskLine = string.Format("{0}({1}/{2})", vo.name, task.num, task.max);
                // State 0 is drawn white, and any other shown state is drawn green with a suffix.
                // For example, a task named "A" with num 3, max 5 and state 0 shows as white
                // "A(3/5)".
                taskLine = (task.state != 0) ? ColorConst.GreenText(taskLine + LanguageManager.GetWord("StarWarFightView_100")) : ColorConst.WhiteText(taskLine);
                taskText = (taskText + taskLine) + "\n";
                if (task.state == 1)
                {
                    canCommit = true;
                }
            }
            this.task.text = taskText;
            // Schedules at most one delayed commit while one is pending, however many state 1
            // tasks exist.
            if (canCommit && !this.isCommitting)
            {
                this.isCommitting = true;
                vp_Timer.In(1f, new vp_Timer.Callback(this.CommitTask), null);
            }
        }

        private void CommitTask()
        {
            this.isCommitting = false;
            // Re-reads the tasks when the timer fires, so only tasks still in state 1 after the
            // delay are committed.
            List<PStarWarTask> source = Singleton<StarWarMode>.Instance.Tasks.FindAll(delegate (PStarWarTask e) {
                return e.state < 2;
            });
            foreach (PStarWarTask task in source)
            {
                if (task.state == 1)
                {
                    SysStarWarVo vo = BaseDataMgr.instance.GetDataById<SysStarWarVo>(task.taskId);
                    // Commits by the id from the SysStarWarVo config entry looked up by taskId,
                    // one request per task.
                    Singleton<StarWarControl>.Instance.TaskCommit(vo.id);
                }
            }
        }

        /// <summary>
        /// Opens the view and returns true only on a star war map; on any other map it closes the
        /// view and returns false.
        /// </summary>
        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.isStarWar)
            {
                base.OpenView();
                return true;
            }
            base.CloseView();
            return false;
        }
    }
}
