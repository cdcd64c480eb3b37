/*
 * Connects the exchange module to the game network. NetListener registers a handler for each
 * server reply; each handler decodes its message and passes the result to the ExchangeMode
 * singleton. That singleton stores the data and raises the update codes that views listen for.
 * Requests go out through request1, request2 and the ExchangeMode senders.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using com.game.Public.Confirm;
using com.game.data;
using com.game.vo;
using com.game.consts;
using UnityEngine;
using com.game.Public.Message;

namespace Com.Game.Module.Exchange
{
    public class ExchangeControl : BaseControl<ExchangeControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(4097u, Fun_16_1);
            AppNet.main.addCMD(4098u, Fun_16_2);
            AppNet.main.addCMD(819u, RecevivePointInfo);
            AppNet.main.addCMD(4099u, Fun_16_3);
            AppNet.main.addCMD(4100u, Fun_16_4);


            // Handlers are registered before this first request, so its reply already has a
            // receiver.
            Singleton<ExchangeMode>.Instance.RequestActExchange();
        }

        void Fun_16_1(INetData data)
        {
            ExchangeInfoMsg_16_1 msg = new ExchangeInfoMsg_16_1();
            msg.read(data.GetMemoryStream());
            // The whole cached offer list is replaced, not merged.
            Singleton<ExchangeMode>.Instance.SetActExchanges(msg.list);
        }

        //活动兑换返回
        void Fun_16_2(INetData data)
        {
            ExchangeDoMsg_16_2 msg = new ExchangeDoMsg_16_2();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed on success and on failure alike. A nonzero code only
            // shows the error and leaves the cached offers untouched.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ExchangeControl_100"));
                Singleton<ExchangeMode>.Instance.UpdateDoActExchange(msg.id, msg.num);
            }
        }

        //魔晶兑换列表
        public void request1(ushort type)
        {
            // Asks for one category's daily offer list; the reply arrives in Fun_16_3.
            AppNet.gameNet.send(Module_16.write_16_3(type));
        }

        void Fun_16_3(INetData data)
        {
            DailyExchangeInfoMsg_16_3 msg = new DailyExchangeInfoMsg_16_3();
            msg.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetExchangeInfo(msg.type, msg.list);
        }

        //魔晶兑换
        public void request2(ushort id, ushort num)
        {
            // Exchanges num of daily offer id; the reply arrives in Fun_16_4, which on success
            // replaces that single offer.
            AppNet.gameNet.send(Module_16.write_16_4(id, num));
        }

        void Fun_16_4(INetData data)
        {
            DailyExchangeDoMsg_16_4 msg = new DailyExchangeDoMsg_16_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("ExchangeControl_100"));
            Singleton<ExchangeMode>.Instance.UpdateExchangeInfo(msg.type, msg.info);
        }

        //积分更新
        void RecevivePointInfo(INetData data)
        {
            // SetPoint stores the point by its type and ignores types other than PVP and tower.
            RolePointMsg_3_51 pointMsgs = new RolePointMsg_3_51();
            pointMsgs.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetPoint(pointMsgs);
        }
    }
}
