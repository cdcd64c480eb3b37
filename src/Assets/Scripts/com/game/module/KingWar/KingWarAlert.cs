/*
 * A pop-up that shows one king war finalist: name, level, head icon, the title earned for their
 * rank, and up to two server reward items. OpenView fetches the role and rank from KingWarMode and
 * opens nothing if there is none. HandleAfterOpenView then fills the widgets from the
 * SysKingwarFinals row keyed by that rank and from the SysTitleVo row it points to. Closing clears
 * the stored role, and the flower button hands the role id to FlowerView before closing the alert.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarAlert : BaseView<KingWarAlert>
    {
        private UILabel txtName;
        private UILabel txtLv;
        private UILabel txtFightPoint;
        private UILabel txtDesc;
        private UILabel txtRank;
        private UISprite spHeadIcon;

        private Button btnClose;
        private Button btnFlower;
        private Button btnVip;

        //奖励物品,现规定只有两件,具体看服务器配置
        private ItemContainer reward1;
        private ItemContainer reward2;

        /// <summary>
        /// Set in OpenView, read while the view fills, and cleared in HandleBeforeCloseView.
        /// </summary>
        private PCustomDataType.PKwFinalRole playerVo;

        /// <summary>
        /// Used as the id of the SysKingwarFinals config row, so it has to match a configured final
        /// rank.
        /// </summary>
        private byte rank;

        public override string url
        {
            get { return "UI/KingWar/KingWarAlertView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
            txtLv = NGUITools.FindInChild<UILabel>(gameObject, "window/head/lv");
            txtFightPoint = NGUITools.FindInChild<UILabel>(gameObject, "window/zhanli/zhanliTxt");
            txtRank = NGUITools.FindInChild<UILabel>(gameObject, "window/rank");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "window/desc");
            spHeadIcon = NGUITools.FindInChild<UISprite>(gameObject, "window/head/icon");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
            btnVip = NGUITools.FindInChild<Button>(gameObject, "window/btn_vip");
            btnFlower = NGUITools.FindInChild<Button>(gameObject, "window/btn_flower");
            reward1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/item1")).initContainer();
            // Both reward slots are drawn at 70% size.
            reward1.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            reward2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/item2")).initContainer();
            reward2.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            btnFlower.onClick = onFlowerClick;
            btnClose.onClick = onCloseClick;
        }

        protected override void HandleAfterOpenView()
        {
            txtName.text = playerVo.name;
            txtLv.text = playerVo.lvl.ToString();
            txtDesc.text = LanguageManager.GetWord("KingWarAlert_200");
            SysKingwarFinals sysFinal = BaseDataMgr.instance.GetDataById<SysKingwarFinals>(rank);
            // The finals row stores only a title id. The rank text shows that title's name in gold
            // after a white prefix.
            SysTitleVo titleVo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)sysFinal.title);
            txtRank.text = ColorUtils.GetColorText("[FFFFFF]", LanguageManager.GetWord("KingWarAlert_300")) + ColorUtils.GetColorText("[FED600]", titleVo.name);

            SysKingwarFinals data = BaseDataMgr.instance.GetDataById<SysKingwarFinals>(rank);
            // Rewards are filled only when there are at least two award entries, and each entry
            // needs at least an item id at [0] and a count at [1]. For example, {{id,5},{id,1}}
            // fills both slots, while a single entry fills neither.
            if (data.server_awards.Length > 1)
            {
                if (data.server_awards[0].Length > 1)
                {
                    reward1.setGoods((uint)data.server_awards[0][0], 0, true).updateGoodsSprite(true).setItemCount((uint)data.server_awards[0][1], false, true);
                }
                if (data.server_awards[1].Length > 1)
                {
                    reward2.setGoods((uint)data.server_awards[1][0], 0, true).updateGoodsSprite(true).setItemCount((uint)data.server_awards[1][1], false, true);
                }
            }

            spHeadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The head icon takes a sprite from the CommonIcon atlas, chosen by the role's job.
            spHeadIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(playerVo.job);
        }

        protected override void HandleBeforeCloseView()
        {
            playerVo = null;
        }

        public override void OpenView()
        {
            var info = Singleton<KingWarMode>.Instance.GetKingWarResultTipsRole();
            // With no pending result role, the alert stays closed and rank and playerVo keep their
            // previous values.
            if (info == null)
                return;
            rank = info.rank;
            playerVo = info.role;
            base.OpenView();
        }

        /** 鲜花 */
        private void onFlowerClick(GameObject go)
        {
            Singleton<FlowerView>.Instance.OpenView(playerVo.id);
            // The flower view is opened first because it reads playerVo, which CloseView clears
            // through HandleBeforeCloseView.
            CloseView();
        }

        // 关闭
        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
