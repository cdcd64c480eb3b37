/*
 * Shows the guild's current level together with the gold and guild fund listed for that level in
 * the guild level table, and offers an upgrade button. Init binds the labels and buttons once.
 * UpdateInfo fills the panel each time the view opens and again on every UPDATE_GUILD_INFO
 * notification from GuildMode. Clicking upgrade hands the button to the waiting view and sends the
 * level-up request through GuildMode. A later guild info notification then refreshes the panel
 * with whatever GuildMode holds.
 */
namespace Com.Game.Module.Guild {
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Waiting;
    using Proto;
    using UnityEngine;

    public class GuildUpgradeView : BaseView<GuildUpgradeView>
    {
        private UILabel labLevel;
        private UILabel labGold;
        private UILabel labFund;
        private Button btnUpgrade;
        private Button btnClose;

        protected override void Init()
        {
            this.labLevel = base.FindInChild<UILabel>("tanchuang1/level/value");
            this.labGold = base.FindInChild<UILabel>("tanchuang1/gold/value");
            this.labFund = base.FindInChild<UILabel>("tanchuang1/fund/value");
            this.btnUpgrade = base.FindInChild<Button>("tanchuang1/btn_queding");
            this.btnClose = base.FindInChild<Button>("tanchuang1/btn_close");
            this.btnClose.onClick = go => this.CloseView();
            this.btnUpgrade.onClick = new UIWidgetContainer.VoidDelegate(this.UpgradeOnClick);
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            // Removing a new delegate in CancelUpdateHandler works because delegates compare equal
            // when their target and method match.
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateLevelUpHandle);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateLevelUpHandle);
        }

        private void UpdateLevelUpHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
            {
                this.UpdateInfo();
            }
        }

        private void UpdateInfo()
        {
            // If no guild entry is cached for the player's guild id, the method returns and the
            // labels keep their previous text.
            GuildBasicInfoMsg_31_6 guildItem = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (guildItem != null)
            {
                this.labLevel.text = guildItem.info.lvl.ToString();
                // The table row is keyed by the guild's current level, so both costs shown belong
                // to the level the guild is at now.
                SysGuildLevelVo dataById = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>((uint)guildItem.info.lvl);
                this.labGold.text = dataById.need_gold.ToString();
                this.labFund.text = $"{guildItem.other.fund}/{dataById.need_fund}";
                // All three conditions must hold. For example, with gold 500 against need_gold 800
                // the button is disabled, even for the president and even if the fund is enough.
                if (Singleton<GuildMode>.Instance.CheckPresident() && ((MeVo.instance.gold >= dataById.need_gold) && (guildItem.other.fund >= dataById.need_fund)))
                {
                    this.btnUpgrade.isEnabled = true;
                }
                else
                {
                    this.btnUpgrade.isEnabled = false;
                }
                // Colours are worked out apart from the president check, so any member can see
                // which resource is short, shown in red.
                this.labGold.color = (MeVo.instance.gold >= dataById.need_gold) ? Color.white : Color.red;
                this.labFund.color = (guildItem.other.fund >= dataById.need_fund) ? Color.white : Color.red;
            }
        }

        private void UpgradeOnClick(GameObject go)
        {
            // The upgrade button is passed to the waiting view before the level-up request goes
            // out.
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { this.btnUpgrade });
            Singleton<GuildMode>.Instance.GuildLevelUp();
        }

        public override string url =>
            "UI/Guild/GuildUpgrade.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.TopUILabyer;

        public override ShowTweenType isShowTween =>
            ShowTweenType.SCALE;

        public override bool IsShowMoney =>
            true;

        public override bool isDestroy =>
            true;
    }
}
