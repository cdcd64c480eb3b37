/*
 * Registers the handlers for network commands 7499–7504 and exposes send methods that build
 * module-29 requests through Module_29 and send them on AppNet.gameNet. When the icon message
 * arrives, the controller stores the show flag and requests the full gift list plus detail for
 * three fixed gift ids. Each detail reply replaces that id's entry in ZeroGiftMode.returnInfoDic,
 * and once three entries exist the first-open flag is cleared and the icon updated. A successful
 * buy reply chains directly into the activation-reward request, and that reply marks the gift
 * state 2 and requests the detail again. Any nonzero code that is not handled is passed to
 * ErrorCodeManager.ShowError.
 */
using Proto;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using UnityEngine;
using Com.Game.Module.Waiting;
using com.game.Public.Message;

namespace Com.Game.Module.ZeroGift
{
    public class ZeroGiftController : BaseControl<ZeroGiftController>
    {
        protected override void NetListener()
        {
            // Each handler reads its own message type from the received stream and updates
            // ZeroGiftMode.
            AppNet.main.addCMD(7499, new NetMsgCallback(Fun_29_75));    // 飘图标
            AppNet.main.addCMD(7500, new NetMsgCallback(Fun_29_76));    // 全部数据
            AppNet.main.addCMD(7501, new NetMsgCallback(Fun_29_77));    // 单个id数据
            AppNet.main.addCMD(7502, new NetMsgCallback(Fun_29_78));    // 购买
            AppNet.main.addCMD(7503, new NetMsgCallback(Fun_29_79));    // 领取激活后奖励
            AppNet.main.addCMD(7504, new NetMsgCallback(Fun_29_80));    // 领取返利
        }

        /// <summary>
        /// 获取后台零元礼礼包显示信息
        /// </summary>
        public void GetGiftZeroInfoMsg()
        {
            // Each send method only writes and sends the request; the result comes back through
            // the matching handler below.
            MemoryStream stream = Module_29.write_29_76();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取后台零元礼礼包详情信息
        /// </summary>
        public void GetGiftZeroRewardInfoMsg(ushort id)
        {
            MemoryStream stream = Module_29.write_29_77(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取后台零元礼礼包购买结果信息
        /// </summary>
        public void GetGiftZeroBuyMsg(ushort id)
        {
            MemoryStream stream = Module_29.write_29_78(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取后台零元礼礼包点击领取返回信息
        /// </summary>
        public void GetGiftZeroGetActiveRewardMsg(ushort id)
        {
            MemoryStream stream = Module_29.write_29_79(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取后台零元礼礼包奖励信息
        /// </summary>
        public void GetGiftZeroGetReturnRewardMsg(ushort id, ushort day)
        {
            // day picks the rebate entry; the reply is matched to ZeroGiftMode.returnInfo by the
            // same day.
            MemoryStream stream = Module_29.write_29_80(id, day);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 是否显示零元礼包协议 902-10009-29-75
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_75(INetData receiveData)
        {
            GiftZeroIconMsg_29_75 msg = new GiftZeroIconMsg_29_75();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ZeroGiftMode>.Instance.isShow = msg.isShow;
            // Requests the full list and the details of ids 20001, 20002 and 10001; three ids
            // match the Count == 3 check in Fun_29_77.
            GetGiftZeroInfoMsg();
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(20001);
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(20002);
            Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(10001);
        }

        /// <summary>
        /// 零元礼包详情 902-10009-29-76
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_76(INetData receiveData)
        {
            GiftZeroInfoMsg_29_76 msg = new GiftZeroInfoMsg_29_76();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ZeroGiftMode>.Instance.UpdateGiftInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 单个零元礼包详情 902-10009-29-77
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_77(INetData receiveData)
        {
            GiftZeroRewardInfoMsg_29_77 msg = new GiftZeroRewardInfoMsg_29_77();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // Remove before Add acts as a replace, since Dictionary.Add throws on a key that
                // is already present.
                if (Singleton<ZeroGiftMode>.Instance.returnInfoDic.ContainsKey(msg.id))
                {
                    Singleton<ZeroGiftMode>.Instance.returnInfoDic.Remove(msg.id);
                }
                Singleton<ZeroGiftMode>.Instance.returnInfoDic.Add(msg.id, msg.returnInfo);
                // Runs only when the dictionary holds exactly three ids, e.g. after the third of
                // the three detail replies requested in Fun_29_75.
                if(Singleton<ZeroGiftMode>.Instance.returnInfoDic.Count == 3)
                {
                    Singleton<ZeroGiftMode>.Instance.firstOpen = false;
                    Singleton<ZeroGiftMode>.Instance.UpdateShowIcon();

                }
                // Runs on every successful detail reply, whether or not the count reached three.
                Singleton<ZeroGiftMode>.Instance.UpdateGiftReturnInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 点击领取 902-10009-29-78
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_78(INetData receiveData)
        {
            GiftZeroBuyMsg_29_78 msg = new GiftZeroBuyMsg_29_78();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // A successful buy at once asks to claim the activation reward for the same id.
                GetGiftZeroGetActiveRewardMsg(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 领取激活后奖励 902-10009-29-79
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_79(INetData receiveData)
        {
            GiftZeroGetActiveRewardMsg_29_79 msg = new GiftZeroGetActiveRewardMsg_29_79();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                // State 2 is set on the gift entry before the mode is told of the success, and the
                // detail is then requested again to refresh returnInfoDic.
                Singleton<ZeroGiftMode>.Instance.giftInfo.Find(o => o.id == msg.id).state = 2;
                Singleton<ZeroGiftMode>.Instance.updateActiveRewardInfo(msg.id, true);
                Singleton<ZeroGiftController>.Instance.GetGiftZeroRewardInfoMsg(msg.id);
            }
            else if (msg.code == 501)
            {
                // Code 501 also sets state 2, shows the localized message and notifies the mode
                // with false, but requests no new detail.
                Singleton<ZeroGiftMode>.Instance.giftInfo.Find(o => o.id == msg.id).state = 2;
                MessageManager.Show(LanguageManager.GetWord("ZeroGiftController_100"));
                Singleton<ZeroGiftMode>.Instance.updateActiveRewardInfo(msg.id, false);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 领取返利 902-10009-29-80
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_29_80(INetData receiveData)
        {
            GiftZeroGetReturnRewardMsg_29_80 msg = new GiftZeroGetReturnRewardMsg_29_80();
            msg.read(receiveData.GetMemoryStream());
            // A success is applied only if a rebate entry with the reply's day exists; otherwise
            // it is ignored without a message.
            if (msg.code == 0 && Singleton<ZeroGiftMode>.Instance.returnInfo.Find(o => o.day == msg.day) != null)
            {
                Singleton<ZeroGiftMode>.Instance.returnInfo.Find(o => o.day == msg.day).state = 2;
                Singleton<ZeroGiftMode>.Instance.updateReturnRewardInfo(msg);
            }
            // Errors are reported separately from the success check above.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
    }
}
