using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// Asks for the sign-in info (29_3), today's sign-in reward (29_4), an activation code's goods
    /// (29_5) and the download gift (29_6); holds the sign-in info, the goods of a used activation
    /// code and the download gift's state, and tells the views through DataUpdate.
    /// </summary>
    public class LoginAwardMode : BaseMode<LoginAwardMode>
    {
        public readonly int UPDATE_SIGN = 1;
        public readonly int UPDATE_GETSIGNREAWARD = 2;
        public readonly int UPDATE_CODE_SUCCESS = 3;
        public readonly int UPDATE_SPLIT_REWARD = 4;

        public GiftSignInfoMsg_29_3 signInfo;
        public List<PGoodsSimple> MediaGiftGoodsList = new List<PGoodsSimple>();
        /// <summary>
        /// The download gift was taken.
        /// </summary>
        public bool SplitStatus;

        public byte SignDay
        {
            get { return signInfo == null ? (byte)0 : signInfo.signDay; }
        }

        public byte isPay
        {
            get { return signInfo == null ? (byte)0 : signInfo.isPay; }
        }

        public void ApplySignInfo()
        {
            MemoryStream stream = Module_29.write_29_3();
            AppNet.gameNet.send(stream);
        }

        public void ApplyGetSignAward()
        {
            MemoryStream stream = Module_29.write_29_4();
            AppNet.gameNet.send(stream);
        }

        public void ApplyActivationCode(byte type, string code)
        {
            MemoryStream stream = Module_29.write_29_5(type, code);
            AppNet.gameNet.send(stream);
        }

        public void ApplyDownloadGift(uint id)
        {
            MemoryStream stream = Module_29.write_29_6(id);
            AppNet.gameNet.send(stream);
        }

        public void UpdateSignInfo(GiftSignInfoMsg_29_3 info)
        {
            signInfo = info;
            DataUpdate(UPDATE_SIGN);
        }

        public void UpdateGetSignAward()
        {
            DataUpdate(UPDATE_GETSIGNREAWARD);
        }

        public void UpdateCodeSuccess(List<PGoodsSimple> goods)
        {
            MediaGiftGoodsList = goods;
            DataUpdate(UPDATE_CODE_SUCCESS);
        }

        public void UpdateSplitReward(bool taken)
        {
            SplitStatus = taken;
            DataUpdate(UPDATE_SPLIT_REWARD);
        }
    }
}
