/*
 * Shows a dialog for a special task record that closes itself. OpenView stores the record and
 * opens the view, and HandleAfterOpenView then fills the labels and icon and notes the start time.
 * OnOk runs on a button press or after three seconds. It closes the view, starts the record's
 * action, spawns effects and, two seconds later, asks TaskModel to play the record's unikey.
 */
namespace com.game.module.Task
{
	using XLua;
    using static com.game.AppMap;
    using com.game.data;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;

	[Hotfix]
    internal class TaskSpecialView : BaseView<TaskSpecialView>
    {
        public override string url
        {
            get
            {
                return "UI/Task/TaskSpecialView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            this.labTitle = base.FindInChild<UILabel>("anchor/name");
            this.btnOk = base.FindInChild<Button>("anchor/btn_equip");
            this.btnOk.onClick = new UIWidgetContainer.VoidDelegate(this.OnOk);
            this.item = base.FindInChild<UISprite>("anchor/item/background");
        }
        private void OnOk(GameObject go)
        {
            base.CloseView();
            Singleton<MountMode>.Instance.MountDown(false);
            AppMap.Instance.me.Controller.ACTControler.SetImmediately(this.specialVo.action);

            foreach (var list in this.specialVo.target)
            {
                Vector3 postion = Vector3.zero;
                // Adding 0.5 to each target coordinate and then scaling gives world x and z. For
                // example, target (2, 4) becomes about (1.56, 0, 2.80).
                postion.x = (list[0] + 0.5f) * 0.62225395f;
                postion.y = 0f;
                postion.z = (list[1] + 0.5f) * 0.62225395f;
                EffectMgr.Instance.CreateStorySceneEffect(this.specialVo.effect.ToString(), postion, null, null, true);
            }
            // The closure reads specialVo when it fires, so a newer OpenView call changes which
            // unikey plays.
            vp_Timer.In(2f, delegate ()
            {
                Singleton<TaskModel>.Instance.PlayAction(specialVo.unikey);
            }, null);
        }
        protected override void HandleAfterOpenView()
        {
            this.startTime = Time.realtimeSinceStartup;
            this.labTitle.text = this.specialVo.name;
            this.btnOk.label.text = this.specialVo.text;
            this.item.SetItemIcon(this.specialVo.icon);
        }

        /// <summary>
        /// The record must be stored before opening, because HandleAfterOpenView reads it.
        /// </summary>
        public void OpenView(SysSpecialTaskVo vo)
        {
            this.specialVo = vo;
            base.OpenView();
        }
        
        public override void Update()
        {
            // After three seconds the dialog acts as if the button was pressed. OnOk ignores its
            // argument, so null is passed.
            if (Time.realtimeSinceStartup - this.startTime > 3f)
            {
                this.OnOk(null);
            }
        }
        private UISprite item;
        private UILabel labTitle;
        private Button btnOk;
        private float startTime;
        private SysSpecialTaskVo specialVo;
    }
}
