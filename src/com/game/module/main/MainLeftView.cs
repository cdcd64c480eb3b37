/*
 * Runs the main screen's left panel, which slides in and out and switches between a task tab and a
 * team tab. The task tab shows the task navigator, or the wild boss panel on a wild boss copy map;
 * the team tab shows the team panel instead. Each time the view is shown it reselects the task tab
 * through a flag consumed by Update. Task and guide model events refresh a delayed task guide hint
 * for low-level players.
 */
using Assets.Scripts.com.game.module.Task;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.test;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.WildBoss;
using com.game.vo;
using UnityEngine;

namespace com.game.module.main
{
    public class MainLeftView : SimpleView
    {
        private static MainLeftView _instance;
        private Button btnLeft;
        public bool isAutoRoad = false;
        private bool isOpen = true;
        private GameObject panel;
        private TweenPosition tween;
        private UIToggle togTask;
        private UIToggle togTeam;
        /// <summary>
        /// HandleOnShow sets this flag and Update clears it, selecting the task tab on the first
        /// frame the view is active in the hierarchy.
        /// </summary>
        private bool waitSwitchTask = false;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public static MainLeftView Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MainLeftView();
                }
                return _instance;
            }
        }

        public override void Clear()
        {
            Singleton<TaskNavigator>.Instance.Clear();
            base.Clear();
        }

        /// <summary>
        /// Flips isOpen and slides the panel. When opening, the panel goes to x 0 and the button is
        /// placed at 117 at once, after stopping any button tween still held. When closing, the
        /// panel goes to -230 and the button tweens to 165. An x scale of -1 mirrors the button
        /// while the panel is collapsed. The GameObject argument is never read, so Show passes
        /// null.
        /// </summary>
        private void FunctionMenuSwitch(GameObject go)
        {
            isOpen = !isOpen;
            var v = panel.transform.localPosition;
            var v2 = btnLeft.transform.localPosition;
            btnLeft.transform.localScale = new Vector3(isOpen ? 1 : -1, 1, 1);
            if (isOpen)
            {
                v.x = 0;
                v2.x = 117;

                if (tween != null)
                {
                    tween.enabled = false;
                    tween = null;
                }
                btnLeft.transform.localPosition = v2;
            }
            else
            {
                v.x = -230;
                v2.x = 165;

                tween = TweenPosition.Begin(btnLeft.gameObject, 0.1f, v2, 0.2f);
            }
            TweenPosition.Begin(panel, 0.2f, v);
        }

        /// <summary>
        /// Does nothing when MapParser reports IsMarryMap. Otherwise a collapsed panel is expanded
        /// again whenever the view is shown.
        /// </summary>
        public override void Show()
        {
            if (MapParser.Instance.IsMarryMap)
                return;
            base.Show();
            if (!isOpen)
            {
                FunctionMenuSwitch(null);
            }
        }

        protected override void Init()
        {
            panel = FindChild("panel");

            btnLeft = view.FindInChild<Button>("panel/btnLeft");
            btnLeft.onClick = FunctionMenuSwitch;

            Singleton<TaskNavigator>.Instance.Init(FindChild("panel/task"));
            Singleton<MainTeam>.Instance.gameObject = FindChild("panel/team");
            Singleton<MainWildBoss>.Instance.Init(FindChild("panel/wildboss"));
            Singleton<MainWildBoss>.Instance.gameObject.SetActive(false);

            Singleton<MainTeam>.Instance.OpenView();
            Singleton<MainWildBoss>.Instance.OpenView();

            Singleton<TaskNavigator>.Instance.OpenView();

            togTask = this.FindInChild<UIToggle>("panel/btnTask");
            // Acts only on press-down while the toggle's value is already true. The task view is
            // not opened on a wild boss copy map.
            togTask.onPress = (o, s) =>
            {
                if (s && togTask.value)
                {
                    if(!MapParser.Instance.IsWildBossCopy)
                        Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.taken);
                }
            };

            togTeam = this.FindInChild<UIToggle>("panel/btnTeam");
            togTeam.onPress = (o, s) =>
            {
                if (s && togTeam.value)
                {
                    Singleton<TeamView>.Instance.OpenView();
                }
            };

            // Both toggles share one handler, which tells them apart through UIToggle.current.
            togTask.onStateChange = togTeam.onStateChange = OnStateChage;
        }

        public void ShowTask()
        {
            togTask.value = true;
        }
        /// <summary>
        /// Reacts only when a toggle turns on. The task tab goes through CheckOpenView; the team
        /// tab hides the navigator and wild boss panel and opens the team panel.
        /// </summary>
        public void OnStateChage(bool v)
        {
            if (v)
            {
                if (UIToggle.current == togTask)
                {
                    CheckOpenView();
                }
                else if (UIToggle.current == togTeam)
                {
                    Singleton<TaskNavigator>.Instance.SetActive(false);
                    Singleton<MainTeam>.Instance.OpenView();
                    Singleton<MainWildBoss>.Instance.gameObject.SetActive(false);
                }
            }
        }



        /// <summary>
        /// On a wild boss copy, the task tab is labelled with word key "MainLeftView_100" and boss
        /// states are requested; elsewhere it uses "MainLeftView_200".
        /// </summary>
        protected override void HandleOnShow()
        {
            UpdateTaskGuideStatu();
            Singleton<TaskNavigator>.Instance.OpenView();
            CheckOpenView();
            if (MapParser.Instance.IsWildBossCopy)
            {
                togTask.gameObject.FindInChild<UILabel>("Label").text = LanguageManager.GetWord("MainLeftView_100");
                Singleton<WildBossControl>.Instance.RequestBossStates();
            }
            else
            {
                togTask.gameObject.FindInChild<UILabel>("Label").text = LanguageManager.GetWord("MainLeftView_200");
            }
            waitSwitchTask = true;
        }

        /// <summary>
        /// Does nothing while the team tab is selected. Otherwise it shows the wild boss panel on a
        /// wild boss copy map, or the task navigator elsewhere, and always hides the team panel.
        /// </summary>
        private void CheckOpenView()
        {
            if (togTeam.value)
            {
                return;
            }
            if(MapParser.Instance.IsWildBossCopy)
            {
                Singleton<TaskNavigator>.Instance.SetActive(false);
                Singleton<MainWildBoss>.Instance.gameObject.SetActive(true);
                Singleton<MainWildBoss>.Instance.OpenView();
            }
            else
            {
                Singleton<TaskNavigator>.Instance.SetActive(true);
                Singleton<MainWildBoss>.Instance.gameObject.SetActive(false);
            }
            Singleton<MainTeam>.Instance.gameObject.SetActive(false);
        }

        protected override void HandleOnHide()
        {
            Singleton<MainTeam>.Instance.CloseView();
        }

        /// <summary>
        /// Cancels any pending ShowTaskGuide timer first, so repeated refreshes leave at most one
        /// queued. While a guide is showing, the task guide is hidden; otherwise it is scheduled
        /// 0.5 s later if a current main task exists.
        /// </summary>
        private void UpdateTaskGuideStatu()
        {
            TaskVo task = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            vp_Timer.CancelAll("ShowTaskGuide");
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                Singleton<TaskNavigator>.Instance.ShowGuide(false);
            }
            else
            {
                if (task != null)
                {
                    vp_Timer.In(0.5f, ShowTaskGuide);
                }
            }
        }

        /// <summary>
        /// Players above level 15 get nothing. At or below it, the guide shows unless the pet is
        /// flying or the welcome view is open.
        /// </summary>
        public void ShowTaskGuide()
        {
            if (MeVo.instance.Level <= 15)
            {
                Singleton<TaskNavigator>.Instance.ShowGuide(!MainTopRightView.Instance.PetFlying && !Singleton<WelcomeView>.Instance.IsOpened);
            }
        }

        /// <summary>
        /// These subscriptions are paired with the removals in OnRemove. Adding one without the
        /// other leaves a handler attached to the singleton models.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<TaskModel>.Instance.dataUpdated += TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated += GuideDataUpdate;
        }

        protected override void OnRemove()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= TaskDataUpdate;
            Singleton<GuideModel>.Instance.dataUpdated -= GuideDataUpdate;
        }

        /// <summary>
        /// Code 7 clicks the main task in the navigator after 0.6 s; code 6 refreshes the guide
        /// state. Other codes are ignored.
        /// </summary>
        private void TaskDataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 7:
                    vp_Timer.In(0.6f, () =>
                    {
                        Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Main);
                    });
                    break;
                case 6:
                    UpdateTaskGuideStatu();
                    break;
            }
        }

        private void GuideDataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    UpdateTaskGuideStatu();
                    break;
            }
        }

        public override void Update()
        {
            if (waitSwitchTask && view.activeInHierarchy)
            {
                waitSwitchTask = false;
                togTask.value = true;
            }
            base.Update();
            // The wild boss panel is updated only while its own object is active, so it does no
            // work when the task or team tab is showing.
            if (Singleton<MainWildBoss>.Instance.gameObject.activeSelf)
            {
                Singleton<MainWildBoss>.Instance.Update();
            }
        }
    }
}
