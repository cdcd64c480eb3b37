/*
 * A tabbed window with two panels: a CopyViewCommon and a RoleRebornView. Tab toggles tog1 and
 * tog2 set OpenState, and OpenStateWay then shows the matching panel, hides the other and sets the
 * title. OpenView(type) must set OpenState before the base OpenView runs, because
 * HandleAfterOpenView reads it to select the right toggle. Every frame, Update forwards to both
 * panels and shows each tab's hint sprite from a mode flag.
 */
using com.game.consts;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.net;
using com.game.Public.Message;
using com.game.module.map;
using Com.Game.Module.Trump;
using com.game.module.RoleReborn;

namespace Com.Game.Module.Copy
{
    public class MainCopyView : BaseView<MainCopyView>
    {
        /// <summary>
        /// The values 1 and 2 are compared only against OpenState.
        /// </summary>
        public enum MainCopyType : int
        {
            common = 1,
            reborn = 2
        }
        bool _isDestory = false;
        //是否显示底板货币栏
        public override bool IsShowMoney
        {
            get { return true; }
        }
        public override string url
        {
            get { return "UI/Copy/MainCopyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private CopyViewCommon commonView;
        private RoleRebornView roleRebornView;
        private UIToggle tog1, tog2;
        private UILabel title;
        private UIGrid Grid;
        private UISprite rzxyHHHD;
        private UISprite rebornHHHD;
        private Button btn_Close;
        /// <summary>
        /// Starts as common. Tab clicks and OpenView(type) change it, and it keeps its last value
        /// across openings.
        /// </summary>
        private MainCopyType OpenState = MainCopyType.common;

        protected override void Init()
        {
            btn_Close = FindInChild<Button>("panelTop/btn_close");
            btn_Close.onClick = delegate
            {
                this._isDestory = true;
                CloseView();
            };

            commonView = new CopyViewCommon();
            roleRebornView = new RoleRebornView();
            // Both panels are built once from their child objects and stay hidden until a tab is
            // applied.
            commonView.buildView(FindChild("common"));
            roleRebornView.buildView(FindChild("RoleRebornView"));

            title = FindInChild<UILabel>("panelBottom/title");
            commonView.Hide();
            roleRebornView.Hide();

            Grid = this.FindInChild<UIGrid>("panelTop/left/Grid");

            tog1 = this.FindInChild<UIToggle>("panelTop/left/Grid/1");
            tog2 = this.FindInChild<UIToggle>("panelTop/left/Grid/2");
            rebornHHHD = tog2.FindInChild<UISprite>("hhhd");
            rzxyHHHD = tog1.FindInChild<UISprite>("hhhd");

            // One handler serves both tabs and tells them apart through UIToggle.current.
            tog1.onStateChange = tog2.onStateChange = OnStateChage;
           
        }

        public override int panelID
        {
            get { return 280; }
        }

        /// <summary>
        /// 打开副本界面
        /// </summary>
        /// <param name="SubType"></param>
        public void OpenView(MainCopyType SubType)
        {
            // Must be set before OpenView, which ends in HandleAfterOpenView reading it.
            this.OpenState = SubType;            
            OpenView();
        }

        public override void Update()
        {
            commonView.Update();
            roleRebornView.Update();
            // Polled every frame, so each hint sprite follows its mode's flag.
            NGUITools.SetActive(rzxyHHHD, Singleton<CopyPointMode>.Instance.ShowTips);
            NGUITools.SetActive(rebornHHHD, Singleton<RoleRebornMode>.Instance.ShowCollegeReborn);
        }

        protected override void HandleAfterOpenView()
        {
            // An open TrumpView gets the close-model update before the base open handling runs.
            if (Singleton<Com.Game.Module.Trump.TrumpView>.Instance.IsOpened)
                Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CLOSE_TRUMP_MODEL);
            base.HandleAfterOpenView();
            // Selects the toggle that matches OpenState. OpenStateWay is also called directly, so
            // the panels match OpenState even if setting the toggle fires no change.
            if (OpenState == MainCopyType.common)
            {
                tog1.value = true;
            }
            else
            {
                tog2.value = true;
            }
            OpenStateWay();
        }
        protected override void HandleBeforeCloseView()
        {

        }
        /// <summary>
        /// 清除面板
        /// </summary>
        public override void Destroy()
        {
            commonView.Hide();
            roleRebornView.Hide();
            base.Destroy();
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public override bool isDestroy
        {
            get { return false; }
        }
        private void OnStateChage(bool State)
        {
            // Off events are ignored, so a tab switch is handled only once, by the toggle turning
            // on.
            if (!State) return;
            UIToggle t = UIToggle.current;
            if (t == tog1)
            {
                this.OpenState = MainCopyType.common;
            }
            else if (t == tog2)
            {
                this.OpenState = MainCopyType.reborn;
            }
            OpenStateWay();
        }

        private void OpenStateWay()
        {
            // Exactly one panel is visible afterwards, and the title follows the chosen tab.
            if (OpenState == MainCopyType.common)
            {
                title.text = LanguageManager.GetWord("MainCopyView_100");
                commonView.Show();
                roleRebornView.Hide();                
            }
            else if (OpenState == MainCopyType.reborn)
            {
                title.text = LanguageManager.GetWord("MainCopyView_200");
                commonView.Hide();
                roleRebornView.Show();
                
            }
        }
    }
}
