/*
 * Drives the task window. Init binds widgets and handlers once, OpenView stores which tab to show,
 * and HandleAfterOpenView selects that tab, copies the free star-refresh counts from TaskModel and
 * calls showAll. showAll rebuilds the left grid through SetGrid, where each row's GameObject name
 * holds the task type number, then picks a row; onGridItemClick turns that row into selectTask and
 * fills the right panel through ShowTaskDetails. Both tabs share the same grid and panel, and
 * togType decides which list and layout are used. TaskModel codes 10 and 11 redo the whole open
 * path, code 14 redraws the details, and TeamDungeonModel code 5 fills team task rewards.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using com.game.utils;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using Proto;
using com.game.module.Guide;
using com.game.consts;
using com.game;
using com.game.start;
using PCustomDataType;
using Com.Game.Module.TeamDungeon;
using com.game.module.TeamDungeon;
using com.elrinia.bases.display.character;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.module.RoleReborn;
using com.game.autoroad;

namespace com.game.module.Task
{
    /// <summary>
    /// Widgets are found by path in Init, so the paths there must match the layout of the asset
    /// bundle named by url.
    /// </summary>
    public class TaskView : BaseView<TaskView>
    {
        /// <summary>
        /// The tab selector also drives panelID: canTake reports 168 and taken reports 167.
        /// </summary>
        public enum TaskTogView
        {
            taken = 0,
            canTake = 1,
        }

        /// <summary>
        /// Static, so it keeps its value across openings of the window. It only gates the
        /// hhhdCanAccept tip in SetGrid, and it is cleared as soon as the canTake tab is chosen.
        /// </summary>
        private static bool _canShowHHHDCanAccept = false;

        /// <summary>
        /// 选中的父节点类型 = 0 已接任务 = 1 可接任务
        /// </summary>
        private TaskView.TaskTogView togType = TaskView.TaskTogView.taken;

        /// <summary>
        /// 已接任务按钮
        /// </summary>
        public UIToggle togTaken;

        /// <summary>
        /// 可接任务按钮
        /// </summary>
        public UIToggle togCanTake;

        /// <summary>
        /// 左边列表子物体
        /// </summary>
        private GameObject baseGridItemGo;

        /// <summary>
        /// Empty-list placeholder. SetGrid shows it only on the canTake tab when that list has no
        /// entries.
        /// </summary>
        private GameObject noneGo;

        /// <summary>
        /// Reset after each grid rebuild so the rows are shown from the start.
        /// </summary>
        private UIScrollView scrollView;

        /// <summary>
        /// 左边滚动列表
        /// </summary>
        private UIGrid grid;

        /// <summary>
        /// 右边
        /// </summary>
        private GameObject rightGo;

        private GameObject line;

        /// <summary>
        /// Reward block on the right. It is visible only when the merged goods dictionary has
        /// entries, and UpdateRewardPosition moves it.
        /// </summary>
        private GameObject reward;

        /// <summary>
        /// First child of rewardGrid. It serves as slot 0 and is cloned when more reward slots are
        /// needed.
        /// </summary>
        private GameObject rewardGridItemTemplate;

        private UIGrid rewardGrid;

        private UILabel txtTaskName;
        public Button btnGo;
        public Button btnGiveup;
        public Button btn_one;
        public Button btn_QuickFinish;
        /// <summary>
        /// txt1 is also the target of a Button in Init: clicking it runs the selected task and
        /// closes the window.
        /// </summary>
        private UILabel txt1;
        private UILabel txt2;
        private UILabel txt3;
        private UILabel title1;
        private UILabel title2;
        private UILabel title3;
        private UISprite hhhdCanAccept; // 皓月行动可接状态

        /// <summary>
        /// Task shown on the right. It is set by HandleAfterOpenView and onGridItemClick, read by
        /// every action handler, and cleared on close. For team tasks it is a new TaskVo built from
        /// TeamDungeonModel rather than an entry of TaskModel.
        /// </summary>
        public TaskVo selectTask = null;
        /// <summary>
        /// Static, so the checkbox state survives closing. OnCheckBoxSelected writes it and Init
        /// reads it back.
        /// </summary>
        private static bool check = false;
        /// <summary>
        /// 任务星级
        /// </summary>
        private GameObject m_starObj;
        /// <summary>
        /// 刷新任务星级
        /// </summary>
        private Button btn_star;
        /// <summary>
        /// 任务刷星价格表
        /// </summary>
        private SysPriceVo m_StarPriceVo;
        /// <summary>
        /// 文本任务星级
        /// </summary>
        private UILabel lab_star;
        /// <summary>
        /// 免费次数
        /// </summary>
        private UILabel lab_free_times;
        /// <summary>
        /// 当前等级还能免费刷星的次数
        /// </summary>
        private int goldTimes = 0;
        /// <summary>
        /// 当前等级还能免费刷星的次数
        /// </summary>
        private int expTimes = 0;

        /// <summary>
        /// Bound to the static check flag; ShowTaskDetails hides it on both tabs.
        /// </summary>
        private UIToggle checkBox;
        private UISprite SDIcon;
        private UILabel SDcount;
        /// <summary>
        /// curSelectBtn and goLabel are the row button and label last highlighted. onGridItemClick
        /// restores them before marking the new row. HandleBeforeCloseView clears curSelectBtn.
        /// </summary>
        private Button curSelectBtn;
        private UILabel goLabel;

        /// <summary>
        /// 是否显示
        /// </summary>
        public override bool IsShowMoney
        {
            get
            {
                return true;
            } 
        }

        /// <summary>
        /// 事件处理
        /// </summary>
        /// <param name="state"></param>
        private void OnCheckBoxSelected(bool state)
        {
            // Only stores the value; within this class the flag is read back only in Init.
            check = state;
        }

        public override string url
        {
            get
            {
                return "UI/Task/TaskView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get 
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                // The value follows the current tab, so it changes whenever togType changes.
                return (this.togType == TaskView.TaskTogView.canTake ? 168 : 167);
            }
        }

        /// <summary>
        /// View copy of the free star-refresh count for Exp tasks. The setter writes only this
        /// copy. TaskModel keeps its own count, which HandleAfterOpenView copies in on each
        /// refresh.
        /// </summary>
        public int ExpTimes
        {
            get
            {
                return expTimes;
            }

            set
            {
                expTimes = value;
            }
        }

        /// <summary>
        /// Same arrangement as ExpTimes, for Reward tasks. The star button decrements this copy and
        /// TaskModel's copy together.
        /// </summary>
        public int GoldTimes
        {
            get
            {
                return goldTimes;
            }

            set
            {
                goldTimes = value;
            }
        }

        /// <summary>
        /// Chooses the list source in SetGrid and the layout branch in ShowTaskDetails.
        /// </summary>
        private bool isTakenTog
        {
            get { return this.togType == TaskView.TaskTogView.taken; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            // Runs once. Both baseGridItemGo and rewardGridItemTemplate are read as first children
            // before any clones are added, so those children must exist in the layout.
            this.gameObject.FindInChild<Button>("window/btn_close").onClick = delegate(GameObject e)
            {
                this.CloseView();
            };

            this.checkBox = this.gameObject.FindInChild<UIToggle>("window/check");
            // Restores the last checkbox state from the static check before the handler is
            // attached.
            this.checkBox.value = check;
            this.checkBox.onStateChange = this.OnCheckBoxSelected;

            this.togTaken = this.gameObject.FindInChild<UIToggle>("window/function/cur");
            this.togCanTake = this.gameObject.FindInChild<UIToggle>("window/function/cantake");

            // Both tabs share one handler. OnTogChange tells them apart through UIToggle.current
            // and ignores the false half of a switch.
            this.togTaken.onStateChange = this.togCanTake.onStateChange = this.OnTogChange;
            this.hhhdCanAccept = this.gameObject.FindInChild<UISprite>("window/function/cantake/tips");
            this.hhhdCanAccept.gameObject.SetActive(false);
            this.noneGo = this.gameObject.FindChild("window/left/none");
            this.scrollView = this.gameObject.FindInChild<UIScrollView>("window/left/body/ScrollView");
            this.grid = this.gameObject.FindInChild<UIGrid>("window/left/body/ScrollView/Grid");
            // The first grid child is the row template. SetGrid reuses it as row 0 and clones it
            // for further rows.
            this.baseGridItemGo = this.grid.transform.GetChild(0).gameObject;
            this.noneGo.SetActive(false);

            this.btnGo = this.gameObject.FindInChild<Button>("window/right/btn_go");
            this.btn_one = this.gameObject.FindInChild<Button>("window/right/btn_one");
            this.btn_one.onClick = OnClickBtnOne;
            this.btn_QuickFinish = this.gameObject.FindInChild<Button>("window/right/btn_QuickFinish");
            this.btn_QuickFinish.onClick = OnQuickFinishClick;
            // The icon uses sprite 100238 from CommonIcon, the same id whose bag count
            // UpdateSDIconCount and the quick-finish handlers read.
            this.SDIcon = this.btn_QuickFinish.gameObject.FindInChild<UISprite>("Icon");
            this.SDIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            this.SDIcon.spriteName = "100238";
            this.SDcount = this.btn_QuickFinish.gameObject.FindInChild<UILabel>("Count");

            this.btnGiveup = this.gameObject.FindInChild<Button>("window/right/btn_giveup");
            this.rightGo = this.gameObject.FindChild("window/right");
            this.line = this.gameObject.FindChild("window/right/line");
            this.line.SetActive(false);
            this.reward = this.FindChild("window/right/reward");
            this.reward.SetActive(false);
            this.rewardGrid = this.gameObject.FindInChild<UIGrid>("window/right/reward/items");
            // Kept as the clone source for reward slots in both ShowTaskDetails and
            // UpdateTeamTaskReward.
            this.rewardGridItemTemplate = this.rewardGrid.transform.GetChild(0).gameObject;

            this.txtTaskName = this.gameObject.FindInChild<UILabel>("window/right/taskName");
            this.txt1 = this.gameObject.FindInChild<UILabel>("window/right/txt1");
            // Clicking the requirement text runs TaskUtil.DoTask on selectTask and then closes the
            // view.
            this.gameObject.FindInChild<Button>("window/right/txt1").onClick = OnClickTask;
            this.txt2 = this.gameObject.FindInChild<UILabel>("window/right/txt2");
            this.txt2.color = Color.white;
            this.txt3 = this.gameObject.FindInChild<UILabel>("window/right/txt3");

            this.title1 = this.gameObject.FindInChild<UILabel>("window/right/txt1/title");
            this.title2 = this.gameObject.FindInChild<UILabel>("window/right/txt2/title");
            this.title3 = this.gameObject.FindInChild<UILabel>("window/right/txt3/title");
            this.InitTxtColorChange();

            lab_star = this.FindInChild<UILabel>("window/right/lab_star");
            lab_free_times = this.FindInChild<UILabel>("window/right/lab_free_times");
            lab_free_times.gameObject.SetActive(false);

            btn_star = this.gameObject.FindInChild<Button>("window/right/btn_star");
  
            // Star upgrade works only below 5 stars. A free refresh is spent first when the task
            // type still has one: Exp uses expTimes and Reward uses goldTimes, and both the view
            // copy and TaskModel are decremented before the request is sent. Any other case shows
            // a confirm dialog priced from m_StarPriceVo.diam[0] and sends the same request on OK.
            // Example: an Exp task at 3 stars with expTimes 2 is refreshed free and leaves 1. A
            // task at 5 stars only shows message TaskView_1400.
            btn_star.onClick = (go) =>
            {
                if (selectTask.star < 5)
                {
                    if (selectTask.type == TaskType.Exp && this.expTimes > 0)
                    {
                        this.ExpTimes--;
                        TaskModel.Instance.ExpTimes--;
                        TaskModel.Instance.SendUpdateStar(selectTask.TaskId);
                    }
                    else if (selectTask.type == TaskType.Reward && this.goldTimes > 0)
                    {
                        this.GoldTimes--;
                        TaskModel.Instance.GoldTimes--;
                        TaskModel.Instance.SendUpdateStar(selectTask.TaskId);
                    }
                    else
                    {
                        ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("TaskView_1300"),  m_StarPriceVo.diam[0]), "TASK_STAR_UPDATE", () =>
                        {
                            TaskModel.Instance.SendUpdateStar(selectTask.TaskId);
                        });
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("TaskView_1400"));
                }
            };
            // The star row starts hidden. ShowTaskDetails keeps it hidden, and only SetTaskStar
            // can show it.
            this.m_starObj = this.gameObject.FindChild("window/right/star");
            this.m_starObj.SetActive(false);
            this.btnGiveup.onClick = OnBtnGiveupClick;

            // Price entry 4800 supplies the paid star-refresh cost used by lab_star and by the
            // confirm text in the star handler.
            m_StarPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4800);
            lab_star.text = m_StarPriceVo.diam[0].ToString();
        }

        /// <summary>
        /// Fixed colours for the titles and texts. ShowTaskDetails later recolours txt2 on the
        /// canTake tab.
        /// </summary>
        private void InitTxtColorChange()
        {
            title1.color = ColorConst.Color4_color;
            title2.color = ColorConst.Color4_color;
            title3.color = ColorConst.Color4_color;
            txt1.color = ColorConst.WHITE_COLOR;
            txt2.color = ColorConst.Color1_color;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public void OpenView(TaskTogView type = TaskTogView.taken)
        {
            // While a guide is showing, the request is dropped: togType is unchanged and the view
            // is not opened.
            if (GuideModel.Instance.IsShowGuide)
            {
                return;
            }
            // Stored so that HandleAfterOpenView can activate the matching tab.
            togType = type;
            base.OpenView();
        }

        /// <summary>
        /// 打开界面回调
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Activates the toggle matching togType. startsActive is set as well, so the toggle
            // also begins in that state.
            switch (togType)
            { 
                case TaskTogView.taken:
                    this.togTaken.startsActive = true;
                    this.togTaken.value = true;
                    break;

                case TaskTogView.canTake:
                    this.togCanTake.startsActive = true;
                    this.togCanTake.value = true;
                    break;
            }
            // Copies the free refresh counts from TaskModel, so the view copies are reset each
            // time TaskModel reports code 10 or 11.
            this.expTimes = TaskModel.Instance.ExpTimes;
            this.goldTimes = TaskModel.Instance.GoldTimes;
            // Preselects the task of type TaskUtil.m_CurrTask. If that type has no active row on
            // this tab, showAll falls back to the first visible row.
            this.selectTask = TaskModel.Instance.GetTaskVoByType(TaskUtil.m_CurrTask);
            this.showAll();         
        }

        /// <summary>
        /// Resets per-open state so the next opening starts with no selection and no highlighted
        /// row.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            this.selectTask = null;
            this.curSelectBtn = null;
            this.togType = TaskTogView.taken;
        }

        /// <summary>
        /// 注册更新处理
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // ModeUpdate and UpdateTeamTaskReward react only while registered. CancelUpdateHandler
            // removes the same delegates.
            TaskModel.Instance.dataUpdated += this.ModeUpdate;
            TeamDungeonModel.Instance.dataUpdated += this.UpdateTeamTaskReward;
        }

        /// <summary>
        /// 撤销更新处理
        /// </summary>
        public override void CancelUpdateHandler()
        {
            TaskModel.Instance.dataUpdated -= this.ModeUpdate;
            TeamDungeonModel.Instance.dataUpdated -= this.UpdateTeamTaskReward;
        }

        /// <summary>
        /// 处理更新数据
        /// </summary>
        private void ModeUpdate(object sender, int code)
        {
            // Only TaskModel events are handled. Codes 10 and 11 rerun the full open refresh (tab,
            // counts, default selection, grid). Code 14 redraws the right panel for the current
            // selection. Other codes are ignored.
            if (sender == TaskModel.Instance)
            {
                if (code == 10 || code == 11)
                {
                    HandleAfterOpenView();
                }
                else if (code == 14)
                {
                    this.ShowTaskDetails(selectTask);
                }
            }
        }

        /// <summary>
        /// 每行
        /// </summary>
        private void showAll()
        { 
            // During guide type 122 nothing is rebuilt and updateCallback is not run.
            if (GuideModel.Instance.IsShowGuide && GuideScriptManager.Instance.curGuideType == 122)
            {
                return;
            }
            // SetGrid hides every row and reactivates one row per task in order, so below,
            // activeSelf marks rows in the current list, and child 0 is active whenever the list
            // has any entry.
            this.SetGrid();

            // Row names are type numbers written by SetGrid, so parsing a name gives the row's
            // type. a1 is set to null after each miss, so a failed search ends as null. With no
            // selectTask, a1 stays child 0. Example: active rows named 3 and 5 with
            // selectTask.type 5 pick the second row.
            GameObject a1 = this.grid.transform.GetChild(0).gameObject;
            if (selectTask != null)
            {
                for (int i = 0;i < grid.transform.childCount;i++)
                {
                    a1 = grid.transform.GetChild(i).gameObject;
                    TaskType type = (TaskType)uint.Parse(a1.name);
                    if (selectTask.type == type && a1.activeSelf)
                    {
                        break;
                    }
                    a1 = null;
                }
            }
            // Fallback to the first active row. If no row is active, the loop ends on an inactive
            // child, and the right panel is hidden below.
            if (a1 == null)
            {
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    a1 = grid.transform.GetChild(i).gameObject;
                    if (a1.activeSelf)
                    {
                        break;
                    }
                }
            }
            if (a1.activeSelf)
            {
                this.onGridItemClick(a1);
            }
            else
            {
                this.rightGo.SetActive(false);
            }
            // updateCallback runs once after the grid and selection are in place, then it is
            // cleared so later refreshes do not fire it again.
            if (this.updateCallback != null)
            {
                this.updateCallback();
                this.updateCallback = null;
            }
        }

        /// <summary>
        /// Orders rows by TaskUtil.GetSortId, smallest first.
        /// </summary>
        private static System.Comparison<TaskVo> gck = (TaskVo l, TaskVo r) => { return TaskUtil.GetSortId(l).CompareTo(TaskUtil.GetSortId(r)); };
        /// <summary>
        /// 设置任务元素
        /// </summary>
        private void SetGrid()
        {
            // Hides all rows. Rows past the new list length stay hidden but are kept for reuse.
            for (int i = 0; i < this.grid.transform.childCount; i++)
            {
                this.grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            TeamDungeonTaskInfoMsg_49_23 teamTaskInfo = TeamDungeonModel.Instance.taskInfo;
            List<TaskVo> l = new List<TaskVo>();
            if (this.isTakenTog)
            {
                //已接任务
                l = TaskModel.Instance.GetDoingTaskList();
                // On the taken tab, a team row is added only while the team dungeon task is open
                // and a nonzero task id is held. It is a new TaskVo with teamTaskInfo, counters
                // and the accepted status.
                if (TeamDungeonModel.Instance.IsOpenTeamDungeonTask && teamTaskInfo != null && teamTaskInfo.taskId != 0)
                {
                    TaskVo taskVo = new TaskVo();
                    taskVo.teamTaskInfo = teamTaskInfo;
                    taskVo.Num = TeamDungeonModel.Instance.n;
                    taskVo.Sum = TeamDungeonModel.Instance.sum;
                    taskVo.type = TaskType.TeamTask;
                    taskVo.Statu = TaskStatu.StatuAccepted;
                    l.Add(taskVo);
                }
            }
            else
            {
                //可以任务
                l = TaskModel.Instance.GetCanTakeTaskList();
                // On the canTake tab, a team row is added only when no team task id is held and
                // TeamDungeonModel.Instance.n is below sum. It carries the unaccepted status.
                if (TeamDungeonModel.Instance.IsOpenTeamDungeonTask)
                {
                    if (teamTaskInfo == null || teamTaskInfo.taskId == 0)
                    {
                        if (TeamDungeonModel.Instance.n < TeamDungeonModel.Instance.sum)
                        {
                            TaskVo taskVo = new TaskVo();
                            taskVo.Num = TeamDungeonModel.Instance.n;
                            taskVo.Sum = TeamDungeonModel.Instance.sum;
                            taskVo.type = TaskType.TeamTask;
                            taskVo.Statu = TaskStatu.StatuUnAccept;
                            l.Add(taskVo);
                        }
                    }
                }
            }
            // Sorting happens after the team row is added, so the team row takes its place by sort
            // id like the other rows.
            l.Sort(gck);
            // An empty taken list shows no placeholder; only the canTake tab does.
            this.noneGo.SetActive(!this.isTakenTog && l.Count() <= 0);
            // The tip needs both the static flag and a can-take task in TaskModel.
            this.hhhdCanAccept.gameObject.SetActive(_canShowHHHDCanAccept && TaskModel.Instance.HasCanTakeTask());
            for (int i = 0; i < l.Count(); i++)
            {
                TaskVo taskVo = l[i];

                GameObject go;
                // Children are reused by index and the template is cloned only past the end. No
                // child is removed, so the grid only grows.
                if (i < this.grid.transform.childCount)
                {
                    go = this.grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(this.grid.gameObject, this.baseGridItemGo);
                }

                go.SetActive(true);
                // The name is the key that showAll, onGridItemClick and GetLeftGridItemByType use
                // to map a row back to a task type.
                if (taskVo.type == TaskType.TeamTask)
                {
                    go.name = ((int)TaskType.TeamTask).ToString();
                }
                else
                {
                    go.name = taskVo.SysTaskVo.type.ToString();
                }

                UILabel utilLb = go.FindInChild<UILabel>("txt");
                // Resets the colour that onGridItemClick may have changed on a reused row.
                utilLb.color = ColorConst.Color1_color;

                // Team rows show the type description with progress, for example desc(2/5) for Num
                // 2 and Sum 5. Accepted tasks, and types for which IsSpecailZhiXian is true, use
                // the per-task description. Other unaccepted tasks use the plain type description.
                if (taskVo.type == TaskType.TeamTask)
                {
                    utilLb.text = string.Format("{0}({1}/{2})", TaskUtil.GetTaskTypeDesc(TaskType.TeamTask, false), taskVo.Num, taskVo.Sum);
                }
                else if (taskVo.Statu != TaskStatu.StatuUnAccept || TaskUtil.IsSpecailZhiXian(taskVo.type))
                {
                    utilLb.text = TaskUtil.GetTaskTypeDesc(taskVo);
                }
                else
                {
                    utilLb.text = TaskUtil.GetTaskTypeDesc(taskVo.type);
                }
                
                var button = go.GetComponent<Button>();
                button.onClick = this.onGridItemClick;
                // Only the row whose TaskId equals the current selection is highlighted.
                NGUITools.SetActive(button.highLight, this.selectTask != null && taskVo.TaskId == this.selectTask.TaskId);
            }
            // Reposition after the activation changes, then reset the scroll view to match.
            grid.Reposition();
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Moves the highlight and label colour from the previous row to go, then rebuilds
        /// selectTask from the row name. A team row gets a new TaskVo from
        /// TeamDungeonModel.taskInfo, with Num and Sum from cycle and sumCycle, or 0 when there is
        /// no info. Other rows look up TaskModel's task of that type. The panel is redrawn only
        /// when a task is found, so a failed lookup leaves the earlier details on screen.
        /// </summary>
        private void onGridItemClick(GameObject go)
        {
            if (this.curSelectBtn != null)
            {
                NGUITools.SetActive(this.curSelectBtn.highLight, false);
            }
            if (goLabel != null)
            {
                goLabel.color = ColorConst.Color1_color;
            }

            this.curSelectBtn = go.GetComponent<Button>();
            goLabel = go.FindChild("txt").GetComponent<UILabel>();
            goLabel.color = ColorConst.Color2_color;
            NGUITools.SetActive(this.curSelectBtn.highLight, true);
            TaskType type = (TaskType)uint.Parse(go.name);

            if (type == TaskType.TeamTask)
            {
                TeamDungeonTaskInfoMsg_49_23 taskInfo = TeamDungeonModel.Instance.taskInfo;
                selectTask = new TaskVo();
                selectTask.teamTaskInfo = taskInfo;
                selectTask.Num = (taskInfo == null ? 0 : taskInfo.cycle);
                selectTask.Sum = (taskInfo == null ? 0 : taskInfo.sumCycle);
                selectTask.type = TaskType.TeamTask;
            }
            else
            {
                this.selectTask = TaskModel.Instance.GetTaskVoByType(type);
            }
            if (this.selectTask != null)
            {
                this.ShowTaskDetails(this.selectTask);
            }
        }

        /// <summary>
        /// 点击任务
        /// </summary>
        private void OnClickTask(GameObject o)
        {
            // Runs the task directly and closes the view. There is no team-task routing here,
            // unlike OnBtnGoClick.
            TaskUtil.DoTask(this.selectTask);
            this.CloseView();
        }


        /// <summary>
        /// Maps star level to a multiplier: 1 gives 1.0, 2 gives 1.2, 3 gives 1.5, 4 gives 2.0 and
        /// 5 gives 3.0. Zero or anything above 5 falls back to 1.0.
        /// </summary>
        public float GetStarMultip(uint i)
        {
            switch (i)
            {
                case 1:
                    return 1.0F;
                case 2:
                    return 1.2F;
                case 3:
                    return 1.5F;
                case 4:
                    return 2.0F;
                case 5:
                    return 3.0F;
                default:
                    return 1.0F;
            }
        }

        /// <summary>
        /// Two fixed layouts. An accepted team task puts the block at y -70 with items at y -60.
        /// Every other case puts it at y 53 with items at y -87.
        /// </summary>
        public void UpdateRewardPosition()
        {
            if (selectTask != null && selectTask.type == TaskType.TeamTask
                && isTakenTog)
            {
                reward.transform.localPosition = new Vector3(-225, -70, 0);
                reward.gameObject.FindChild("items").transform.localPosition = new Vector3(35, -60, 0);
            }
            else
            {
                reward.transform.localPosition = new Vector3(-225, 53, 0);
                reward.gameObject.FindChild("items").transform.localPosition = new Vector3(35, -87, 0);
            }
        }

        /// <summary>
        /// Acts only on code 5 while the taken tab shows a team task. Entries in
        /// TeamDungeonModel.rewardList with the same id are merged through DicAddValue, so two
        /// entries of one id with counts 3 and 4 fill a single slot showing 7. A null list hides
        /// the block.
        /// </summary>
        public void UpdateTeamTaskReward(object sender, int code)
        {
            if (code == 5
                && selectTask != null && selectTask.type == TaskType.TeamTask
                && isTakenTog)
            {
                Dictionary<uint, uint> goods = new Dictionary<uint, uint>();
                List<PGoodsSimple> rewardList = TeamDungeonModel.Instance.rewardList;

                if (rewardList != null)
                {
                    foreach (var item in rewardList)
                    {
                        DicAddValue(goods, item.id, item.count);
                    }
                }

                this.reward.SetActive(goods.Count > 0);

                UpdateRewardPosition();

                // Hides every slot, then reactivates one per goods entry in dictionary order,
                // cloning the template when slots run out.
                for (int i = 0; i < rewardGrid.transform.childCount; i++)
                {
                    rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }

                for (int i = 0; i < goods.Count; i++)
                {
                    GameObject rewardGO;
                    //复用物件，为了不影响奖励的位置大小
                    if (i < this.rewardGrid.transform.childCount)
                    {
                        rewardGO = this.rewardGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        rewardGO = NGUITools.AddChild(this.rewardGrid.gameObject, rewardGridItemTemplate);
                        rewardGO.transform.localScale = rewardGridItemTemplate.transform.localScale;
                    }
                    rewardGO.SetActive(true);

                    // ItemContainer is added to a slot once and reinitialised on every fill. The
                    // background is forced to 80 by 80 each time.
                    var itempool = NGUITools.AddMissingComponent<ItemContainer>(rewardGO).initContainer();
                    itempool.FindChild("effect_background").GetComponent<UISprite>().SetDimensions(80, 80);
                    itempool.setGoods(goods.ElementAt(i).Key, 0, true);
                    itempool.setItemCount(goods.ElementAt(i).Value, true, false);
                    itempool.updateGoodsSprite(true);
                }
                this.rewardGrid.Reposition();
            }
        }

        /// <summary>
        /// Label text is the TaskView_1500 prefix plus the bag count of item 100238, closed by the
        /// [-] colour end tag.
        /// </summary>
        private void UpdateSDIconCount()
        {
            SDcount.text = LanguageManager.GetWord("TaskView_1500") + GoodsMode.Instance.getGoodsCountInBag(100238) + "[-]";
        }
        /// <summary>
        /// Redraws the right panel for taskVo. Shared buttons and star widgets are set first. The
        /// taken branch then writes the description and rewards. The canTake branch writes the NPC,
        /// the level requirement and the description.
        /// </summary>
        private void ShowTaskDetails(TaskVo taskVo)
        {
            this.rightGo.SetActive(true);
            // The Week check that follows sets the final give-up state, replacing this value:
            // give-up stays visible only for Week tasks.
            this.btnGiveup.SetActive((this.isTakenTog && taskVo.type != TaskType.Main && (!taskVo.IsZhiXian)));         
            if (taskVo.type == TaskType.Week)
            {
                this.btnGiveup.SetActive(true);
            }else
            {
                this.btnGiveup.SetActive(false);
            }

            this.btn_one.SetActive((this.isTakenTog && taskVo.type != TaskType.Main && (!taskVo.IsZhiXian)));
            this.btn_QuickFinish.SetActive((this.isTakenTog && taskVo.type != TaskType.Main && (!taskVo.IsZhiXian)));
            // Refreshes the item count only when the quick-finish button may be visible.
            if (this.isTakenTog && taskVo.type != TaskType.Main && (!taskVo.IsZhiXian))
            {
                this.UpdateSDIconCount();
            }

            // txt2 and txt3 are used only on the canTake tab.
            NGUITools.SetActive(this.txt2, !this.isTakenTog);
            NGUITools.SetActive(this.txt3, !this.isTakenTog);
            this.reward.SetActive(false);
            // Text and handler are set on every redraw because both tabs share this button.
            this.btnGo.label.text = LanguageManager.GetWord("TaskView_100");
            this.btnGo.onClick = OnBtnGoClick;
            this.btn_star.SetActive(false);
            m_starObj.SetActive(false);
            NGUITools.SetActive(lab_star, false);

            if (this.isTakenTog)
            {
                checkBox.SetActive(false);
                lab_free_times.gameObject.SetActive(false);
                m_starObj.SetActive(false);
                btn_star.SetActive(false);
                NGUITools.SetActive(lab_star, false);

                title1.text = LanguageManager.GetWord("TaskView_200");
                txtTaskName.text = TaskUtil.GetTaskTypeDesc(taskVo);
                // Team description comes from TeamDungeonModel.taskInfo, followed by a green
                // progress line.
                if (taskVo.type == TaskType.TeamTask)
                {
                    txt1.text = ColorConst.Color1Text(TaskUtil.GetTaskDescribe(TeamDungeonModel.Instance.taskInfo, false)) +
                      ColorConst.GreenText(string.Format(LanguageManager.GetWord("TaskView_1800"), taskVo.Num, TeamDungeonModel.Instance.n));
                
                }
                else
                {
                    // The two NGUI colour-tag formats are passed through to GetTaskDescribe.
                    txt1.text = TaskUtil.GetTaskDescribe(taskVo, "[5e4641]{0}[-]",
                        "[4958c5]{0}[-]");
                }

                // Exp and gold are scaled by these ratios and truncated by the uint cast. For
                // example, exp 1000 at ratio 1.5 gives 1500, and gold 333 at ratio 1.2 gives
                // 399.6, shown as 399.
                float goldRatio = TaskUtil.GetGoldRatio(taskVo);
                float expRatio = TaskUtil.GetExpRatio(taskVo);

                Dictionary<uint, uint> goods = new Dictionary<uint, uint>();

                if (taskVo.type != TaskType.TeamTask)
                {
                    // An item_reward string of two characters or fewer counts as no item reward.
                    if (taskVo.SysTaskVo.item_reward.Length > 2)
                    {
                        // With ir_pro_limit the string is split into groups. With three or more
                        // groups the player's job, counted from 1, picks the group; otherwise
                        // group 0 serves every job. Each parsed row gives the id at index 0 and
                        // the count at index 1.
                        if (taskVo.SysTaskVo.ir_pro_limit)
                        {
                            string[] strArrayArray = StringUtils.GetValueListFromString3(taskVo.SysTaskVo.item_reward);
                            int[][] intArrayArray;
                            if (strArrayArray.Length >= 3)
                            {
                                intArrayArray = StringUtils.GetArrayStringToInt2(strArrayArray[MeVo.instance.job - 1]);
                            }
                            else
                            {
                                intArrayArray = StringUtils.GetArrayStringToInt2(strArrayArray[0]);
                            }
                            foreach (int[] intArray in intArrayArray)
                            {
                                DicAddValue(goods, (uint)intArray[0], (uint)intArray[1]);
                            }
                        }
                        else
                        {
                            // Otherwise the values form a flat list read two at a time as id then
                            // count. For example, 101,2,102,5 gives 101 with 2 and 102 with 5.
                            int[] intArray = StringUtils.GetArrayStringToInt(taskVo.SysTaskVo.item_reward);
                            for (int i = 0; i < intArray.Length; i += 2)
                            {
                                DicAddValue(goods, (uint)intArray[i], (uint)intArray[i + 1]);
                            }
                        }
                    }
                    // Guild contribution, exp and gold become goods entries under ids 900013,
                    // 900000 and 900003, so they fill the same slots as items and add onto any
                    // item entry with the same id.
                    if (taskVo.SysTaskVo.guild_con > 0)
                    {
                        DicAddValue(goods, 900013, (uint)taskVo.SysTaskVo.guild_con);
                    }
                    if (taskVo.SysTaskVo.exp > 0)
                    {
                        DicAddValue(goods, 900000, (uint)(taskVo.SysTaskVo.exp * expRatio));
                    }
                    if (taskVo.SysTaskVo.gold > 0)
                    {
                        DicAddValue(goods, 900003, (uint)(taskVo.SysTaskVo.gold * goldRatio));
                    }
                }
                else
                {
                    // Team tasks add nothing here; a reward request is sent instead, and
                    // UpdateTeamTaskReward fills the grid when TeamDungeonModel reports code 5.
                    // Until then goods is empty and the block stays hidden.
                    TeamDungeonControl.Instance.RequestTaskReward();
                }
                UpdateRewardPosition();
                // The block is visible only when at least one goods entry exists.
                this.reward.SetActive(goods.Count > 0);

                for (int i = 0; i < rewardGrid.transform.childCount; i++)
                {
                    rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }

                for (int i = 0; i < goods.Count; i++)
                {
                    GameObject rewardGO;
                    //复用物件，为了不影响奖励的位置大小
                    if (i < this.rewardGrid.transform.childCount)
                    {
                        rewardGO = this.rewardGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        rewardGO = NGUITools.AddChild(this.rewardGrid.gameObject, rewardGridItemTemplate);
                        rewardGO.transform.localScale = rewardGridItemTemplate.transform.localScale;
                    }
                    rewardGO.SetActive(true);

                    var itempool = NGUITools.AddMissingComponent<ItemContainer>(rewardGO).initContainer();
                    itempool.FindChild("effect_background").GetComponent<UISprite>().SetDimensions(80, 80);
                    itempool.setGoods(goods.ElementAt(i).Key, 0,true);
                    itempool.setItemCount(goods.ElementAt(i).Value, true, false);
                    itempool.updateGoodsSprite(true);
                }

                this.rewardGrid.Reposition();

                // This check sets the final state of the go, quick-finish and one-click buttons.
                // Quick-finish and one-click stay visible only when the daily config has finish
                // set, whatever was decided above.
                if (taskVo.SysDailyTask != null && taskVo.SysDailyTask.finish == true)
                {
                    //已接任务显示快速完成
                    this.btnGo.gameObject.SetActive(true);
                    this.btn_QuickFinish.gameObject.SetActive(true);
                    this.UpdateSDIconCount();
                    this.btn_one.gameObject.SetActive(true);
                }
                else
                {
                    this.btnGo.gameObject.SetActive(true);
                    this.btn_QuickFinish.gameObject.SetActive(false);
                    this.btn_one.gameObject.SetActive(false);
                }          
            }
            else
            {
                // canTake branch: the NPC goes in txt1, the level requirement in txt2 and the
                // description in txt3.
                checkBox.SetActive(false);
                lab_free_times.gameObject.SetActive(false);

                this.btnGo.gameObject.SetActive(true);
                this.title1.text = LanguageManager.GetWord("TaskView_400");
                this.title2.text = LanguageManager.GetWord("TaskView_500");
                this.title3.text = LanguageManager.GetWord("TaskView_600");

                this.txtTaskName.text = taskVo.type == TaskType.TeamTask ? TaskUtil.GetTaskTypeDesc(taskVo) : TaskUtil.GetTaskTypeDesc(taskVo.type);

                SysNpcVo npcVo = null;
                int needLevel = 0;
                // Team tasks take the NPC and level from guide limit entry 281. Other tasks use
                // the target NPC and Level. needLevel stays 0 if entry 281 is missing.
                if (taskVo.type == TaskType.TeamTask)
                {
                    SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(281);
                    if (vo != null)
                    {
                        npcVo = BaseDataMgr.instance.GetNpcVoById(vo.start_npc);
                        needLevel = vo.lvl;
                    }
                }
                else
                {
                    npcVo = BaseDataMgr.instance.GetNpcVoById((uint)taskVo.TargetNpcId);
                    needLevel = taskVo.Level;
                }

                // An unknown NPC falls back to the TaskView_700 text followed by the raw
                // TargetNpcId.
                txt1.text = npcVo != null ? string.Format("[5e4641]{0}[-]", npcVo.name) : string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("TaskView_700") + taskVo.TargetNpcId);


                // The required level, shown through RoleRebornMode.GetShowLv, is wrapped in red
                // when the player's level is below needLevel. Guild tasks get TaskView_800 in
                // front. Example: needLevel 40 and player level 35 shows the level in red.
                String s =
                    (taskVo.type == TaskType.Guild
                        ? LanguageManager.GetWord("TaskView_800")
                        : string.Empty) +
                        string.Format(LanguageManager.GetWord("TaskView_900"),
                        string.Format(MeVo.instance.Level < needLevel
                            ? "[ee0001]{0}[-]"
                            : "[5e4641]{0}[-]",RoleRebornMode.Instance.GetShowLv(needLevel)));
                // Week tasks add a world-level requirement from guide limit entry 10002, which is
                // red when RoleMode's WorldLv is below it.
                if (taskVo.type == TaskType.Week)
                {
                    SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(10002);
                    if (vo != null)
                    {
                        s += string.Format(LanguageManager.GetWord("TaskView_1900"), string.Format(RoleMode.Instance.WorldLv < vo.lvl
                           ? "[ee0001]{0}[-]"
                           : "[5e4641]{0}[-]", RoleRebornMode.Instance.GetShowLv(vo.lvl)));
                    }
                }
                this.txt2.color = ColorConst.Color2_color;
                txt2.text = "[5e4641]" + s;

                // The daily config is looked up by the task type number and supplies txt3 for
                // types other than IsSpecailZhiXian.
                SysDailyTaskVo SysDailyTask = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)taskVo.type);

                // txt3 shows talk_com_1 after its first #n marker, or the whole text when no
                // marker exists. For example, abc#nxyz shows xyz.
                if (TaskUtil.IsSpecailZhiXian(taskVo.type))
                {
                    if (string.IsNullOrEmpty(taskVo.SysTaskVo.talk_com_1))
                    {
                        this.txt3.text = string.Empty;
                    }
                    else
                    {
                        int startIndex = taskVo.SysTaskVo.talk_com_1.IndexOf("#n");
                        if (startIndex == -1)
                        {
                            startIndex = 0;
                        }
                        else
                        {
                            //去除“#n”，截取.
                            startIndex += 2;
                        }
                        this.txt3.text = ColorConst.Color1Text(taskVo.SysTaskVo.talk_com_1.Substring(startIndex));
                    }

                }
                else
                {
                    // A team task puts a green progress line before the daily config description.
                    this.txt3.text = (taskVo.type == TaskType.TeamTask ? ColorConst.GreenText(string.Format(LanguageManager.GetWord("TaskView_2000"), taskVo.Num, TeamDungeonModel.Instance.n)) : string.Empty)
                        + ColorConst.Color1Text(SysDailyTask.desc);
                }              
            }
        }

        /// <summary>
        /// Merges counts per id: an existing key is increased and a new key is added. For example,
        /// adding 5 with 2 and then 5 with 3 leaves 5 with 5.
        /// </summary>
        private void DicAddValue(Dictionary<uint, uint> goods, uint key, uint value)
        {
            if (goods.ContainsKey(key))
            {
                goods[key] += value;
            }
            else
            {
                goods.Add(key, value);
            }
        }

        /// <summary>
        /// 快速完成点击
        /// </summary>
        /// <param name="go"></param>
        private void OnQuickFinishClick(GameObject go)
        {
            // The type is captured now, so the request sent on OK uses the task selected at click
            // time.
            byte type = (byte)selectTask.SysTaskVo.type;
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);
            var sdCount = GoodsMode.Instance.getGoodsCountInBag(100238);
            int consumeSdCount = selectTask.taskCountInfo.total - selectTask.taskCountInfo.accept + 1;
            string content = string.Empty;
            string confirm = string.Empty;
            string diamstr = string.Empty;
            string itemstr = string.Empty;
            string desc = TaskUtil.GetTaskTypeDesc(selectTask.type);
            // Items needed = total - accept + 1; for example, total 10 and accept 4 need 7. If the
            // bag holds fewer, the text shows the diamond cost of the shortfall at the price of
            // entry 4901: 7 needed, 3 held and a price of 20 give 80.
            if (sdCount < consumeSdCount)
            {
                content = string.Format(LanguageManager.GetWord("TaskView_1000"), (consumeSdCount - sdCount) * (int)priceVo.diam[0], desc, sdCount);
                confirm = "TaskQuickFinishUseDiam";
            }
            else
            {
                content = string.Format(LanguageManager.GetWord("TaskView_1100"), consumeSdCount, desc, sdCount);
                confirm = "TaskQuickFinishUseItem";
            }

            // On OK the quick-finish request is sent with 2 as the second argument.
            ConfirmMgr.Instance.ShowOkCancelAlert2(content, confirm, () =>
            {
                TaskModel.Instance.RequsetFinishTaskQuickly(type, 2);
            });

        }

        /// <summary>
        /// 以通天灵晶完成按钮的相应事件
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnOne(GameObject go)
        {
            // Only the message and confirm key depend on whether any item 100238 is in the bag.
            var sdCount = GoodsMode.Instance.getGoodsCountInBag(100238);
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4901);
            string content = string.Empty;
            string confirm = string.Empty;

            if (sdCount <= 0)
            {
                content = LanguageManager.GetWord("TaskView_2100");
                confirm = "TaskQuickFinishUseDiam";
            }
            else
            {
                content = LanguageManager.GetWord("TaskView_2200");
                confirm = "TaskQuickFinishUseItem";
            }

            // On OK the request is sent with 1 as the second argument, and TaskUtil.m_CurrTask is
            // set so the next HandleAfterOpenView preselects this type. selectTask is read when OK
            // is pressed.
            ConfirmMgr.Instance.ShowOkCancelAlert2(content, confirm, () =>
            {
                TaskModel.Instance.RequsetFinishTaskQuickly((byte)selectTask.type, 1);
                TaskUtil.m_CurrTask = selectTask.type;
                TaskUtil.m_IsNoAutoTask = true;
            });
        }

        /// <summary>
        /// 前往任务按钮的相应事件
        /// </summary>
        /// <param name="go"></param>
        private void OnBtnGoClick(GameObject go)
        {
            // A team task walks to the first NPC in teamTaskInfo.npcInfo through AutoRoad. With no
            // NPC info it goes to the start NPC of guide entry 281. Other tasks go through
            // TaskUtil.DoTask. The view closes in every case.
            if (selectTask.type == TaskType.TeamTask)
            {
                var teamTaskInfo = TeamDungeonModel.Instance.taskInfo;
                PTaskNpc ptaskNpc = teamTaskInfo != null && teamTaskInfo.npcInfo != null && teamTaskInfo.npcInfo.Count > 0 ? teamTaskInfo.npcInfo[0] : null;
                if (ptaskNpc != null)
                {
                    AutoRoad.intance.moveTo(new RunPathVo(ptaskNpc.mapId, 0, 0, ptaskNpc.id.ToString(), "tznpc", 1), null);
                }
                else
                {
                    SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(281);
                    AutoRoad.intance.MoveToNpc(vo.start_npc);
                }
            }
            else
            {
                TaskUtil.DoTask(this.selectTask);
            }
            this.CloseView();
        }

        /// <summary>
        ///  放弃按钮的相应事件
        /// </summary>
        /// <param name="go"></param>
        private void OnBtnGiveupClick(GameObject go)
        {
            // TaskId is read when OK is pressed, so the selection at that moment is given up.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TaskView_1200"), "OK_CANCEL", () =>
            {
                TaskModel.Instance.GiveUpTask(selectTask.TaskId);
            });
        }

        /// <summary>
        /// 父类切换
        /// </summary>
        private void OnTogChange(bool state)
        {
            if (state == false)
                //当对toggle进行点击时，一般会触发两次事件，一次false，一次true，为了避免showall被调用2遍，我们直接在这个事件handle里过滤掉false状态的触发
                return;

            // UIToggle.current is the toggle raising the event. Choosing canTake also clears
            // _canShowHHHDCanAccept, so the tip stays hidden afterwards.
            if (UIToggle.current == this.togTaken)
            {
                this.togType = TaskTogView.taken;
            }
            else
            {
                this.togType = TaskTogView.canTake;
                _canShowHHHDCanAccept = false;
            }
              
            showAll();
        }

        /// <summary>
        /// 设置任务星级
        /// </summary>
        private void SetTaskStar(uint star)
        {
            // Star 0 hides the row.
            if (star == 0)
            {
                m_starObj.SetActive(false);
                return;
            }
            // Children named 1 to 5 are the star sprites. Those up to star get star02 and the rest
            // get star01, so star 3 fills the first three.
            for (int i = 1; i <= 5; ++i)
            {
                UISprite starSprite = m_starObj.FindInChild<UISprite>(i.ToString());
                if (i <= star)
                    starSprite.spriteName = "star02";
                else
                    starSprite.spriteName = "star01";
            }
            m_starObj.SetActive(true);
        }
        /// <summary>
        /// 完成任务亮显指定按钮
        /// </summary>
        public Button GetLeftGridItemByType(TaskType type)
        {
            // Compares against row names written by SetGrid, using the byte value's digits, which
            // match the uint digits for values below 256. Only active rows of the current list
            // match. Returns null when none matches.
            byte a1 = (byte)type;
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                Transform item = grid.transform.GetChild(i);
                if (item.gameObject.name == a1.ToString() && item.gameObject.GetActive())
                {
                    return item.gameObject.GetComponent<Button>();
                }
            }
            return null;
        }
    }
}
