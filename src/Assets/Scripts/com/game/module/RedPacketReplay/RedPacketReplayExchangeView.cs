using com.game.module.test;
using com.game.module.RedPacketReplay;

namespace Assets.Scripts.com.game.module.RedPacketReplay
{
    /// <summary>
    /// The exchange between diamonds and ingots. Opened for a join that lacks ingots, it runs
    /// ExchangeCallBack after the exchange.
    /// </summary>
    public class RedPacketReplayExchangeView : BaseView<RedPacketReplayExchangeView>
    {
        public UIWidgetContainer.VoidDelegate ExchangeCallBack;
        /// <summary>
        /// Opened for a join (true) rather than by the player.
        /// </summary>
        public bool forJoin;

        public override string url
        {
            get { return "UI/RedPacketReplay/RedPacketReplayExchangeView.assetbundle"; }
        }

        public void Open(bool forJoin)
        {
            this.forJoin = forJoin;
            OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RedPacketReplayMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketReplayMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<RedPacketReplayMode>.Instance.UPDATE_EXCHANGE_SUCCESS && ExchangeCallBack != null)
            {
                ExchangeCallBack(gameObject);
            }
        }
    }
}
