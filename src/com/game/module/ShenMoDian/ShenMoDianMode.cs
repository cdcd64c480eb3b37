using com.game.module.test;
using Proto;

namespace com.game.module.ShenMoDian
{
    /// <summary>
    /// The challenge-god hall's last floor info and fight result. DataUpdate(1001) refreshes the
    /// floor, DataUpdate(1002) the try counter.
    /// </summary>
    public class ShenMoDianMode : BaseMode<ShenMoDianMode>
    {
        public const int UPDATE_INFO = 1001;
        public const int UPDATE_BUY_NUM = 1002;

        public ChallengeGodInfoMsg_64_1 infoMsg;
        public ChallengeGodResultMsg_64_2 ResultMsg;
        /// <summary>
        /// Set when the floor's fight changed hands on this client (a trump changed master), so
        /// the floor info is asked for again.
        /// </summary>
        public bool NeedUpdate;

        public void SetInfo(ChallengeGodInfoMsg_64_1 msg)
        {
            infoMsg = msg;
            NeedUpdate = false;
            DataUpdate(UPDATE_INFO);
        }

        public void SetCountMax(byte countMax)
        {
            if (infoMsg != null)
            {
                infoMsg.countMax = countMax;
            }
            DataUpdate(UPDATE_BUY_NUM);
        }

        public void BuyNum()
        {
            Singleton<ShenMoDianControl>.Instance.ReqBuyNum();
        }

        public void Update(bool needUpdate)
        {
            NeedUpdate = needUpdate;
        }
    }
}
