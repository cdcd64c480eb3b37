/*
 * Drives the collapsible side panel shown on team dungeon maps, which hosts the team task
 * navigator and the team member panel. The battle view calls TryOpen, which opens the panel only
 * on team dungeon maps and turns on half AI for the player. A left button slides the panel in or
 * out with a short tween and mirrors itself, while Hide and Show move the panel to a fixed state.
 * The view also listens to task model updates so it can reopen the main task after a delay.
 */
namespace com.game.module.TeamDungeon
{
    using com.game;
    using com.game.module.battle;
    using com.game.module.Guide;
    using com.game.module.test;
    using com.game.module.Task;
    using UnityEngine;
    using XLua;
    using TaskNavigator = Assets.Scripts.com.game.module.Task.TaskNavigator;

    [Hotfix]
    public class TeamDungeonTaskView : BaseView<TeamDungeonTaskView>, BattleViewNode, IView
    {
        /// <summary>
        /// Tracks whether the panel is slid in; it starts true so the first Hide actually collapses
        /// the panel.
        /// </summary>
        private bool isOpen = true;
        private UnityEngine.GameObject panel;
        private Button btnLeft;
        public bool isAutoRoad;
        private UIToggle togTask;
        private UIToggle togTeam;

        public override void Clear()
        {
            Singleton<TaskNavigator>.Instance.Clear();
            base.Clear();
        }

        /// <summary>
        /// Opening puts the panel at x 0 and the button at x 80 facing right. Closing moves the
        /// panel to x -263, mirrors the button with an x scale of -1, and moves the button to x 198
        /// only after the 0.2-second tween, via a timer. Any pending move is cancelled first, so a
        /// quick reopen is not overridden by a stale callback. The go argument is not read, which
        /// is why Hide and Show pass null.
        /// </summary>
        private void FunctionMenuSwitch(UnityEngine.GameObject go)
        {
            vp_Timer.CancelAll("ChagenTeamDungeonTaskViewPos");
            isOpen = !isOpen;
            Vector3 pos = panel.transform.localPosition;
            if (isOpen)
            {
                pos.x = 0f;
                btnLeft.transform.localScale = new Vector3(1f, 1f, 1f);
                btnLeft.transform.localPosition = new Vector3(80f, 46f, 0f);
            }
            else
            {
                pos.x = -263f;
                btnLeft.transform.localScale = new Vector3(-1f, 1f, 1f);
                vp_Timer.In(0.2f, new vp_Timer.Callback(ChagenTeamDungeonTaskViewPos), null);
            }
            TweenPosition.Begin(panel, 0.2f, pos);
        }

        private void ChagenTeamDungeonTaskViewPos()
        {
            btnLeft.transform.localPosition = new Vector3(198f, 46f, 0f);
        }

        public void Hide()
        {
            // Toggles only when open, so repeated calls do not flip the panel back; the button is
            // hidden either way.
            if (isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(false);
        }

        /// <summary>
        /// Returns whether the panel is shown for this map; on any other map the view is closed
        /// instead.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.isTeamDungeon)
            {
                OpenView();
                AppMap.Instance.me.Controller.AiController.SetHalfAi(true);
                return true;
            }
            CloseView();
            return false;
        }

        public void Show()
        {
            if (!isOpen)
            {
                FunctionMenuSwitch(null);
            }
            btnLeft.SetActive(true);
        }

        /// <summary>
        /// Must run before Hide, Show or a button click, since those use the panel and btnLeft
        /// found here.
        /// </summary>
        protected override void Init()
        {
            panel = FindChild("panel");
            btnLeft = NGUITools.FindInChild<Button>(gameObject, "panel/btnLeft");
            btnLeft.onClick = new UIWidgetContainer.VoidDelegate(FunctionMenuSwitch);
            Singleton<TeamTaskNavigator>.Instance.Init(FindChild("panel/task"));
            Singleton<MainTeamDungeon>.Instance.gameObject = FindChild("panel/team");
            togTask = this.FindInChild<UIToggle>("panel/btnTask");
            togTeam = this.FindInChild<UIToggle>("panel/btnTeam");
        }

        /// <summary>
        /// The task tab is selected first, and the navigator opens 0.2 seconds later using the
        /// toggle's value at that moment.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<MainTeamDungeon>.Instance.OpenView();
            togTask.value = true;
            vp_Timer.In(0.2f, new vp_Timer.Callback(() =>
            {
                Singleton<TeamTaskNavigator>.Instance.OpenView();
                Singleton<TeamTaskNavigator>.Instance.SetActive(togTask.value);
            }), null);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<MainTeamDungeon>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // Each subscription here must be matched by CancelUpdateHandler removing the same
            // handler.
            Singleton<TaskModel>.Instance.dataUpdated += new DataUpateHandler(TaskDataUpdate);
            Singleton<GuideModel>.Instance.dataUpdated += new DataUpateHandler(GuideDataUpdate);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= new DataUpateHandler(TaskDataUpdate);
            Singleton<GuideModel>.Instance.dataUpdated -= new DataUpateHandler(GuideDataUpdate);
        }

        private void TaskDataUpdate(object sender, int code)
        {
            // On update code 7, the main task is opened through the navigator after 0.6 seconds.
            if (code == 7)
            {
                vp_Timer.In(0.6f, new vp_Timer.Callback(() =>
                {
                    Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Main, false);
                }), null);
            }
        }

        private void GuideDataUpdate(object sender, int code)
        {
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
