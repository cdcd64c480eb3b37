/*
 * Shows the player's gold, diamond and bound diamond amounts from MeVo.instance in a top-layer
 * bar. OpenView(panel) records the host panel, then opens the view. HandleAfterOpenView refreshes
 * the amounts and moves the bar onto MainTopLeftView's money anchor, or to a fixed fallback
 * position. While registered, it refreshes whenever RoleMode reports the UPDATE_FORTUNE code. The
 * gold buttons open panel 327 after an open-level check. The diamond buttons close all views and
 * open the mall.
 */
using com.game.module.test;
using System;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.module.Mall;
using Com.Game.Module.Waiting;
using com.game.module.Fortunecat;

 namespace com.game.module.main
{
    /// <summary>
    /// 金钱信息展示界面
    /// </summary>
    public class MoneyView : BaseView<MoneyView>
    {
        private Button _btnAddJinbi;
        private Button addLingShiBtn;
        private Button _btnAddLingshi_bd;
        private Button addTiLiBtn;

        private UILabel _labJinbi;
        private UILabel _labLingshi_bd;
        private UILabel _labLingshi;

        /// <summary>
        /// Set true by OpenView(panel) and false by CloseView.
        /// </summary>
        private bool isOpen = false;

        /// <summary>
        /// Host panel passed to OpenView; Adaptive compares it with GoodsView's object. It is
        /// cleared on close.
        /// </summary>
        private GameObject panel;

        public override string url
        {
            get
            {
                return "UI/Main/MoneyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return false;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
           _btnAddLingshi_bd = FindInChild<Button>("lingshi");
            _btnAddJinbi = FindInChild<Button>("huangjin");
            addLingShiBtn =FindInChild<Button>("lingshi/btn");
            addTiLiBtn = FindInChild<Button>("huangjin/btn");

           // Chained assignment: the gold area and its button share GoldBoxBtnClick, and the
           // diamond area and its button share AddLsbdBtnClick.
           _btnAddJinbi.onClick = addTiLiBtn.onClick = GoldBoxBtnClick;
           _btnAddLingshi_bd.onClick = addLingShiBtn.onClick = AddLsbdBtnClick;

            _labJinbi = FindInChild<UILabel>("huangjin/value");
            // The bound diamond label is read from the "lingshi_bd" node, while both diamond
            // buttons come from "lingshi".
            _labLingshi_bd = FindInChild<UILabel>("lingshi_bd/value");
            _labLingshi = FindInChild<UILabel>("lingshi/value");
        }

        public void OpenView(GameObject panel)
        {
            isOpen = true;
            this.panel = panel;
            // Adaptive runs before the base OpenView, so it sees the new panel but not an opened
            // view.
            Adaptive();
          
            OpenView();
        }

        public override void CloseView()
        {
            isOpen = false;
            panel = null;
            base.CloseView();
        }

        /// <summary>
        /// 注册监听
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
        }

        /// <summary>
        /// 解除监听
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.updateWealth();

            // If the anchor is missing, the bar is placed at world position (0, 60, 0).
            if (Singleton<MainTopLeftView>.Instance.moneyObj != null)
            {
                this.gameObject.transform.position = Singleton<MainTopLeftView>.Instance.moneyObj.transform.position;
            }
            else
            {
                this.gameObject.transform.position = new Vector3(0, 60, 0);
            }
        }

        /// <summary>
        /// 屏幕自适应方法
        /// </summary>
        private void Adaptive()
        {  
            // Returns early when the host panel is GoodsView's object.
            if (Singleton<GoodsView>.Instance.gameObject == panel)  //检验如果查看他人信息，不自适应
            {
                return;
            }

           
        }

        /// <summary>
        /// 设置UI层
        /// </summary>
        public void SetLayer(int layer)
        {
            if (this.gameObject != null)
            {
                NGUITools.SetLayer(this.gameObject, layer);
            }
        }
        /// <summary>
        /// 更新数据的回调
        /// </summary>
        void updateDataHandler(System.Object sender, int code)
        {
            // The first branch takes priority: code 1 sent by RoleMode does nothing, even if it
            // matches UPDATE_FORTUNE.
            if (sender == Singleton<RoleMode>.Instance && code == 1)
            {
            }else if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                this.updateWealth();
                
            }
        }
        private void updateVigour()
        {

        }

        /// <summary>
        /// 更新钱和积分的显示
        /// </summary>
        private void updateWealth()
        {
            // At 1,000,000 gold or more the label switches to DiamStr; for example, 999,999 still
            // shows as raw digits.
            if (MeVo.instance.gold >= 1000000)
            {
                _labJinbi.text = MeVo.instance.DiamStr;
            }
            else
            {
                _labJinbi.text = MeVo.instance.gold.ToString(); 
            }

            _labLingshi.text = MeVo.instance.DiamondStr.ToString() ;
            _labLingshi_bd.text = MeVo.instance.BindingDiamondStr.ToString();
         }

        private void GoldBoxBtnClick(GameObject go)
        {
            // Does nothing while Fortunecatview is already open.
            if (Singleton<Fortunecatview>.Instance.IsOpened == false)
            {
                // The same id, 327, is passed to the level check and to OpenPanel, so the panel
                // opens only when the check passes.
                if (OpenLevelLimitManager.CheckOpenState(327, true))
                {
                    Singleton<CommonMode>.Instance.OpenPanel(327);
                }
            }
        }

        public void AddLsbdBtnClick(GameObject go)
        {
            // Closes every view before opening the mall.
            ViewManager.CloseAllView(false);
              Singleton<MallMainView>.Instance.OpenView();
        }
    }
}
