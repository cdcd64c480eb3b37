using com.game.module.test;

namespace Assets.Scripts.com.game.module.RedPacketReplay
{
    /// <summary>
    /// The red packet rooms' hall, from which the player joins a room.
    /// </summary>
    public class RedPacketReplayEnterView : BaseView<RedPacketReplayEnterView>
    {
        public override string url
        {
            get { return "UI/RedPacketReplay/RedPacketReplayEnterView.assetbundle"; }
        }
    }
}
