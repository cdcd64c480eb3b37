/*
 * Sends wardrobe requests to the game server and handles the replies for the same feature. Each
 * public method writes a request through Module_72 and sends it, and each Fun_72_ handler reads
 * the matching reply message and forwards the result to the ClosetMode singleton, which holds the
 * wardrobe state. Handlers whose reply carries a result code update ClosetMode only when that code
 * is 0 and otherwise pass it to ErrorCodeManager. NetListener must bind the handlers before any
 * reply arrives.
 */
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Waiting;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Closet
{
    class ClosetControl : BaseControl<ClosetControl>
    {
        #region Base
        protected override void NetListener()
        {
            // Binds each reply command code to its handler; each code must stay paired with the
            // handler that reads the matching message type, or replies would be decoded as the
            // wrong message.
            AppNet.main.addCMD(18433u,Fun_72_1);
            AppNet.main.addCMD(18434u,Fun_72_2);
            AppNet.main.addCMD(18435u,Fun_72_3);
            AppNet.main.addCMD(18436u,Fun_72_4);
            AppNet.main.addCMD(18437u,Fun_72_5);
            AppNet.main.addCMD(18438u,Fun_72_6);
            AppNet.main.addCMD(18439u,Fun_72_7);
            AppNet.main.addCMD(18440u,Fun_72_8);
            // ClosetMode loads its config and registers its own handlers only after this class's
            // reply handlers are bound.
            Singleton<ClosetMode>.Instance.InitConfig();
            Singleton<ClosetMode>.Instance.RegistHandler();
        }
        #endregion
        #region 08 - 灌注花费数据 - 返回

        void Fun_72_8(INetData receiveData)
        {
            // Closes the waiting screen that GetCostInfo opened before the reply is decoded; this
            // reply has no result code checked here, so the cost list is always passed on.
            Singleton<WaitingView>.Instance.CloseView();

            WardrobePourCostMsg_72_8 wardrobePourCostMsg_72_8 = new WardrobePourCostMsg_72_8();
            wardrobePourCostMsg_72_8.read(receiveData.GetMemoryStream());

            Singleton<ClosetMode>.Instance.UpdateInfuseCostInfo(wardrobePourCostMsg_72_8.list);
        }
        #endregion
        #region 07 - 灌注服饰效果

        void Fun_72_7(INetData receiveData)
        {
            WardrobePourMsg_72_7 wardrobePourMsg_72_7 = new WardrobePourMsg_72_7();
            wardrobePourMsg_72_7.read(receiveData.GetMemoryStream());

            // Code 0 means success; any other value is shown as an error and the infusion state is
            // left unchanged.
            if (wardrobePourMsg_72_7.code == 0)
            {
                Singleton<ClosetMode>.Instance.UpdateInfuse(wardrobePourMsg_72_7.id, wardrobePourMsg_72_7.pourList);
            }
            else
            {
                ErrorCodeManager.ShowError(wardrobePourMsg_72_7.code);
            }
        }
        /// <summary>
        /// 灌注服饰效果
        /// </summary>
        public void Infuse(uint id,byte type)
        {
            MemoryStream data = Module_72.write_72_7(id,type);
            AppNet.gameNet.send(data);
        }
        #endregion
        #region 01 - 衣柜信息

        /// <summary>
        /// The enum value is narrowed to a byte for sending, so ClosetDataType values must fit in 0
        /// to 255.
        /// </summary>
        public void request1(ClosetDataType type)
        {
            MemoryStream data = Module_72.write_72_1((byte)type);
            AppNet.gameNet.send(data);
        }

        void Fun_72_1(INetData data)
        {
            WardrobeInfoMsg_72_1 msg = new WardrobeInfoMsg_72_1();
            msg.read(data.GetMemoryStream());

            // The whole message is handed to ClosetMode without a result code check.
            Singleton<ClosetMode>.Instance.UpdateInfo(msg);
        }
        #endregion
        #region 02 - 佩戴服饰

        public void request2(uint id)
        {
            MemoryStream data = Module_72.write_72_2(id);
            AppNet.gameNet.send(data);
        }

        void Fun_72_2(INetData data)
        {
            WardrobePutonMsg_72_2 msg = new WardrobePutonMsg_72_2();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<ClosetMode>.Instance.UpdateEquiped(msg.id, true);
                // After a successful equip, the red-tip state is recalculated and a confirmation
                // is shown no matter which view is open.
                Singleton<ClosetMode>.Instance.SetClosetActiveRedTips();
                MessageManager.Show(LanguageManager.GetWord("ClosetControl_400"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 03 - 卸下服饰

        public void request3(uint id)
        {
            MemoryStream data = Module_72.write_72_3(id);
            AppNet.gameNet.send(data);
        }

        void Fun_72_3(INetData data)
        {
            WardrobeTakeoffMsg_72_3 msg = new WardrobeTakeoffMsg_72_3();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<ClosetMode>.Instance.UpdateEquiped(msg.id,false);
                // The unequip confirmation appears only while the wardrobe view is open, unlike
                // the equip reply, which always shows one.
                if (Singleton<ClosetView>.Instance.IsOpened)
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetControl_500"), MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 04 - 续费服饰

        public void request4(uint id)
        {
            MemoryStream data = Module_72.write_72_4(id);
            AppNet.gameNet.send(data);
        }

        void Fun_72_4(INetData data)
        {
            WardrobeRenewMsg_72_4 msg = new WardrobeRenewMsg_72_4();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // A successful renewal only replaces the item's expiry with the value sent by the
                // server.
                Singleton<ClosetMode>.Instance.UpdateExpire(msg.id, msg.expire);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 05 - 服饰强化

        public void request5(uint id, byte times, bool isAutoBuy)
        {
            // times and isAutoBuy are passed to the writer unchanged; no range check is made here.
            MemoryStream data = Module_72.write_72_5(id, times, isAutoBuy);
            AppNet.gameNet.send(data);
        }

        void Fun_72_5(INetData data)
        {
            WardrobeStrenMsg_72_5 msg = new WardrobeStrenMsg_72_5();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // The full reply is passed on, so ClosetMode reads the fields it needs from it.
                Singleton<ClosetMode>.Instance.UpdateStren(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 06 - 服饰附魔

        public void request6(uint id, List<byte> lockPos, List<PCustomDataType.PKeyValue> goodsCost)
        {
            // lockPos and goodsCost are written as given, with no check here for empty or
            // duplicate entries.
            MemoryStream data = Module_72.write_72_6(id, lockPos, goodsCost);
            AppNet.gameNet.send(data);
        }

        void Fun_72_6(INetData data)
        {
            WardrobeEnchantMsg_72_6 msg = new WardrobeEnchantMsg_72_6();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // The new enchant attributes and the refreshed positions from the server are
                // applied to the item with this id.
                Singleton<ClosetMode>.Instance.UpdateFumo(msg.id,msg.enchantAttr,msg.refreshPos);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
        #region 灌注花费数据请求

        public void GetCostInfo()
        {
            // The waiting screen opens before the request is sent and is closed only in Fun_72_8,
            // so it stays up until that reply is handled.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream data = Module_72.write_72_8();
            AppNet.gameNet.send(data);
        }
        #endregion
    }
}
