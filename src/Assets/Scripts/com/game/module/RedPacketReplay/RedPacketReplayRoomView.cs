using com.game.module.test;

namespace Assets.Scripts.com.game.module.RedPacketReplay
{
    /// <summary>
    /// A red packet room; opens in the state it is given (Ready: the players get ready).
    /// </summary>
    public class RedPacketReplayRoomView : BaseView<RedPacketReplayRoomView>
    {
        public enum ViewType
        {
            Ready = 1,
        }

        public ViewType type;

        public override string url
        {
            get { return "UI/RedPacketReplay/RedPacketReplayRoomView.assetbundle"; }
        }

        public void OpenView(ViewType type)
        {
            this.type = type;
            OpenView();
        }
    }
}
