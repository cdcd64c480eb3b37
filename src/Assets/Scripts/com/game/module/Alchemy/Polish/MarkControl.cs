/*
 * Sends rune requests to the server and routes the replies to the rune screen's state. Each public
 * request method builds a packet with Module_14 and sends it on AppNet.gameNet. NetListener binds
 * each reply command number on AppNet.main to a private handler. Each handler reads the reply into
 * its message type and, where the reply has a code, shows the error for a nonzero code. Otherwise
 * it passes the result to the shared MarkMode singleton. The summon, ten-summon and recycle
 * handlers also close WaitingView.
 */
using UnityEngine;
using System.IO;
using com.game;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using com.game.consts;
using Proto;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    internal class MarkControl : BaseControl<MarkControl>
    {
        /// <summary>
        /// Binds each reply command number to its handler on AppNet.main; a reply whose number has
        /// no entry here never reaches this class, so the handlers take effect only after this
        /// runs.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(3597u, Fun_14_13);
            AppNet.main.addCMD(3598u, Fun_14_14);
            AppNet.main.addCMD(3599u, Fun_14_15);
            AppNet.main.addCMD(3600u, Fun_14_16);
            AppNet.main.addCMD(3601u, Fun_14_17);
            AppNet.main.addCMD(3602u, Fun_14_18);
            AppNet.main.addCMD(3614u, Fun_14_30);
        }

        /// <summary>
        /// 请求 符文列表
        /// </summary>
        public void request13(uint id =0)
        {
            // The id defaults to 0 when omitted; the reply is handled by Fun_14_13.
            MemoryStream stream = Module_14.write_14_13(id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_14_13(INetData data)
        {
            // This reply gets no code check; the whole message goes to MarkMode.updateMarksInfo.
            SmeltMarksMsg_14_13 msg = new SmeltMarksMsg_14_13();
            msg.read(data.GetMemoryStream());
            Singleton<MarkMode>.Instance.updateMarksInfo(msg);
        }

        /// <summary>
        /// 请求 召唤符文
        /// </summary>
        public void request14(uint id)
        {
            MemoryStream stream = Module_14.write_14_14(id);
            AppNet.gameNet.send(stream);
        }
        private void Fun_14_14(INetData data)
        {
            SmeltCallMarkMsg_14_14 msg = new SmeltCallMarkMsg_14_14();
            msg.read(data.GetMemoryStream());
            // The waiting view closes before the code check, so it closes on failure as well as on
            // success.
            Singleton<WaitingView>.Instance.CloseView();
            if(msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                // On failure the MarkView update callback is cleared and MarkMode is not told of
                // the summon.
                Singleton<MarkView>.Instance.updateCallback = null;
                return;
            }
            Singleton<MarkMode>.Instance.summomMarkSucced(msg.id, msg.markId, msg.remainTime, msg.price);
        }

        /// <summary>
        /// 请求 回收符文
        /// </summary>
        public void request15(uint id)
        {
            MemoryStream stream = Module_14.write_14_15(id);
            AppNet.gameNet.send(stream);
        }
        private void Fun_14_15(INetData data)
        {
            SmeltRecycleMarkMsg_14_15 msg = new SmeltRecycleMarkMsg_14_15();
            msg.read(data.GetMemoryStream());
            // Closes the waiting view on either outcome; on success only the recycled id goes to
            // MarkMode.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MarkMode>.Instance.recycleMarkSucced(msg.id);
        }

        /// <summary>
        /// 请求 镶嵌符文
        /// </summary>
        public void request16(uint id, byte pos)
        {
            MemoryStream stream = Module_14.write_14_16(id, pos);
            AppNet.gameNet.send(stream);
        }
        private void Fun_14_16(INetData data)
        {
            // Unlike the summon and recycle handlers, the inlay and upgrade handlers leave
            // WaitingView as it is.
            SmeltInlayMarkMsg_14_16 msg = new SmeltInlayMarkMsg_14_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MarkMode>.Instance.embedSucced(msg);
        }

        /// <summary>
        /// 请求 升级符文
        /// </summary>
        public void request17(uint id, byte pos)
        {
            MemoryStream stream = Module_14.write_14_17(id, pos);
            AppNet.gameNet.send(stream);
        }
        private void Fun_14_17(INetData data)
        {
            SmeltUpgradeMarkMsg_14_17 msg = new SmeltUpgradeMarkMsg_14_17();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Success carries no data onward; markUpSucced takes no arguments.
            Singleton<MarkMode>.Instance.markUpSucced();
        }

        /// <summary>
        /// 战斗结束 云瑶术
        /// </summary>
        private void Fun_14_18(INetData data)
        {
            // Only a handler is bound for this command, with no request method paired to it here;
            // the soul value goes straight to setWakanValue.
            SmeltSoulMsg_14_18 msg = new SmeltSoulMsg_14_18();
            msg.read(data.GetMemoryStream());
            Singleton<MarkMode>.Instance.setWakanValue(msg.soul);
        }

        public void ReqSmeltCallMarkTen(uint id)
        {
            // Sends the ten-summon request; its reply comes back to Fun_14_30.
            MemoryStream stream = Module_14.write_14_30(id);
            AppNet.gameNet.send(stream);
        }
        private void Fun_14_30(INetData data)
        {
            SmeltCallMarkTenMsg_14_30 msg = new SmeltCallMarkTenMsg_14_30();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                Singleton<MarkView>.Instance.updateCallback = null;
                return;
            }
            // Success updates MarkMode through the same summomMarkSucced call as a single summon.
            // The message that follows puts msg.time after the first language word and
            // msg.markSoul after the second.
            Singleton<MarkMode>.Instance.summomMarkSucced(msg.id, msg.markId, msg.remainTime, msg.price);
            MessageManager.Show(LanguageManager.GetWord("MarkControl_100") +msg.time + LanguageManager.GetWord("MarkControl_200") + msg.markSoul );
        }
    }
}
