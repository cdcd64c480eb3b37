/*
 * Fills the NPC dialog each time it opens from NpcDialogModel.CurrentNpcId: it looks up the NPC's
 * table row, picks a task for it with GetNpcTask and writes both back into the model. The talk
 * text follows the chosen task's state, or is the NPC's fixed speech when there is no task. The
 * task button later reads the stored task from the model, accepts or hands it in at the same NPC,
 * and closes the window.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.NpcDialog
{
    /// <summary>
    /// Talking to an NPC: its name and words, the task it gives or takes back (a button that
    /// accepts or hands in the task) and its functions (NpcFunctionView).
    /// </summary>
    public class NpcDialogView : BaseView<NpcDialogView>
    {
        /// <summary>
        /// The map id of the server NPC talked to (0 for an NPC of the map's data).
        /// </summary>
        public uint ServerNpcId;
        public NpcFunctionView npcFunctionView;

        private UILabel labName;
        private UILabel labTalk;
        private Button btnTask;
        private Button btnClose;

        public override string url
        {
            get { return "UI/NpcDialog/NpcDialogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("name");
            labTalk = FindInChild<UILabel>("talk");
            btnTask = FindInChild<Button>("btn_task");
            btnClose = FindInChild<Button>("btn_close");
            btnTask.onClick = OnTask;
            btnClose.onClick = go => CloseView();
            npcFunctionView = new NpcFunctionView();
            npcFunctionView.buildView(FindChild("functions"));
        }

        protected override void HandleAfterOpenView()
        {
            NpcDialogModel model = Singleton<NpcDialogModel>.Instance;
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(model.CurrentNpcId);
            model.CurrentNpcVo = npc;
            // Saved in the model so OnTask acts on the task chosen at opening rather than
            // searching again; no NPC row means no task.
            model.CurrentTaskVo = npc != null ? GetNpcTask((uint)npc.npcId) : null;
            labName.text = npc != null ? npc.name : string.Empty;
            TaskVo task = model.CurrentTaskVo;
            btnTask.SetActive(task != null);
            if (task != null)
            {
                btnTask.label.text = task.SysTaskVo.name;
                labTalk.text = task.Statu == TaskStatu.StatuUnAccept ? task.SysTaskVo.accept_text
                    : task.CanCommit ? task.SysTaskVo.com_text : task.SysTaskVo.uncom_text;
            }
            else
            {
                labTalk.text = npc != null ? npc.fixspeak : string.Empty;
            }
            // Hidden first so that, without an NPC row, the functions of an earlier NPC do not
            // stay on screen.
            npcFunctionView.Hide();
            if (npc != null)
            {
                npcFunctionView.SetData(npc);
                npcFunctionView.ShowView();
            }
        }

        /// <summary>
        /// The task this NPC gives (not taken yet, it starts here) or takes back (ready to hand
        /// in, it ends here).
        /// </summary>
        private static TaskVo GetNpcTask(uint npcId)
        {
            // When several tasks fit this NPC, the first match in the task list's enumeration
            // order wins.
            foreach (TaskVo vo in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                if (vo.SysTaskVo == null)
                {
                    continue;
                }
                // Example: a task with npcStart 5 and npcEnd 7 matches NPC 5 while unaccepted and
                // NPC 7 once accepted and ready to hand in; while accepted but not ready it
                // matches neither.
                if ((vo.Statu == TaskStatu.StatuUnAccept && vo.SysTaskVo.npcStart == npcId)
                    || (vo.Statu != TaskStatu.StatuUnAccept && vo.CanCommit && vo.SysTaskVo.npcEnd == npcId))
                {
                    return vo;
                }
            }
            return null;
        }

        private void OnTask(GameObject go)
        {
            NpcDialogModel model = Singleton<NpcDialogModel>.Instance;
            TaskVo task = model.CurrentTaskVo;
            if (task == null)
            {
                return;
            }
            // Both calls pass the NPC id so the task is accepted or handed in at this NPC; the
            // window closes either way.
            if (task.Statu == TaskStatu.StatuUnAccept)
            {
                Singleton<TaskModel>.Instance.AccetpTask(task.TaskId, model.CurrentNpcId);
            }
            else
            {
                Singleton<TaskModel>.Instance.CommitTask(task.TaskId, model.CurrentNpcId);
            }
            CloseView();
        }
    }
}
