/*
 * Pops up a notice for one piece of equipment. OpenView(pgoods) stores the item, Init wires the
 * buttons and shows the item's icon and coloured name, and the equip button leads to the identify
 * screen. ShowBetterEquip reads the stored item during Init, so the item must be set before the
 * view initialises. While a luck draw tips view or HunXia reward view is open, Update hides this
 * view's GameObject. The checkbox state is copied into a static field on close, so it outlives the
 * view.
 */
using com.game.module.test;
using com.game.module.Role.Equip;
using Com.Game.Module.LuckDraw;
using Assets.Scripts.com.game.module.Identify;
using com.game.module.main;
using com.game.manager;
using UnityEngine;
using com.game.data;
using com.game;
using com.game.vo;
using com.game.utils;

namespace com.game.module.Role.Equip
{
    public class EquipIdentifyView : BaseView<EquipIdentifyView>
    {
        private ItemContainer ic;
        private Button btnEquip;
        private UILabel txtEquipName;
        private PCustomDataType.PGoods tipsEquip;
        private UIToggle checkBox;
        private float closeTime;

        public static bool defultCkbValue = false;//记住的选框值

        public override string url
        {
            get { return "UI/Equip/EquipIdentifyView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;

            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        protected override void Init()
        {
            this.FindInChild<Button>("anchor/btn_close").onClick = delegate { CloseView(); };
            // AddMissingComponent reuses an ItemContainer already on the object instead of adding
            // a second one.
            ic = FindChild("anchor/item").AddMissingComponent <ItemContainer>().initContainer();
            btnEquip = this.FindInChild<Button>("anchor/btn_equip");
            txtEquipName = this.FindInChild<UILabel>("anchor/name");
            checkBox = NGUITools.FindInChild<UIToggle>(gameObject, "anchor/notTips/ckb_danxuan_gou");
            btnEquip.onClick = OnEquipClick;

            ShowBetterEquip();
        }

        protected override void HandleBeforeCloseView()
        {
            defultCkbValue = checkBox.value;
        }

        public override void Update()
        {
            // This only hides the view; nothing here shows it again once the other view closes.
            if (LuckDrawTipsView.Instance.IsOpened && LuckDrawTipsView.Instance != null && gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            if (HunXiaRewardView.Instance.IsOpened && HunXiaRewardView.Instance != null && gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }

        public void OpenView(PCustomDataType.PGoods pgoods)
        {
            tipsEquip = pgoods;
            OpenView();
        }

        private void ShowBetterEquip()
        {
            closeTime = Time.time + 10;
            // Raises the panel depth to 15000 and the close button's own panel one higher, so the
            // button draws above the notice.
            gameObject.GetComponent<UIPanel>().depth = 15000;
            NGUITools.FindChild(gameObject, "anchor/btn_close").GetComponent<UIPanel>().depth = 15001;
            SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(tipsEquip.goodsId);
            ic.setGoods(tipsEquip.goodsId, tipsEquip.id, true);
            ic.updateGoodsSprite(true);
            txtEquipName.text = ColorUtils.GetEquipColor(sysEquipVo.color, sysEquipVo.name);
        }

        /// <summary>
        /// Closes this view and every other view, then checks the player's level against guide
        /// limit record 127. Below that level, OpenLevelLimitManager reports the lock and nothing
        /// opens. Otherwise the identify screen opens for this item's id, and the main view object
        /// is made active again.
        /// </summary>
        private void OnEquipClick(GameObject go)
        {
            CloseView();   // 关闭界面
            ViewManager.CloseAllView();   //关闭界面
            SysGuideLimitVo guidelimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(127);
            if (MeVo.instance.Level < guidelimitVo.lvl)
            {
                OpenLevelLimitManager.CheckOpenState(127);
                return;
            }

            IdentifyMainView.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.first, tipsEquip.id);
            if (MainView.Instance.gameObject)
                MainView.Instance.gameObject.SetActive(true);
        }
    }
}
