/*
 * Sends gem cutting requests to the server and handles the replies. Cut encodes the auto-buy flag
 * as 1 or 0 and sends message 14_40. NetListener routes the reply to Fun_14_40. On code 0,
 * Fun_14_40 passes the new gem id to GemMode and shows the gem's name; on any other code it shows
 * the error for that code.
 */
namespace com.game.module.Alchemy.Gem
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;

    internal class GemControl : BaseControl<GemControl>
    {
        public void Cut(uint equipId, uint stoneId, bool isAutoBuy)
        {
            byte autoBuy = !isAutoBuy ? ((byte) 0) : ((byte) 1);
            AppNet.gameNet.send(Module_14.write_14_40(equipId, stoneId, autoBuy));
        }

        private void Fun_14_40(INetData receiveData)
        {
            SmeltGemCarveMsg_14_40 msg = new SmeltGemCarveMsg_14_40();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Code 1 with the new id is the event GemCuttingView handles to reset and
                // reselect.
                Singleton<GemMode>.Instance.DataUpdateWithParam(1, msg.newid);
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(msg.newid);
                if (dataById != null)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("GemControl_100"), dataById.name), MessageManager.ShowType.NORMAL, 0, null, null);
                }
            }
            else
            {
                ErrorCodeManager.ShowError((uint) msg.code);
            }
        }

        protected override void NetListener()
        {
            base.NetListener();
            AppNet.main.addCMD(0xe28, new NetMsgCallback(this.Fun_14_40));
        }
    }
}
