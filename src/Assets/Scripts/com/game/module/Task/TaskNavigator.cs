/*
 * Drives the task tracker panel in the main UI. It builds one row per task into a pooled NGUI
 * grid, binds a click handler for each task kind, and keeps rows, the NPC task marker and a
 * branch-task countdown in step with model events. Init must run first and wire the scene objects.
 * OpenView then does the first build and subscribes to the model events. Every refresh goes
 * through SetAllTask, which merges calls made close together into one coroutine rebuild after a
 * short delay. Rows are named after their task type number, and click, text and progress updates
 * find rows by that name.
 */
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Baby;
using com.game.module.Convoy;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.Task;
using com.game.module.test;
using com.game.module.TeamDungeon;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.Public.Confirm;
using com.elrinia.bases.controller;
using com.elrinia.bases.display;
using Com.Game.Module.ActivitySystem;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.effect;
using com.game.autoroad;
using com.game.module.map;
using Com.Game.Module.Copy;
using com.net.debug;
using com.game.module.RoleReborn;
using System.Linq;
using Proto;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Task
{
    class TaskNavigator : Singleton<TaskNavigator>
    {
        /// <summary>
        /// Root of the tracker UI. It is assigned in Init, and SetAllTask, SetAllTaskAsy and
        /// UpdateTaskTextByVo do nothing while it is null.
        /// </summary>
        private GameObject gameObject;
        /// <summary>
        /// First child of the grid, cloned whenever a rebuild needs more rows than the grid already
        /// holds.
        /// </summary>
        private GameObject taskItemTemplate;
        private UIPanel scrollPanel;
        private UIScrollView scrollView;
        private GameObject grid;
        /// <summary>
        /// One-shot request set by ResetFunOpenState. The next rebuild consumes it to reset the
        /// scroll position, whatever its own argument is.
        /// </summary>
        private bool isReset;
        private bool _canShowHHHDCanAccept;
        public GameObject taskGuide;
        public GameObject taskGuideEffectParent;
        private GameObject effectGo;
        public UIWidgetContainer sp_arrowTip;
        /// <summary>
        /// Guards OpenView so the first full build happens only once per open. Clear resets it.
        /// </summary>
        private bool isOpened;
        /// <summary>
        /// Rows of the latest rebuild in display order. SetAllTaskAsy replaces it from the model
        /// and then filters or appends to it in place.
        /// </summary>
        private List<TaskVo> taskVOList;
        /// <summary>
        /// True while a rebuild coroutine is waiting out its delay. Further SetAllTask calls are
        /// ignored until then, so their resetScrollView argument has no effect.
        /// </summary>
        private bool isSetAllTaskAsy;
        /// <summary>
        /// clickGo and allowClickTime debounce OnClickTask: the same button is ignored until
        /// allowClickTime, which is one real-time second after its last accepted click.
        /// </summary>
        private GameObject clickGo;
        private float allowClickTime;
        /// <summary>
        /// NPC marker placed most recently. UpdateNpcTaskEffect turns it off by setting its
        /// EffectId to 0 before it picks a new NPC.
        /// </summary>
        private TaskNpcEffect _lastNPCEffect;
        private uint _lastNPCId;
        /// <summary>
        /// remainTime and txtZhiXian form the state of the single countdown chain. Only one label
        /// counts down at a time, and a later showZhiXianTime call takes it over.
        /// </summary>
        private int remainTime;
        private UILabel txtZhiXian;

        public TaskNavigator()
        {
            taskVOList = new List<TaskVo>();
        }

        /// <summary>
        /// Shows or hides the tracker, and shows MainTeam exactly when the tracker is hidden.
        /// Unity's object truth test skips MainTeam when its object is missing or destroyed.
        /// </summary>
        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
            if (MainTeam.Instance.gameObject)
            {
                MainTeam.Instance.gameObject.SetActive(!isActive);
            }

            if (isActive)
            {
                MainLeftView.Instance.ShowTask();
            }
        }

        public void ResetFunOpenState()
        {
            isReset = true;
        }

        /// <summary>
        /// Expects the grid to contain at least one prebuilt row, because child 0 becomes the clone
        /// template. Every prebuilt row, the template included, gets its quick-finish button
        /// sprites from the CommonIcon atlas, so rows cloned from the template later carry the same
        /// sprites. All rows start hidden until a rebuild activates the ones it needs.
        /// </summary>
        public void Init(GameObject obj)
        {
            gameObject = obj;
            sp_arrowTip = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "sp_arrowTip");
            sp_arrowTip.SetActive(false);
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "ScrollView");
            scrollPanel = scrollView.GetComponent<UIPanel>();

            grid = NGUITools.FindChild(gameObject, "ScrollView/Grid");
            taskItemTemplate = grid.transform.GetChild(0).gameObject;

            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject child = grid.transform.GetChild(i).gameObject;
                Button quickly_finish = NGUITools.FindInChild<Button>(child, "quickly_finish");
                if (quickly_finish.highLight != null)
                {
                    quickly_finish.highLight.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    quickly_finish.highLight.spriteName = "100238";
                }

                if (quickly_finish.background != null)
                {
                    quickly_finish.background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    quickly_finish.background.spriteName = "100238";
                }

                child.SetActive(false);
            }

            // The guide effect stays on the NGUI layer while the guide arrow goes to TopUI, so the
            // two render in different layers.
            taskGuide = NGUITools.FindChild(gameObject, "guide");
            taskGuideEffectParent = NGUITools.FindChild(taskGuide, "GuideEffect");
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "GuideEffect"), LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "Arrow"), LayerMask.NameToLayer("TopUI"));

            taskGuide.SetActive(false);
            RegisterEvent();
            scrollView.onDragProcess = (Vector3 e) =>
            {
                UpdateArrowTips();
            };
        }

        /// <summary>
        /// With true, the list jumps back to its start position, the guide effect is loaded once if
        /// its parent has no child yet, and the tracker is shown. The scroll view is disabled while
        /// the guide is visible, so the list can't be dragged away from that position. With false,
        /// scrolling is re-enabled and the guide is hidden.
        /// </summary>
        public void ShowGuide(bool value)
        {
            if (value)
            {
                scrollView.ResetPosition();
                if (taskGuideEffectParent.transform.childCount <= 0)
                {
                    loadEffect(taskGuideEffectParent);
                }
                SetActive(true);
            }
            scrollView.enabled = !value;
            taskGuide.SetActive(value);
        }

        /// <summary>
        /// Loads the guide effect asynchronously. The callback returns if the parent is gone by the
        /// time the asset arrives. It destroys any existing child of the same name first, so
        /// repeated loads leave a single instance.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string url = UrlUtils.GetUIEffectUrl("30076");
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj) =>
            {
                if (parent == null)
                {
                    return;
                }
                if (obj != null)
                {
                    effectGo = NGUITools.FindChild(parent, "30076");
                    if (effectGo != null)
                    {
                        Object.Destroy(effectGo);
                        effectGo = null;
                    }
                    GameObject item = Object.Instantiate(obj);
                    CommonEffectControler.DoGameObject(item, url);
                    NGUITools.SetLayer(item, LayerMask.NameToLayer("NGUI"));
                    item.SetActive(false);
                    item.name = "30076";
                    // The prefab's own scale is saved before reparenting and written back
                    // afterwards, while position and rotation are zeroed under the new parent.
                    Vector3 scale = item.transform.localScale;
                    item.transform.parent = parent.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = scale;
                    item.transform.localEulerAngles = Vector3.zero;
                    item.SetActive(true);
                }
            }, null, true, true, false, false, true);
        }

        public void OpenView()
        {
            if (gameObject != null && !isOpened)
            {
                isOpened = true;
                SetAllTask();
            }
            // RegisterEvent runs on every OpenView call, even when the view is already open; it
            // drops any earlier subscription first, so each handler stays attached only once.
            RegisterEvent();
        }

        /// <summary>
        /// Does anything only after OpenView has run: it unsubscribes every model event and then
        /// runs the base Clear. A second Clear without a new OpenView does nothing.
        /// </summary>
        public override void Clear()
        {
            if (isOpened)
            {
                isOpened = false;
                RemoveEvent();
                base.Clear();
            }
        }

        /// <summary>
        /// Adds at most one team dungeon row, and only when the team dungeon task feature is on.
        /// Live task info with a non-zero taskId gives an accepted row whose Num and Sum are the
        /// current and total cycles. Otherwise an unaccepted placeholder row is added, provided the
        /// model allows it and the open-level check for id 281 passes. The same id 281 is used on
        /// click and in the row text to find the start NPC.
        /// </summary>
        private void CheckTeamDungeonTask(List<TaskVo> list)
        {
            if (!Singleton<TeamDungeonModel>.Instance.IsOpenTeamDungeonTask)
            {
                return;
            }

            TeamDungeonTaskInfoMsg_49_23 info = Singleton<TeamDungeonModel>.Instance.taskInfo;
            if (info != null && info.taskId != 0)
            {
                TaskVo vo = new TaskVo();
                vo.teamTaskInfo = info;
                vo.Num = info.cycle;
                vo.Sum = info.sumCycle;
                vo.type = TaskType.TeamTask;
                vo.Statu = TaskStatu.StatuAccepted;
                list.Add(vo);
            }
            else if (Singleton<TeamDungeonModel>.Instance.CanShowInTask() && OpenLevelLimitManager.CheckOpenState(281, false))
            {
                TaskVo vo = new TaskVo();
                vo.type = TaskType.TeamTask;
                vo.Statu = TaskStatu.StatuUnAccept;
                list.Add(vo);
            }
        }

        /// <summary>
        /// A convoy row carries no task data of its own. Its click handler and text read ConvoyMode
        /// directly.
        /// </summary>
        private void CheckConvoyTask(List<TaskVo> list)
        {
            if (Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                TaskVo vo = new TaskVo();
                vo.type = TaskType.ConvoyTask;
                vo.Statu = TaskStatu.StatuAccepted;
                list.Add(vo);
            }
        }

        /// <summary>
        /// The model's extra-task rows are appended only at character level 100 or above, and only
        /// when the model returns a list.
        /// </summary>
        private void CheckGamiTask(List<TaskVo> list)
        {
            if (MeVo.instance.Level >= 100)
            {
                List<TaskVo> gamiTasks = Singleton<TaskModel>.Instance.GetGamiTask();
                if (gamiTasks != null)
                {
                    list.AddRange(gamiTasks);
                }
            }
        }

        private void CheckLoveTask(List<TaskVo> list)
        {
            if (MeVo.instance.loveState != 0)
            {
                TaskVo vo = Singleton<TaskModel>.Instance.GetLoveTask();
                if (vo != null)
                {
                    list.Add(vo);
                }
            }
        }

        /// <summary>
        /// Entry point for every rebuild. Calls made while a rebuild is already pending are merged
        /// into that pending one. Because the data is read after the delay, the merged rebuild
        /// still shows the latest state.
        /// </summary>
        public void SetAllTask(bool resetScrollView = false)
        {
            if (gameObject == null)
            {
                return;
            }

            if (!isSetAllTaskAsy)
            {
                isSetAllTaskAsy = true;
                CoroutineManager.StartCoroutine(SetAllTaskAsy(resetScrollView), true);
            }
        }

        /// <summary>
        /// Reduces the list to the first task whose TaskId equals the map's mirror task id. With no
        /// match the list ends up empty.
        /// </summary>
        private void FilterMirrorCopyTask(List<TaskVo> list)
        {
            TaskVo found = null;
            foreach (TaskVo vo in list)
            {
                if (vo.TaskId == Singleton<MapMode>.Instance.mirrorTaskId)
                {
                    found = vo;
                    break;
                }
            }
            list.Clear();
            if (found != null)
            {
                list.Add(found);
            }
        }

        /// <summary>
        /// Reduces the list to the first task of type ZhiXian1, or to nothing when none exists. The
        /// caller hides the left view in the empty case.
        /// </summary>
        private void FilterClimbTowerTask(List<TaskVo> list)
        {
            TaskVo found = null;
            foreach (TaskVo vo in list)
            {
                if (vo.type == TaskType.ZhiXian1)
                {
                    found = vo;
                    break;
                }
            }
            list.Clear();
            if (found != null)
            {
                list.Add(found);
            }
        }

        /// <summary>
        /// Waits 0.3 seconds, then rebuilds every row. The pending flag is cleared right after the
        /// wait and before the data is read, so a SetAllTask call that arrives during the build
        /// schedules a fresh rebuild instead of being lost.
        /// </summary>
        public IEnumerator SetAllTaskAsy(bool resetScrollView = false)
        {
            if (gameObject == null)
            {
                isSetAllTaskAsy = false;
                yield break;
            }

            yield return new WaitForSeconds(0.3f);

            isSetAllTaskAsy = false;
            taskVOList = Singleton<TaskModel>.Instance.GetTaskNavigatorList();
            // Tower maps and special mirror copies show only their own filtered task. On every
            // other map the extra rows are appended and the whole list is sorted.
            if (MapParser.Instance.isClimbTowerMap)
            {
                FilterClimbTowerTask(taskVOList);
                if (taskVOList.Count() == 0)
                {
                    MainLeftView.Instance.Hide();
                    yield break;
                }
                MainLeftView.Instance.Show();
            }
            else if (MapParser.Instance.isSpecialMirrorCopy)
            {
                FilterMirrorCopyTask(taskVOList);
                MainLeftView.Instance.Show();
            }
            else
            {
                CheckTeamDungeonTask(taskVOList);
                CheckConvoyTask(taskVOList);
                CheckGamiTask(taskVOList);
                CheckLoveTask(taskVOList);
                TaskUtil.SortTaskList(taskVOList);
            }

            // Rows stack downward from y = 0. Each row's height is its text height plus 37, and
            // the next row starts textHeight + 38 lower, which leaves a 1-pixel gap. Example: a
            // text height of 40 gives a row height of 77, and the next row starts at y = -78.
            int posY = 0;
            int itemWidth = 222;
            int itemHeight = 0;
            int index = 0;
            for (; index < taskVOList.Count(); index++)
            {
                TaskVo vo = taskVOList[index];
                GameObject item;
                // Existing grid children are reused by index, and only missing rows are cloned
                // from the template.
                if (index < grid.transform.childCount)
                {
                    item = grid.transform.GetChild(index).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, taskItemTemplate);
                }
                item.SetActive(true);
                item.transform.localPosition = new Vector3(0f, posY, 0f);

                Button btnTask = NGUITools.FindInChild<Button>(item, "btn_renwu");
                GameObject bg = NGUITools.FindChild(item, "bg_renwu");
                TaskType type = vo.type;
                // The selection highlight is restored for the row whose type matches the model's
                // current task type, so the selection survives a rebuild.
                NGUITools.FindChild(bg, "select").SetActive(Singleton<TaskModel>.Instance.CurTaskType == type);
                GameObject fly = NGUITools.FindChild(item, "fly");
                GameObject reward = NGUITools.FindChild(item, "reward");
                reward.SetActive(false);
                ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(fly, "fly"), 100240L);
                // The quick-finish button and its handler are reset on every pass, because a
                // reused row may have shown the button for a different task earlier.
                Button quicklyFinish = NGUITools.FindInChild<Button>(item, "quickly_finish");
                quicklyFinish.SetActive(false);
                quicklyFinish.onClick = null;

                // A TaskId of uint.MaxValue marks a fixed entry. Its row gets a fixed name instead
                // of a type number, opens UI guide 60 on click, and never shows the fly button.
                if (vo.TaskId == uint.MaxValue)
                {
                    item.name = "meiribiwan";
                    btnTask.onClick = (GameObject o) =>
                    {
                        UIGuideConst.openByUIGuideID(60, null);
                        SelectItem(o);
                    };
                    fly.SetActive(false);
                }
                else
                {
                    // The row name is the numeric task type. OnClickTask, OnQuicklyFinishClick,
                    // UpdateTaskTextByVo and UpdateCopyLayer all rely on this name to find the
                    // type or the row.
                    item.name = ((int)type).ToString();
                    NGUITools.AddMissingComponent<FlyTaskItem>(fly).vo = vo;
                    fly.GetComponent<UIWidgetContainer>().onClick = OnFlyToTask;
                    fly.SetActive(TaskUtil.ShowFlyShoe(vo));

                    if (type == TaskType.TeamTask)
                    {
                        // The status is captured when the row is built, so a click acts on the
                        // status from the last rebuild. An unaccepted row walks to the start NPC
                        // of guide limit 281. An accepted row walks to the team dungeon NPC.
                        TaskStatu taskStatu = vo.Statu;
                        btnTask.onClick = (GameObject o) =>
                        {
                            SelectItem(o);
                            Singleton<TaskModel>.Instance.CurTaskType = TaskType.TeamTask;
                            GuideScriptManager.Instance.CacelGuideState();
                            if (taskStatu == TaskStatu.StatuUnAccept)
                            {
                                TaskUtil.StopGuaJi(0f);
                                SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(281u);
                                AutoRoad.intance.MoveToNpc(limitVo.start_npc, false);
                            }
                            else
                            {
                                TaskUtil.MoveToTeamDungeonNpc(false);
                            }
                        };
                    }
                    else if (type == TaskType.ConvoyTask)
                    {
                        btnTask.onClick = (GameObject o) =>
                        {
                            SelectItem(o);
                            Singleton<TaskModel>.Instance.CurTaskType = TaskType.ConvoyTask;
                            GuideScriptManager.Instance.CacelGuideState();
                            TaskUtil.StopGuaJi(0f);
                            // A zero target NPC id means no walk happens, although the row is
                            // still selected and idle play is still stopped.
                            uint npcId = Singleton<ConvoyMode>.Instance.GetConvoyTargetNpc();
                            if (npcId != 0)
                            {
                                AutoRoad.intance.MoveToNpc(npcId, false);
                            }
                        };
                    }
                    else if (type == TaskType.LoveTask)
                    {
                        btnTask.onClick = (GameObject o) =>
                        {
                            // When TryToGetReward returns true, the click ends there. Otherwise
                            // the row is selected and the model's own click handling runs.
                            if (!Singleton<LoveMissionMode>.Instance.TryToGetReward())
                            {
                                SelectItem(o);
                                Singleton<LoveMissionMode>.Instance.OnClickTask();
                            }
                        };
                    }
                    else if (type == TaskType.GamiTaskActivity)
                    {
                        // Both extra-task kinds follow the same pattern, with reward index 1 or 2
                        // and activity 101 or 102 respectively.
                        btnTask.onClick = (GameObject o) =>
                        {
                            if (!Singleton<GamiMode>.Instance.TryToGetReward(1))
                            {
                                SelectItem(o);
                                Singleton<OutLookView>.Instance.OpenActivity(101, true);
                            }
                        };
                    }
                    else if (type == TaskType.GamiTaskCulture)
                    {
                        btnTask.onClick = (GameObject o) =>
                        {
                            if (!Singleton<GamiMode>.Instance.TryToGetReward(2))
                            {
                                SelectItem(o);
                                Singleton<OutLookView>.Instance.OpenActivity(102, true);
                            }
                        };
                    }
                    else if (type == TaskType.ZhiXian44 && TaskUtil.NeedEnterSchoolCopy(vo))
                    {
                        // The school-copy branch task shows a reward icon in the row.
                        // UpdateTaskText moves the title right to make room for it.
                        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(reward).initContainer();
                        container.setGoods(900006u, 0u, true);
                        container.updateGoodsSprite(true);
                        reward.SetActive(true);
                        btnTask.onClick = OnClickTask;
                    }
                    else
                    {
                        btnTask.onClick = OnClickTask;
                        // Quick finish appears only for a daily task whose config sets finish,
                        // whose status isn't unaccepted, and only outside special mirror copies.
                        if (vo.SysDailyTask != null && vo.SysDailyTask.finish && vo.Statu != TaskStatu.StatuUnAccept && !MapParser.Instance.isSpecialMirrorCopy)
                        {
                            quicklyFinish.SetActive(true);
                            quicklyFinish.onClick = OnQuicklyFinishClick;
                        }
                    }
                }

                int textHeight = UpdateTaskText(vo, item);
                itemHeight = textHeight + 37;
                NGUITools.FindInChild<UISprite>(bg, null).SetDimensions(itemWidth, itemHeight);
                NGUITools.FindInChild<UISprite>(bg, "select").SetDimensions(itemWidth, itemHeight);
                BoxCollider collider = btnTask.GetComponent<BoxCollider>();
                // Rows are anchored at their top-left, so the collider centre sits half a row
                // right and half a row down. The arithmetic shift rounds toward negative infinity:
                // with a height of 77, -77 >> 1 gives -39.
                collider.center = new Vector3(itemWidth >> 1, -itemHeight >> 1, 0f);
                collider.size = new Vector3(itemWidth, itemHeight, 0f);
                posY -= textHeight + 38;
            }

            // Pooled rows beyond the current task count are hidden rather than destroyed, so a
            // later rebuild can reuse them.
            for (; index < grid.transform.childCount; index++)
            {
                grid.transform.GetChild(index).gameObject.SetActive(false);
            }

            // A pending ResetFunOpenState request is consumed first. Otherwise the position resets
            // when the caller asks for it or when there are at most three rows.
            if (isReset)
            {
                isReset = false;
                scrollView.ResetPosition();
            }
            else if (resetScrollView || taskVOList.Count() <= 3)
            {
                scrollView.ResetPosition();
            }
            UpdateArrowTips();
        }

        /// <summary>
        /// Clears the highlight on every active row and then lights it on the clicked row. It
        /// assumes the clicked button is a direct child of its row.
        /// </summary>
        private void SelectItem(GameObject item)
        {
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject child = grid.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    NGUITools.FindChild(child, "bg_renwu/select").SetActive(false);
                }
            }
            NGUITools.FindChild(item.transform.parent.gameObject, "bg_renwu/select").SetActive(true);
        }

        /// <summary>
        /// The fly button carries its task in a FlyTaskItem attached during the rebuild, so the
        /// handler needs no lookup by name.
        /// </summary>
        private void OnFlyToTask(GameObject go)
        {
            TaskVo vo = go.GetComponent<FlyTaskItem>().vo;
            TaskUtil.OnFlyToTask(vo);
            ShowGuide(false);
        }

        private void UpdateArrowTips()
        {
        }

        /// <summary>
        /// The task type comes from the row name set during the rebuild. The confirm key passed to
        /// the dialog depends on whether the bag holds any item 100238. The dialog's two choices
        /// request quick finish with modes 1 and 2 respectively.
        /// </summary>
        private void OnQuicklyFinishClick(GameObject go)
        {
            byte type = byte.Parse(go.transform.parent.name);
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1);
            string key;
            if (count <= 0)
            {
                key = "TaskQuickFinishUseDiam" + go.transform.parent.name;
            }
            else
            {
                key = "TaskQuickFinishUseItem" + go.transform.parent.name;
            }
            string content = string.Format(LanguageManager.GetWord("TaskNavigator_1800"), Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u, -1));
            ConfirmMgr.Instance.ShowCommonAlert2(content, key, () =>
            {
                Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly(type, 1);
            }, LanguageManager.GetWord("TaskNavigator_1600"), () =>
            {
                Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly(type, 2);
            }, LanguageManager.GetWord("TaskNavigator_1700"));
        }

        /// <summary>
        /// In a special mirror copy, a click doesn't run the task. It clears the AI's task monster
        /// and switches the player AI to half mode instead. Everywhere else, the row name is parsed
        /// back into a TaskType and the guide state is cancelled before the task runs as a manual
        /// action.
        /// </summary>
        private void OnClickTask(GameObject go)
        {
            if (clickGo == go && allowClickTime > Time.realtimeSinceStartup)
            {
                return;
            }
            clickGo = go;
            allowClickTime = Time.realtimeSinceStartup + 1f;
            SelectItem(go);
            if (MapParser.Instance.isSpecialMirrorCopy)
            {
                if (AppMap.Instance.me.Controller != null)
                {
                    MeAiController aiController = AppMap.Instance.me.Controller.AiController as MeAiController;
                    aiController.SetTaskMonster(null);
                    aiController.SetHalfAi(true);
                }
                return;
            }

            TaskType type = (TaskType)int.Parse(go.transform.parent.name);
            GuideScriptManager.Instance.CacelGuideState();
            OnClickTask(type, true);
        }

        /// <summary>
        /// Public path for running a task by type. It logs newbie step 10060, looks up the model's
        /// task of that type, runs it, and hides the guide.
        /// </summary>
        public void OnClickTask(TaskType type, bool manual = false)
        {
            StatisLog.SendNewbieStep(10060);
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType(type);
            TaskUtil.DoTask(vo, false, manual);
            ShowGuide(false);
        }

        /// <summary>
        /// Puts the current main task's icon on the given NPC when its trace points at that NPC on
        /// the current map. The trace is a dot-separated string: "n.1001.205" means map 1001, NPC
        /// 205. Traces that don't start with "n" add no marker.
        /// </summary>
        public void SetNpcTaskEffect(BaseDisplay display)
        {
            if (display == null)
            {
                return;
            }
            if (display.GoBase == null)
            {
                return;
            }

            TaskVo vo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (vo == null)
            {
                return;
            }

            string trace = TaskUtil.GetTraceInfo(vo);
            string[] parts = trace.Split('.');
            if (parts[0] == "n")
            {
                uint mapId = uint.Parse(parts[1]);
                if (mapId == MapParser.Instance.MapId && display.GetVo().Id == uint.Parse(parts[2]))
                {
                    TaskNpcEffect effect = NGUITools.AddMissingComponent<TaskNpcEffect>(display.GoBase);
                    effect.Display = display;
                    effect.EffectId = vo.TaskIcon;
                    _lastNPCId = mapId;
                    _lastNPCEffect = effect;
                }
            }
        }

        /// <summary>
        /// Moves the NPC marker to match the current main task. The previous marker is switched off
        /// first, so at most one NPC shows it. An unaccepted task uses its accept trace. An
        /// accepted task uses its commit trace only when CanCommit is true. Any other status leaves
        /// the marker off.
        /// </summary>
        public void UpdateNpcTaskEffect()
        {
            if (_lastNPCEffect != null)
            {
                _lastNPCEffect.EffectId = 0;
                _lastNPCEffect = null;
            }

            TaskVo vo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (vo == null || vo.SysTaskVo == null)
            {
                return;
            }

            uint npcId = 0;
            switch (vo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    {
                        string[] parts = vo.SysTaskVo.trace_accept.Split('.');
                        if (parts[0] == "n")
                        {
                            uint mapId = uint.Parse(parts[1]);
                            if (mapId == MapParser.Instance.MapId)
                            {
                                npcId = uint.Parse(parts[2]);
                            }
                        }
                        break;
                    }
                case TaskStatu.StatuAccepted:
                    if (vo.CanCommit)
                    {
                        string[] parts = vo.SysTaskVo.trace_com.Split('.');
                        if (parts[0] == "n")
                        {
                            uint mapId = uint.Parse(parts[1]);
                            if (mapId == MapParser.Instance.MapId)
                            {
                                npcId = uint.Parse(parts[2]);
                            }
                        }
                    }
                    break;
            }

            // The marker is placed only when the trace names an NPC on the current map and that
            // NPC has a loaded display.
            if (npcId > 0)
            {
                BaseDisplay display = AppMap.Instance.GetNpcDisplay(npcId);
                if (display != null && display.GoBase != null)
                {
                    TaskNpcEffect effect = NGUITools.AddMissingComponent<TaskNpcEffect>(display.GoBase);
                    effect.Display = display;
                    effect.EffectId = vo.TaskIcon;
                    _lastNPCId = npcId;
                    _lastNPCEffect = effect;
                }
            }
        }

        public void UpdateTaskTextByType(TaskType type)
        {
            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType(type);
            if (vo == null)
            {
                return;
            }
            UpdateTaskTextByVo(vo);
        }

        /// <summary>
        /// Refreshes a single row without a rebuild, for callers whose only change is a task's
        /// text. Map types 7, 8 and 9 hide the whole tracker, but the row is still updated. A row
        /// whose type is below the model's open level is hidden instead.
        /// </summary>
        public void UpdateTaskTextByVo(TaskVo task)
        {
            if (gameObject == null || task == null)
            {
                return;
            }

            if (MapParser.Instance.MapVo.type == 7 || MapParser.Instance.MapVo.type == 8 || MapParser.Instance.MapVo.type == 9)
            {
                SetActive(false);
            }

            // FindChild returns the first row with this name, so there must be only one row per
            // task type.
            GameObject item = NGUITools.FindChild(grid.gameObject, ((int)task.type).ToString());
            if (item == null)
            {
                return;
            }

            if (MeVo.instance.Level < Singleton<TaskModel>.Instance.GetTaskTypeOpenLv(task.type))
            {
                item.SetActive(false);
                return;
            }
            item.SetActive(true);
            UpdateTaskText(task, item);
        }

        /// <summary>
        /// Fills a row's title, type label, description and optional progress bar, and returns the
        /// height the caller lays the row out with. That height is the description label's height
        /// plus 13 when the team progress bar is shown. The bar is hidden up front because rows are
        /// reused.
        /// </summary>
        private int UpdateTaskText(TaskVo task, GameObject taskItemGo)
        {
            UILabel tips = NGUITools.FindInChild<UILabel>(taskItemGo, "tips");
            UILabel tipsName = NGUITools.FindInChild<UILabel>(taskItemGo, "tips/tips");
            UILabel tipsType = NGUITools.FindInChild<UILabel>(taskItemGo, "tips/type");
            UISlider progress = NGUITools.FindInChild<UISlider>(taskItemGo, "progress");
            progress.SetActive(false);
            int extraHeight = 0;
            if (task == null || taskItemGo == null)
            {
                return 0;
            }

            TaskType type = task.type;
            tipsType.text = TaskUtil.GetSimpleTaskType(type);
            // The title moves from x 28 to 42 when the school-copy reward icon is shown in front
            // of it.
            tipsName.transform.localPosition = new Vector3(task.type == TaskType.ZhiXian44 && TaskUtil.NeedEnterSchoolCopy(task) ? 42 : 28, 23f, 0f);

            if (task.TaskId == uint.MaxValue)
            {
                tipsName.text = LanguageManager.GetWord("TaskNavigator_1200");
                tips.text = LanguageManager.GetWord("TaskNavigator_1300");
                return tips.height;
            }

            // Branch tasks of subType 17 show a live countdown in the title instead of the task
            // name.
            if (task.IsZhiXian && task.SysTaskVo.subType == 17)
            {
                showZhiXianTime(tipsName, task, false);
            }
            else if (type == TaskType.TeamTask)
            {
                tipsName.text = string.Format("{0}({1}/{2})", TaskUtil.GetTaskTypeDesc(TaskType.TeamTask, false), task.Num, task.Sum);
            }
            else
            {
                tipsName.text = TaskUtil.GetTaskName(task, true);
            }

            if (type == TaskType.TeamTask)
            {
                if (task.Statu == TaskStatu.StatuUnAccept)
                {
                    SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(281u);
                    SysNpcVo npcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(limitVo.start_npc);
                    tips.text = string.Format(LanguageManager.GetWord("TaskNavigator_1900"), npcVo.name);
                }
                else
                {
                    progress.SetActive(true);
                    progress.transform.localPosition = new Vector3(-32.4f, -26.8f, 0f);
                    // The Sum of 0 guard keeps the bar at 0 instead of dividing by zero. Example:
                    // Num 3 and Sum 10 give 0.3 and the label "3/10".
                    progress.value = task.Sum == 0 ? 0f : task.Num * 1f / task.Sum;
                    tips.text = TaskUtil.GetTaskDescribe(task.teamTaskInfo, true);
                    NGUITools.FindInChild<UILabel>(progress.gameObject, "text").text = task.Num + "/" + task.Sum;
                    extraHeight = 13;
                }
            }
            else if (type == TaskType.ZhiXian44 && TaskUtil.NeedEnterSchoolCopy(task))
            {
                progress.SetActive(true);
                progress.transform.localPosition = new Vector3(13f, -10f, 0f);
                // The total is the 1-based position of the task's first required copy in the copy
                // point list. Example: a copy at index 4 gives a total of 5, and 3 passes give 0.6
                // and "3/5".
                int copyId = StringUtils.GetArrayStringToInt(task.SysTaskVo.ins_req)[0];
                int total = Singleton<CopyPointMode>.Instance.GetAllPoints().IndexOf((uint)copyId) + 1;
                int passed = Singleton<CopyPointMode>.Instance.GetPassNum();
                progress.value = passed * 1f / total;
                NGUITools.FindInChild<UILabel>(progress.gameObject, "text").text = passed + "/" + total;
                tips.text = string.Empty;
            }
            else if (type == TaskType.ConvoyTask)
            {
                tips.text = TaskUtil.GetConvoyTaskDescribe();
            }
            else
            {
                // These kinds return early, so the level-lock texts below never overwrite their
                // descriptions.
                if (type == TaskType.GamiTaskActivity || type == TaskType.GamiTaskCulture || type == TaskType.LoveTask)
                {
                    tips.text = TaskUtil.GetSpecialTaskDescribe(type, task.TaskId);
                    return tips.height + extraHeight;
                }
                tips.text = TaskUtil.GetTaskDescribe(task, null, null);
            }

            // A level lock replaces the description. A main task locks when CanTake is false. A
            // special branch task locks when the character level is below the task level, except
            // the school-copy case. Any other type locks when CanTake is false. The first two add
            // a link styled with NGUI underline and colour markup.
            if (type == TaskType.Main)
            {
                if (!task.CanTake)
                {
                    tips.text = string.Format(LanguageManager.GetWord("TaskNavigator_2100"), Singleton<RoleRebornMode>.Instance.GetShowLv(task.Level)) + string.Format("[u][0ea4cf]{0}[-][-]", LanguageManager.GetWord("TaskNavigator_200"));
                }
            }
            else if (TaskUtil.IsSpecailZhiXian(type))
            {
                if (MeVo.instance.Level < task.Level)
                {
                    if (type != TaskType.ZhiXian44 || !TaskUtil.NeedEnterSchoolCopy(task))
                    {
                        tips.text = string.Format(LanguageManager.GetWord("TaskNavigator_2200"), Singleton<RoleRebornMode>.Instance.GetShowLv(task.Level)) + string.Format("[u][0ea4cf]{0}[-][-]", LanguageManager.GetWord("TaskNavigator_200"));
                    }
                }
            }
            else if (!task.CanTake)
            {
                tips.text = string.Format(LanguageManager.GetWord("TaskNavigator_200"), task.Level);
            }
            return tips.height + extraHeight;
        }

        public void updateGuildText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }

        public void updateMainTaskText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }

        public void UdpateAllText()
        {
            SetAllTask();
        }

        /// <summary>
        /// Unsubscribes first, so calling this again, as OpenView does each time, never attaches a
        /// handler twice.
        /// </summary>
        private void RegisterEvent()
        {
            RemoveEvent();
            Singleton<TaskModel>.Instance.dataUpdated += DataUpdated;
            Singleton<TaskModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TeamDungeonModel>.Instance.dataUpdated += DataUpdated;
            Singleton<ConvoyMode>.Instance.dataUpdated += DataUpdated;
            Singleton<CopyPointMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GamiMode>.Instance.dataUpdated += DataUpdated;
            Singleton<LoveMissionMode>.Instance.dataUpdated += DataUpdated;
        }

        private void RemoveEvent()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<TaskModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TeamDungeonModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<ConvoyMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<CopyPointMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GamiMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<LoveMissionMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Routes model events by sender and code. Most matching codes trigger a merged rebuild.
        /// TaskModel code 17 also resets the scroll position. CopyPointMode updates only refresh
        /// the school-copy progress bar. Codes not listed here are ignored.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TaskModel>.Instance)
            {
                if (code == 10)
                {
                    SetAllTask();
                }
                else if (code == 17)
                {
                    SetAllTask(true);
                }
                else if (code == 11 || code == 13)
                {
                    SetAllTask();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
                {
                    SetAllTask();
                }
            }
            else if (sender == Singleton<TeamDungeonModel>.Instance)
            {
                if (code == 1)
                {
                    SetAllTask();
                }
            }
            else if (sender == Singleton<ConvoyMode>.Instance)
            {
                if (code == 0)
                {
                    SetAllTask();
                }
            }
            else if (sender == Singleton<CopyPointMode>.Instance)
            {
                if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO || code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO)
                {
                    UpdateCopyLayer();
                }
            }
            else if (sender == Singleton<GamiMode>.Instance)
            {
                if (code == GamiMode.UPDATE_GAMI_TASK)
                {
                    SetAllTask();
                }
            }
            else if (sender == Singleton<LoveMissionMode>.Instance && code == 1)
            {
                SetAllTask();
            }
        }

        /// <summary>
        /// Light refresh that rewrites only the progress bar of the row named "44", with the same
        /// total and passed values UpdateTaskText computes. It does nothing when that row is
        /// missing or the task no longer needs the school copy.
        /// </summary>
        private void UpdateCopyLayer()
        {
            int typeId = 44;
            GameObject item = NGUITools.FindChild(gameObject, "ScrollView/Grid/" + typeId.ToString());
            if (item == null)
            {
                return;
            }

            TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.ZhiXian44);
            if (vo == null || !TaskUtil.NeedEnterSchoolCopy(vo))
            {
                return;
            }

            int copyId = StringUtils.GetArrayStringToInt(vo.SysTaskVo.ins_req)[0];
            int total = Singleton<CopyPointMode>.Instance.GetAllPoints().IndexOf((uint)copyId) + 1;
            UISlider progress = NGUITools.FindInChild<UISlider>(item, "progress");
            UILabel label = NGUITools.FindInChild<UILabel>(progress.gameObject, "text");
            int passed = Singleton<CopyPointMode>.Instance.GetPassNum();
            progress.value = passed * 1f / total;
            label.text = passed + "/" + total;
        }

        /// <summary>
        /// TaskModel code 12 carries the changed task. Any other argument type becomes null, which
        /// UpdateTaskTextByVo ignores.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object args)
        {
            if (sender == Singleton<TaskModel>.Instance && code == 12)
            {
                TaskVo vo = args as TaskVo;
                UpdateTaskTextByVo(vo);
            }
        }

        /// <summary>
        /// With isStop, it zeroes the time and cancels the pending tick. Otherwise it takes the
        /// task's remaining time and label, starts ticking when more than one second is left, and
        /// otherwise shows the fixed expired text. Each rebuild calls this again, restarting the
        /// countdown from the model's value.
        /// </summary>
        public void showZhiXianTime(UILabel txtTaskType, TaskVo vo, bool isStop = false)
        {
            if (isStop)
            {
                remainTime = 0;
                vp_Timer.CancelAll("showZXTime");
                return;
            }

            remainTime = (int)vo.RemainTime;
            txtZhiXian = txtTaskType;
            if (remainTime > 1)
            {
                showZXTime();
            }
            else
            {
                txtTaskType.text = LanguageManager.GetWord("TaskNavigator_1400");
            }
        }

        /// <summary>
        /// Cancels any pending showZXTime timer first, so only one tick chain runs. The counter
        /// drops before it is shown: a start of 3 displays 2, then 1, and at 0 it stops
        /// rescheduling, leaving the last text on the label.
        /// </summary>
        private void showZXTime()
        {
            vp_Timer.CancelAll("showZXTime");
            remainTime--;
            if (txtZhiXian != null && remainTime > 0)
            {
                string time = TimeUtil.GetTimeHhmmss(remainTime);
                txtZhiXian.text = LanguageManager.GetWord("TaskNavigator_1500") + "(" + time + ")";
                vp_Timer.In(1f, new vp_Timer.Callback(showZXTime), null);
            }
        }
    }
}
