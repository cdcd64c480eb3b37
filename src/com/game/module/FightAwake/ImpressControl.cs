/*
 * Connects imprint module 119 to the network. NetListener maps command codes 0x7701 to 0x7709 to
 * handlers that read the matching message from the stream and pass results to ImpressMode. The
 * Get* methods serialize requests with Module_119 and send them on AppNet.gameNet, and each
 * request's reply comes back through the handler with the same 119 sub-number. A nonzero result
 * code is passed to ErrorCodeManager instead of touching the model.
 */
using System.Collections.Generic;
using System.IO;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.game.Public.UICommon;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.FightAwake
{
    /// <summary>
    /// 战灵-印记
    /// </summary>
    public class ImpressControl : test.BaseControl<ImpressControl>
    {
        /// <summary>
        /// Handlers must be registered before any reply arrives. A code with no registration here
        /// has nothing to receive it in this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x7701, this.Fun_119_1);
            AppNet.main.addCMD(0x7702, this.Fun_119_2);
            AppNet.main.addCMD(0x7703, this.Fun_119_3);
            AppNet.main.addCMD(0x7704, this.Fun_119_4);
            AppNet.main.addCMD(0x7705, this.Fun_119_5);
            AppNet.main.addCMD(0x7706, this.Fun_119_6);
            AppNet.main.addCMD(0x7707, this.Fun_119_7);
            AppNet.main.addCMD(0x7708, this.Fun_119_8);
            AppNet.main.addCMD(0x7709, this.Fun_119_9);
        }

        #region  net get
        /// <summary> 印记精华数量同步 0x7701 (119-1) </summary>
        private void Fun_119_1(INetData data)
        {
            ImprintEssenceMsg_119_1 msg = new ImprintEssenceMsg_119_1();
            msg.read(data.GetMemoryStream());
            // The server value replaces the essence count and is not added to it. No result code
            // is checked for this sync message.
            Singleton<ImpressMode>.Instance.UpdateEssenceNum((int)msg.val);
        }
        /// <summary> 印记碎片数量同步 0x7702 (119-2) </summary>
        private void Fun_119_2(INetData data)
        {
            ImprintChipMsg_119_2 msg = new ImprintChipMsg_119_2();
            msg.read(data.GetMemoryStream());
            Singleton<ImpressMode>.Instance.UpdateChipNum((int)msg.val);
        }
        /// <summary> 印记分解 0x7703 (119-3) </summary>
        private void Fun_119_3(INetData data)
        {
            ImprintResolveMsg_119_3 msg = new ImprintResolveMsg_119_3();
            msg.read(data.GetMemoryStream());
            // A code of 0 means success. Only then are the model and the localized message
            // touched.
            if (msg.code == 0)
            {
                Singleton<ImpressMode>.Instance.UpdateResolve(msg);
                MessageManager.Show(LanguageManager.GetWord("ImpressControl_100"));
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary> 印记升级 0x7704 (119-4) </summary>
        private void Fun_119_4(INetData data)
        {
            ImprintUpgradeMsg_119_4 msg = new ImprintUpgradeMsg_119_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // A successful upgrade updates the model without a message, unlike resolve and
                // exchange.
                Singleton<ImpressMode>.Instance.UpdateUpGrade(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary> 印记兑换 0x7705 (119-5) </summary>
        private void Fun_119_5(INetData data)
        {
            ImprintExchangeMsg_119_5 msg = new ImprintExchangeMsg_119_5();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ImpressMode>.Instance.UpdateExchange(msg);
                MessageManager.Show(LanguageManager.GetWord("ImpressControl_200"));
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary> 印记装备 0x7706 (119-6) </summary>
        private void Fun_119_6(INetData data)
        {
            ImprintPutonMsg_119_6 msg = new ImprintPutonMsg_119_6();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ImpressControl_300"));
                // The current spirit's imprint list is replaced wholesale by the server's list.
                // Listeners are then notified with code 1, and GetShowHHHD is called only after
                // the model is current.
                Singleton<ImpressMode>.Instance.CurPFightSpirit.imprint = msg.imprint;
                Singleton<ImpressMode>.Instance.DataUpdate(1);
                Singleton<ImpressMode>.Instance.GetShowHHHD();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary> 印记卸下 0x7707 (119-7) </summary>
        private void Fun_119_7(INetData data)
        {
            ImprintTakeoffMsg_119_7 msg = new ImprintTakeoffMsg_119_7();
            msg.read(data.GetMemoryStream());
        }
        /// <summary> 印迹寻宝进度信息 0x7708 (119-8) </summary>
        private void Fun_119_8(INetData data)
        {
            ImprintActivityMsg_119_8 msg = new ImprintActivityMsg_119_8();
            msg.read(data.GetMemoryStream());
            // Progress data is passed on without a result check.
            Singleton<ImpressMode>.Instance.UpdateImpressFindList(msg);
        }
        /// <summary> 印迹寻宝抽奖 0x7709 (119-9) </summary>
        private void Fun_119_9(INetData data)
        {
            ImprintDrawMsg_119_9 msg = new ImprintDrawMsg_119_9();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only a successful draw reaches the model. Failures show the error and change
                // nothing.
                Singleton<ImpressMode>.Instance.updateImprssInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion

        #region  net send
        /// <summary> 印记分解 请求 </summary>
        public void GetImprintResolve(List<uint> list)
        {
            // Sends the whole list of ids to resolve in one request. The result arrives in
            // Fun_119_3.
            MemoryStream ms = Module_119.write_119_3(list);
            AppNet.gameNet.send(ms);
        }
        /// <summary> 印记升级 请求 </summary>
        public void GetImprintUpgrade(uint fsid, byte pos)
        {
            // The slot position travels as a byte, so callers must keep it within 0 to 255.
            MemoryStream ms = Module_119.write_119_4(fsid,pos);
            AppNet.gameNet.send(ms);
        }
        /// <summary> 印记碎片兑换印记 请求 </summary>
        public void GetImprintExchange(uint goodsId)
        {
            MemoryStream ms = Module_119.write_119_5(goodsId);
            AppNet.gameNet.send(ms);
        }
        /// <summary> 印记装备 请求 </summary>
        public void GetImprintPuton(uint fsid, byte pos,uint id)
        {
            // Here id is the owned goods instance id, as passed by ImpressBagItem, and not the
            // item configuration id.
            MemoryStream ms = Module_119.write_119_6(fsid,pos, id);
            AppNet.gameNet.send(ms);
        }
        /// <summary> 印记卸下 请求 </summary>
        public void GetImprintTakeoff(uint fsid, byte pos)
        {
            // The reply to this request arrives in Fun_119_7.
            MemoryStream ms = Module_119.write_119_7(fsid, pos);
            AppNet.gameNet.send(ms);
        }
        /// <summary> 印迹寻宝-进度 请求 </summary>
        public void GetImprintActivity()
        {
            // Takes no arguments. The reply is handled by Fun_119_8.
            MemoryStream ms = Module_119.write_119_8();
            AppNet.gameNet.send(ms);
        }
        /// <summary> 印迹寻宝-抽奖 请求 </summary>
        public void GetImprintDraw(uint id, uint type)
        {
            // Both id and type are passed through as given. The outcome arrives in Fun_119_9.
            MemoryStream ms = Module_119.write_119_9(id,type);
            AppNet.gameNet.send(ms);
        }
        #endregion
    }
}
