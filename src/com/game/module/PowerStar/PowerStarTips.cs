/*
 * Shows a tooltip for either a power star or a power order, depending on which open method the
 * caller uses. openViewByStarID and openViewByOrderID each set the type, look up the matching
 * config row by id, record the click position and open the view. HandleAfterOpenView then fills
 * the icon, name, info and description for that type, and leaves the widgets as they were when the
 * row is null. CloseView clears both rows before closing, and the panel size comes from the
 * background sprite.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace com.game.module.PowerStar
{
	public class PowerStarTips :  BaseView<PowerStarTips>
	{
        public override string url
        {
            get { return "UI/Tips/PowerStarTips/PowerStarTips.assetbundle"; }
        }
        #region object define
 
        private UISprite img_icon;

        private UILabel lab_name;

        private UILabel lab_info;

        private UILabel lab_desc;
        #endregion

        /// <summary>
        /// Only the row that matches type is read when the view opens; the other row may be stale
        /// or null.
        /// </summary>
        public SysPowerStarVo starVO;
        public SysPowerOrderVo orderVO;

        UISprite background;

        /// <summary>
        /// Set by the open method that was called, and used to choose the branch in
        /// HandleAfterOpenView.
        /// </summary>
        private PowerStarTipsType type;

        public override bool IsAdaptive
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
                return ViewLayer.TopUILabyer;
            }
        }

        #region 初始化
        protected override void Init()
        {
            img_icon = FindInChild<UISprite>("img_icon");
            lab_name = FindInChild<UILabel>("lab_name");
            lab_info = FindInChild<UILabel>("lab_info");
            lab_desc = FindInChild<UILabel>("lab_desc");

            background = FindInChild<UISprite>("background");
        }
        #endregion
        #region methods

        protected override void HandleAfterOpenView()
        {
            if (type == PowerStarTipsType.STAR) {
                if (starVO != null) {
                    img_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    // The sprite name is built from the star's res field, so res "3" becomes
                    // "Ball_3" in the common atlas, sized 136 by 84.
                    img_icon.spriteName = "Ball_" + starVO.res;
                    img_icon.SetDimensions(136, 84);
                    lab_name.text = starVO.name;
                    lab_info.text = starVO.info;
                    lab_desc.text = starVO.desc;
                }

            } else {
                if (orderVO != null) {
                    // Orders all use one fixed icon and a localized title at 80 by 80; the info
                    // label is cleared and only the order's description is shown.
                    img_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    img_icon.spriteName = "610019";
                    img_icon.SetDimensions(80, 80);
                    lab_name.text = LanguageManager.GetWord("PowerStarTips_100");
                    lab_info.text = string.Empty;
                    lab_desc.text = orderVO.desc;
                }
            }
           
        }

        public void openViewByStarID(uint starId,Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
        {
            type = PowerStarTipsType.STAR;
            // The type is set before the lookup and OpenView so HandleAfterOpenView takes the star
            // branch.
            starVO = BaseDataMgr.instance.GetDataById<SysPowerStarVo>(starId);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public void openViewByOrderID(uint orderId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
        {
            type = PowerStarTipsType.ORDER;
            orderVO = BaseDataMgr.instance.GetDataById<SysPowerOrderVo>(orderId);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public override void CloseView()
        {
            // Both rows are cleared on close; each open method looks up its own row again before
            // the next opening.
            starVO = null;
            orderVO = null;
            base.CloseView();
        }
        #endregion

        public override float GetPanelWidth()
        {
            // The panel size reported to the base view is the background sprite's size.
            return background.width;
        }

        public override float GetPanelHeight()
        {
            return background.height;
        }


    }
}
