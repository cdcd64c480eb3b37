/*
 * Shows the love task list from static config, ordered by each task's server state, with a heart
 * fill for claimed rewards, a total-reward label and a progress slider carrying milestone reward
 * items. The caller must open it through OpenView(UIPanel) so that Init can attach the view under
 * that panel. Init builds the task rows, then the milestone items. Once open, it asks the control
 * for task info. Mode events with code 1 rebuild the rows and reward states, and code 2 refreshes
 * only the reward states. Update re-evaluates the claim marker every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.consts;
using PCustomDataType;

namespace com.game.module.Baby
{
    class LoveMissionView:BaseView<LoveMissionView>
    {
		public override string url
        {
            get
            {
                return "UI/Love/LoveMission.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
		
	    public override bool isDestroy
        {
            get { return false; }
        }

        private UIGrid grid;
        private UISprite spXin;
        private UILabel labReward;
        private UILabel lab_finishNum;
        private UISlider slider;
        private ItemAsynCreater rewardCreater;
        private List<LoveMissionRewardItem> rewardItemList;
        private Button btn_lovezy;
        private Button btn_reward;
        private GameObject hhhd;

        private Dictionary<uint, object> loveTaskVos;
        private UIPanel parentPanel;
        //总任务
        private uint taskAllNum;
        //完成任务数量
        int taskFinishNum;
        public LoveMissionView():base()
        {
            rewardItemList = new List<LoveMissionRewardItem>();
        }
        protected override void Init()
        {
            // Init depends on parentPanel being set by OpenView(UIPanel); opening through
            // base.OpenView alone leaves it null here.
            gameObject.transform.parent = parentPanel.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;

            // The view draws one depth above its parent, and the scrolling "list" panel draws ten
            // above, so the list renders over the rest of the view.
            gameObject.GetComponent<UIPanel>().depth = parentPanel.depth + 1;
            NGUITools.FindInChild<UIPanel>(gameObject, "list").depth = parentPanel.depth + 10;

            grid = this.FindInChild<UIGrid>("list/Grid");
            spXin = this.FindInChild<UISprite>("xin");
            labReward = this.FindInChild<UILabel>("reward");
            lab_finishNum = this.FindInChild<UILabel>("lab_finishNum");
            btn_lovezy = this.FindInChild<Button>("btn_lovezy");
            btn_reward = this.FindInChild<Button>("btn_reward");
            hhhd = FindChild("btn_reward/hhhd");

            btn_lovezy.onClick = OnLovezy;
            btn_reward.onClick = OnReward;

            slider = this.FindInChild<UISlider>("slider");
            rewardCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("slider/items"));
            rewardCreater.itemTemplete = FindChild("slider/items/0");
            // Task configs keyed by uint id; UpdateInfo looks them up for ids 1..Count.
            loveTaskVos = BaseDataMgr.instance.GetDicByType<SysLoveTaskVo>();
            UpdateInfo();
            // Runs after UpdateInfo so that taskFinishNum is already counted when InitReward calls
            // UpdateRewardState.
            InitReward();

            ViewManager.UnRegister(this);
        }

        void OnReward(GameObject go)
        {
            Singleton<LoveMissionMode>.Instance.GetAllReward();
            // The marker is hidden at once, but Update sets it again next frame from
            // HaveTaskReward.
            hhhd.SetActive(false);
        }
        void OnLovezy(GameObject obj)
        {
            // Only opens the community view when a positive loveId is set.
            if (MeVo.instance.loveId > 0)
            {
                Singleton<Community.CommunityView>.Instance.OpenView(MeVo.instance.loveId, false);
            }
        }
        public void OpenView(UIPanel parentPanel)
        {
            this.parentPanel = parentPanel;
            base.OpenView();
        }
        /// <summary>初始化爱心任务奖励</summary>
        void InitReward()
        {
            // Places each milestone along the slider at threshold / max of the background width,
            // offset from its left edge; e.g. width 400, max 10, threshold 5 gives origin -200 and
            // x = 5/10*400 - 200 = 0, the centre.
            uint[][] rewardInfos = Singleton<LoveMissionMode>.Instance.GetLoveMissionReward();
            float max = GetTaskAllNum();
            float origin = -slider.backgroundWidget.width / 2;
            for (int i = 0; i < rewardInfos.Length;i++)
            {
                LoveMissionRewardItem item = rewardCreater.Add<LoveMissionRewardItem>();
                item.SetInfo(rewardInfos[i]);
                Vector3 position = item.transform.localPosition;
                float value = rewardInfos[i][0];
                position.x = value / max * slider.backgroundWidget.width + origin;
                item.transform.localPosition = position;
                rewardItemList.Add(item);
            }
            UpdateRewardState();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<LoveMissionControl>.Instance.GetLoveTaskInfo();
        }

        public override void Update()
        {
            base.Update();
            // Checked every frame, so the claim marker follows the mode without waiting for an
            // event.
            hhhd.SetActive(Singleton<LoveMissionMode>.Instance.HaveTaskReward());
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMissionMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<LoveMissionMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // Code 1 means task states changed, so rows and counts are rebuilt. Code 2 only
            // changes claimed milestones.
            if (code == 1)
            {
                UpdateInfo();
                UpdateRewardState();
            }
            else if (code == 2)
            {
                UpdateRewardState();
            }
        }
        /// <summary>获取爱心任务总数量</summary>
        uint GetTaskAllNum()
        {
            // The total is cached after the first non-zero read and taken from the first element
            // of the last reward row, so at least one row is required.
            if (taskAllNum != 0) return taskAllNum;
            uint[][] rewardInfos = Singleton<LoveMissionMode>.Instance.GetLoveMissionReward();
            taskAllNum = rewardInfos[rewardInfos.Length - 1][0];
            return taskAllNum;
        }
        /// <summary>获取爱心任务排序依据</summary>
        List<int> GetSortIds()
        {
            List<int> ids = new List<int>();
            // Assumes config ids run contiguously from 1; any id in this range without a config is
            // skipped by UpdateInfo.
            for (int i = 1; i <= loveTaskVos.Count; i++)
            {
                ids.Add(i);
            }
            // Sorts ascending by weight: state 1 first, then tasks with no record or another
            // state, then state 2 last. For example, id 1 (state 2), id 2 (state 1) and id 3 (no
            // record) give weights 100001, 2 and 10003, so the order is 2, 3, 1.
            ids.Sort((a, b) =>
            {
                int indexA = GetWeight(a);
                int indexB = GetWeight(b);
                return indexA - indexB;

            });
            return ids;
        }
        /// <summary>爱心任务状态和排序的对应关系</summary>
        int GetWeight(int id)
        {
            // A null LoveTasks list is treated the same as a task with no server record.
            PLoveTask loveTask = Singleton<LoveMissionMode>.Instance.LoveTasks == null ? null :
                Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => o.id == id);
            if (loveTask ==null)
            {
                return 10000 + id;
            }
            else
            {
                if (loveTask.state==1)
                {
                    return id;
                }else if (loveTask.state==2)
                {
                    return 100000 + id;
                }
                else
                {
                    return 10000 + id;
                }
            }
        }

        void UpdateInfo()
        {
            // Recounted from zero on every call, because the rows are rebuilt from scratch each
            // time.
            taskFinishNum = 0;
            float reward = 0;
            float getNum = 0f;
            GameObject gObj = null;
            List<int> ids = GetSortIds();
            for (int i = 0; i < ids.Count;i++)
            {
                uint id = (uint)ids[i];
                // Rows are named "1", "2", ... under the grid and reused by that name. gObj keeps
                // the first row as the template for cloning missing ones.
                Transform tranform = grid.transform.Find((i + 1).ToString());
                if (gObj ==null)
                {
                    gObj = tranform.gameObject;
                }
                if (tranform ==null)
                {
                    tranform = NGUITools.AddChild(grid.gameObject, gObj).transform ;
                    // Naming the clone by its position lets the next call find and reuse it
                    // instead of cloning again.
                    tranform.name = (i + 1).ToString();
                    tranform.localScale = gObj.transform.localScale;
                }
                UILabel label = NGUITools.FindInChild<UILabel>(tranform.gameObject, "label");
                    if (loveTaskVos.ContainsKey(id))
                    {
                        SysLoveTaskVo taskVo = loveTaskVos[id] as SysLoveTaskVo;
                        label.text = taskVo.desc;
                        // reward sums the rewards of every configured task. getNum adds only those
                        // in state 2.
                        reward += taskVo.reward;
                        UISprite xin = NGUITools.FindInChild<UISprite>(tranform.gameObject, "xin");
                        PLoveTask model = Singleton<LoveMissionMode>.Instance.LoveTasks == null ? null :
                            Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => o.id == id);
                        if (model != null)
                        {
                            if (model.state==2)
                            {
                                getNum += taskVo.reward;
                            }
                            
                            // Any non-zero state, 1 or 2, counts as finished and fills the heart.
                            // State 0 leaves it empty.
                            if (model.state != 0)
                            {
                                taskFinishNum++;
                                xin.fillAmount = 1;
                                label.color = ColorConst.WHITE_COLOR;
                                // Colours use NGUI's [rrggbb]...[-] inline tags: the description
                                // is in one colour and "(+reward)" in green.
                                label.text = string.Format("[ba926e]{0}[-]", taskVo.desc) +
                                    string.Format("[1aba00]{0}[-]", "(+" + taskVo.reward + ")");
                            }
                            else
                            {
                                xin.fillAmount = 0;
                                xin.invert = false;
                                label.color = ColorConst.WHITE_COLOR;
                                label.text = string.Format("[8b7560]{0}[-]", taskVo.desc) +
                                    string.Format("[1aba00]{0}[-]", "(+" + taskVo.reward + ")");
                            }
                        }
                        else
                        {
                            xin.fillAmount = 0;
                            label.color =ColorConst.Color4_color;
                            label.color = ColorConst.WHITE_COLOR;
                            label.text = string.Format("[8b7560]{0}[-]", taskVo.desc) +
                                string.Format("[1aba00]{0}[-]", "(+" + taskVo.reward + ")");
                        }
                    }
            }
            grid.Reposition();
            // The heart fills by the claimed share of all rewards; e.g. 30 claimed of 120 gives
            // 0.25.
            spXin.fillAmount = getNum / reward;
            labReward.text = getNum.ToString();
            // The progress ratio uses the last milestone threshold as its total; e.g. 6 finished
            // of 12 gives 0.5.
            slider.value = taskFinishNum / (float)GetTaskAllNum();
        }
        void UpdateRewardState()
        {
            lab_finishNum.color = ColorConst.WHITE_COLOR;
            lab_finishNum.text = string.Format("[5e4641]{0}[-]", LanguageManager.GetWord("LoveMissionView_100")) +
                string.Format("[1aba00]{0}[-]", taskFinishNum);
            for (int i = rewardItemList.Count; --i > -1; )
            {
                LoveMissionRewardItem item = rewardItemList[i];

                // An item below its threshold can't be claimed. One whose threshold, cast to byte,
                // appears in propressRewardIds is already claimed. Any other item is claimable.
                if (taskFinishNum < item.needFinishNum)
                {
                    item.status = StatusReward.canNotGet;
                }
                else if (Singleton<LoveMissionMode>.Instance.propressRewardIds.IndexOf((byte)item.needFinishNum) > -1)
                {
                    item.status = StatusReward.hadGet;
                }
                else
                {
                    item.status = StatusReward.Get;
                }
            }
        }
    }
}
