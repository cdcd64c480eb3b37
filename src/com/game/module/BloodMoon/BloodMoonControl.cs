using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.BloodMoon
{
    /// <summary>
    /// The blood moon task: listens for its info (29/73, 0x1D49) and asks for it or for the
    /// current task's reward.
    /// </summary>
    public class BloodMoonControl : BaseControl<BloodMoonControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x1D49, Fun_29_73);
        }

        void Fun_29_73(INetData receiveData)
        {
            GiftBloodmoonInfoMsg_29_73 msg = new GiftBloodmoonInfoMsg_29_73();
            msg.read(receiveData.GetMemoryStream());
            Singleton<BloodMoonMode>.Instance.UpdateTaskInfo(msg);
        }

        public void GetInfo()
        {
            AppNet.gameNet.send(Module_29.write_29_73());
        }

        public void GetReward(byte task)
        {
            AppNet.gameNet.send(Module_29.write_29_74(task));
        }
    }
}
