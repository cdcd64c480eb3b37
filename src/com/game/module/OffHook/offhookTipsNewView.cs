/*
 * Shows a popup tip with a fixed item (id 100242), its name tinted by the item's colour, a close
 * button, a "don't show" checkbox and a button that goes to the mall. Init wires the widgets, and
 * HandleAfterOpenView fills the item slot and name each time the view opens. On close, the
 * checkbox value is copied into the static defultCkbValue, so it outlives each view instance.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.module.Mall;

namespace Com.Game.Module.OffHook
{
    public class offhookTipsNewView : BaseView<offhookTipsNewView>
    {
        private ItemContainer ic;
        private Button btnEquip;
        private UILabel txtEquipName;
        private PCustomDataType.PGoods tipsEquip;
        private UIToggle checkBox;
        private float closeTime = 0;
        /// <summary>
        /// Written from the checkbox each time the view closes; being static, it keeps the last
        /// choice after the view is destroyed.
        /// </summary>
        public static bool defultCkbValue = false;
        public override string url
        {
            get
            {
                return "UI/OffHook/offhookTipsNewView.assetbundle";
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
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = (GameObject o) => { CloseView(); };
            // AddMissingComponent reuses an existing ItemContainer or adds one, and the
            // initialised container is kept for HandleAfterOpenView.
            ic = FindChild("anchor/item").AddMissingComponent<ItemContainer>().initContainer();

            btnEquip = FindInChild<Button>("anchor/btn_equip");
            txtEquipName = FindInChild<UILabel>("anchor/name");
            checkBox = NGUITools.FindInChild<UIToggle>(this.gameObject, "anchor/notTips/ckb_danxuan_gou");

            btnEquip.onClick = OnEnterGoOnClick;
        }
        protected override void HandleBeforeCloseView()
        {
            defultCkbValue = checkBox.value;
        }
        protected override void HandleAfterOpenView()
        {
            // The slot always shows item 100242, whatever goods were passed to OpenView.
            ic.setGoods(100242u, 0u, true);
            ic.updateGoodsSprite(true);
            var first =
BaseDataMgr.instance.GetDataById<SysItemVo>(100242u);
            // ConvertColorFormat gives a format string for the item's colour, and the item name
            // fills its placeholder.
            txtEquipName.text = string.Format(GoodsConst.ConvertColorFormat(first.color, false), first.name);
            base.HandleAfterOpenView();
        }
        public override void Update()
        {
        }
        /// <summary>
        /// Stores the goods before opening the view.
        /// </summary>
        public void OpenView(PCustomDataType.PGoods pgoods)
        {
            tipsEquip = pgoods;
            base.OpenView();
        }
        public void OnEnterGoOnClick(GameObject go)
        {
            // Opens the mall shop with OpenType.Limit and 2, sets OffHookMode.isGuideBuy, then
            // closes this tip.
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, 2);
            Singleton<OffHookMode>.Instance.isGuideBuy = true;
            CloseView();
        }

    }

}
