/*
 * Handles the client side of mount (charger) network traffic: NetListener binds five reply command
 * IDs to handlers, and five public methods build a request with Proto.Module_124 and send it over
 * AppNet.gameNet. Each handler reads the reply from the packet's memory stream into its message
 * type. The info reply always goes to ChargerMode. The choose, train and advance replies go to
 * ChargerMode only when their code is 0; the train and advance replies also notify ChargerView
 * first. Any non-zero code is passed to ErrorCodeManager.ShowError, and the model is left
 * untouched.
 */
using System.IO;
using UnityEngine;
using Proto;
using Com.Game.Module;
using com.game.module.test;
using com.game.Public.Message;
using com.game;
using com.net;
using com.net.interfaces;

namespace Com.Game.Module.Charger
{
    public class ChargerControl : BaseControl<ChargerControl>
    {
        /// <summary>
        /// Each command ID is bound to the handler with the same suffix, so replies to the requests
        /// below arrive in Fun_124_1 through Fun_124_5.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(31745u, Fun_124_1);
            AppNet.main.addCMD(31746u, Fun_124_2);
            AppNet.main.addCMD(31747u, Fun_124_3);
            AppNet.main.addCMD(31748u, Fun_124_4);
            AppNet.main.addCMD(31749u, Fun_124_5);
        }

        void Fun_124_1(INetData data)
        {
            // The info reply carries no result code and is handed to the model unconditionally;
            // the model recomputes the red point from it.
            ChargerInfoMsg_124_1 info = new ChargerInfoMsg_124_1();
            info.read(data.GetMemoryStream());
            Singleton<ChargerMode>.Instance.UpdateChargerInfo(info);
        }
        //12-4-1 拥有的战骑信息
        public void GetChargerInfo()
        {
            MemoryStream stream = Proto.Module_124.write_124_1();
            AppNet.gameNet.send(stream);
        }
        void Fun_124_2(INetData data)
        {
            ChargerChooseMsg_124_2 back = new ChargerChooseMsg_124_2();
            back.read(data.GetMemoryStream());
            // A code of 0 means success; any other value only shows an error, so the chosen mount
            // stays as it was.
            if (back.code == 0)
            {
                Singleton<ChargerMode>.Instance.UpdateNowOutCharger(back);
            }
            else
            {
                ErrorCodeManager.ShowError(back.code);
            }
        }
        //12-4-2 战骑选择
        public void ChoiceCharger(uint chargerId, byte lvl)
        {
            MemoryStream stream = Proto.Module_124.write_124_2(chargerId, lvl);
            AppNet.gameNet.send(stream);
        }
        void Fun_124_3(INetData data)
        {
            ChargerTrainMsg_124_3 back = new ChargerTrainMsg_124_3();
            back.read(data.GetMemoryStream());
            if (back.code == 0)
            {
                // The view gets message type 1 together with the multiplier and added experience
                // before the model stores the new exp and star.
                Singleton<ChargerView>.Instance.ChangeMessage(1,back.multi,back.addExp);
                Singleton<ChargerMode>.Instance.UpdateChargerTrain(back);
            }
            else
            {
                ErrorCodeManager.ShowError(back.code);
            }
        }
        //12-4-3 战骑训练
        public void ChargerTrain(uint chargerId, bool isAutoBuy)
        {
            MemoryStream stream = Proto.Module_124.write_124_3(chargerId, isAutoBuy);
            AppNet.gameNet.send(stream);
        }
        void Fun_124_4(INetData data)
        {
            ChargerAdvanceMsg_124_4 back = new ChargerAdvanceMsg_124_4();
            back.read(data.GetMemoryStream());
            if (back.code == 0)
            {
                // Message type 2 carries the multiplier and added blessing; the view hears of it
                // before the model updates stage, blessing and model ID.
                Singleton<ChargerView>.Instance.ChangeMessage(2, back.multi, back.addBless);
                Singleton<ChargerMode>.Instance.UpdateChargerBreak(back);
            }
            else
            {
                ErrorCodeManager.ShowError(back.code);
            }
        }
        //12-4-4 战骑进阶
        public void ChargerBreak(uint chargerId, bool isAutoBuy)
        {
            MemoryStream stream = Proto.Module_124.write_124_4(chargerId, isAutoBuy);
            AppNet.gameNet.send(stream);
        }
        void Fun_124_5(INetData data)
        {
            ChargerGenerateMsg_124_5 back = new ChargerGenerateMsg_124_5();
            back.read(data.GetMemoryStream());
            // The success branch does nothing, so a generated mount reaches neither the model nor
            // the view here; only failures have a visible effect.
            if (back.code == 0)
            {
            }
            else
            {
                ErrorCodeManager.ShowError(back.code);
            }
        }
        //12-4-5 知否有生成新战骑
        public void NewCharger(uint chargerId)
        {
            MemoryStream stream = Proto.Module_124.write_124_5(chargerId);
            AppNet.gameNet.send(stream);
        }
    }
}
