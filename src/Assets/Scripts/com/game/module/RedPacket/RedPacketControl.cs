/*
 * Handles the red packet network traffic. NetListener registers handlers for thirteen incoming
 * command codes; each handler decodes its payload and passes it to the RedPacketMode singleton or
 * to the red packet views. The request methods build outgoing messages through Module_54 and send
 * them on the game connection. Replies chain into further requests: a confirmed send asks for that
 * packet's details through request4, and the details reply may call request11 to set a missing
 * name. request2 and Fun_54_2 share timeTemp, which limits sending to one packet per 60 seconds of
 * server time.
 */
using System;
using Proto;

namespace Assets.Scripts.com.game.module.RedPacket
{
    internal class RedPacketControl : global::com.game.module.test.BaseControl<RedPacketControl>
    {
        //协议监听
        protected override void NetListener()
        {
            //红包数额
            global::com.game.AppNet.main.addCMD(13824u, Fun_54_0);
            //红包信息
            global::com.game.AppNet.main.addCMD(13825u, Fun_54_1);
            //发红包成功
            global::com.game.AppNet.main.addCMD(13826u, Fun_54_2);
            //未领红包列表
            global::com.game.AppNet.main.addCMD(13827u, Fun_54_3);
            //红包详情
            global::com.game.AppNet.main.addCMD(13828u, Fun_54_4);
            //红包祝福语
            global::com.game.AppNet.main.addCMD(13829u, Fun_54_5);
            //红包结果
            global::com.game.AppNet.main.addCMD(13830u, Fun_54_6);
            //发送红包记录列表
            global::com.game.AppNet.main.addCMD(13831u, Fun_54_7);
            //领取红包记录列表
            global::com.game.AppNet.main.addCMD(13832u, Fun_54_8);
            //领取红包
            global::com.game.AppNet.main.addCMD(13833u, Fun_54_9);
            //通知红包被抢光了
            global::com.game.AppNet.main.addCMD(13834u, Fun_54_10);
            //修改角色昵称
            global::com.game.AppNet.main.addCMD(13835u, Fun_54_11);
            //红包被抢光了
            global::com.game.AppNet.main.addCMD(13836u, Fun_54_12);
        }
        private void Fun_54_12(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketAllGrabbedMsg_54_12();
            msg.read(data.GetMemoryStream());
            // The whole message goes to the mode with no result code check, unlike the handlers
            // that check msg.code.
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.RedPacketGrabbed(msg);

        }
        private void Fun_54_11(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketChangeNameMsg_54_11();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and leaves the stored name as it was.
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the packet held in recvRedPacket takes the new name; a reply for any other
            // packet id is read and dropped.
            if (msg.packetId == global::com.game.module.test.Singleton<RedPacketMode>.Instance.recvRedPacket.packetId)
            {
                global::com.game.module.test.Singleton<RedPacketMode>.Instance.recvRedPacket.name = msg.name;
            }
        }
        /// <summary>
        /// Fun_54_4 calls this when a packet arrives with no name, and the server's answer comes
        /// back through Fun_54_11.
        /// </summary>
        public void request11(uint packID, string name)
        {
            var data = Module_54.write_54_11(packID, name);
            global::com.game.AppNet.gameNet.send(data);
        }
        /// <summary>
        /// 红包数额
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_0(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketMoneyMsg_54_0();
            msg.read(data.GetMemoryStream());

            // Only the amount field is passed on; the rest of the message is not used here.
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateRedPacketMoney(msg.packetMoney);
        }
        public void request1()
        {
            var msg = Module_54.write_54_1();
            global::com.game.AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 红包信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_1(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketInfoMsg_54_1();
            msg.read(data.GetMemoryStream());
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateMyRedPacketInfo(msg);
        }

        /// <summary>
        /// Server timestamp of the last send the server confirmed, set in Fun_54_2. It is zero
        /// until then, so the first send is never held back.
        /// </summary>
        int timeTemp = 0;
        public void request2(byte type, uint money, byte packetNum, string blessWords)
        {
            // A send is blocked only while the last confirmed send is 1 to 59 seconds old; a
            // difference of 0 or less passes. Example: timeTemp 1000 and server time 1030 give 30,
            // which is blocked, and the message shows 1000 + 60 - 1030 = 30 seconds left.
            if (global::com.game.module.SystemData.ServerTime.Instance.Timestamp - timeTemp < 60 && global::com.game.module.SystemData.ServerTime.Instance.Timestamp - timeTemp > 0)
            {
                global::com.game.Public.Message.MessageManager.Show(String.Format(LanguageManager.GetWord("RedPacketControl_100"), timeTemp + 60 - global::com.game.module.SystemData.ServerTime.Instance.Timestamp));
                return;
            }
            var msg = Module_54.write_54_2(type, money, packetNum, blessWords);
            global::com.game.AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 赠送红包成功
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_2(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketPresentPacketMsg_54_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success this closes the send view, asks for the new packet's details, and only
            // then starts the cooldown. Because the cooldown starts only on server confirmation, a
            // rejected send does not block the next try.
            global::com.game.module.test.Singleton<RedPacketView>.Instance.CloseView();
            this.request4(msg.packetId);
            timeTemp = global::com.game.module.SystemData.ServerTime.Instance.Timestamp;
        }

        /// <summary>
        /// 新领取的红包Id列表
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_3(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketNewMsg_54_3();
            msg.read(data.GetMemoryStream());
            // Only the id list of new packets is passed on, for the mode's tips.
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateRedPakectTipsList(msg.idList);
        }

        /// <summary>
        /// Asks for one packet's details, which are handled by Fun_54_4. Fun_54_2 and Fun_54_9 also
        /// call it internally.
        /// </summary>
        public void request4(uint packetId)
        {
            var msg = Module_54.write_54_4(packetId);
            global::com.game.AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 红包信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_4(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketPacketInfoMsg_54_4();
            msg.read(data.GetMemoryStream());
            //没设置
            if (msg.packet.name == string.Empty && !msg.packet.isChangedName)
            {
                string name = global::com.game.module.test.Singleton<global::com.game.module.login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(global::com.game.vo.MeVo.instance.sex, 0);
                msg.packet.name = name;
                request11(msg.packet.packetId, name);
            }
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateRedPacketDetails(msg);
            // When isRedPointClick is false, the grab view opens on this packet. Otherwise the
            // list view opens: on the world tab for types 1, 3 and 4, and on the guild tab for any
            // other type.
            if (!global::com.game.module.test.Singleton<RedPacketMode>.Instance.isRedPointClick)
            {
                global::com.game.module.test.Singleton<RedPacketRobView>.Instance.OpenView(msg.packet);
            }
            else
            {
                if (msg.packet.type == 1 || msg.packet.type == 3 || msg.packet.type == 4)
                {
                    global::com.game.module.test.Singleton<RedPacketView>.Instance.OpenView(RedPacketSubViewType.world);
                }
                else
                {
                    global::com.game.module.test.Singleton<RedPacketView>.Instance.OpenView(RedPacketSubViewType.guild);
                }
            }
        }
        /// <summary>
        /// Asks for a packet's blessing text; the reply is handled by Fun_54_5, which stores it
        /// only on a zero code.
        /// </summary>
        public void request5(uint packetId)
        {
            var msg = Module_54.write_54_5(packetId);
            global::com.game.AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 红包祝福语
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_5(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketBlessWordsMsg_54_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateBlessWords(msg);
        }

        /// <summary>
        /// Page defaults to 1 when a caller asks only for a packet's results.
        /// </summary>
        public void request6(uint packetId, byte page = 1)
        {
            var msg = Module_54.write_54_6(packetId, page);
            global::com.game.AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// 红包结果
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_6(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketShowRoleLuckMsg_54_6();
            msg.read(data.GetMemoryStream());
            // Sorts the list newest first. SortFunc subtracts the times cast to int: with a.time
            // 100 and b.time 250 it returns 150, which is positive, so b is placed before a.
            msg.list.Sort(SortFunc);
            // The mode and the grab view both receive the sorted list.
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateEveryOneLucky(msg);
            global::com.game.module.test.Singleton<RedPacketRobView>.Instance.ShowEveryOneLucky(msg);
        }
        private int SortFunc(PCustomDataType.PRecvPacketRole a, PCustomDataType.PRecvPacketRole b)
        {
            return (int)b.time - (int)a.time;
        }
        /// <summary>
        /// Type and page select which sent records to fetch; the reply is handled by Fun_54_7.
        /// </summary>
        public void request7(byte type, byte page = 1)
        {
            var msg = Module_54.write_54_7(type, page);
            global::com.game.AppNet.gameNet.send(msg);
        }

        /// <summary>
        /// 发送红包记录信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_7(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketSendInfoMsg_54_7();
            msg.read(data.GetMemoryStream());
            // The records go to the mode in the order the server sent them.
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateSendRedPacketList(msg);
        }
        /// <summary>
        /// Orders sent records by time, newest first, in the same way as SortFunc.
        /// </summary>
        private int SortFunc2(PCustomDataType.PSendRedPacket a, PCustomDataType.PSendRedPacket b)
        {
            return (int)b.time - (int)a.time;
        }
        /// <summary>
        /// Type and page select which received records to fetch; the reply is handled by Fun_54_8.
        /// </summary>
        public void request8(byte type, byte page = 1)
        {
            var msg = Module_54.write_54_8(type, page);
            global::com.game.AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// 领取红包记录信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_8(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketRecvInfoMsg_54_8();
            msg.read(data.GetMemoryStream());
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.UpdateRecvRedPacketList(msg);
        }
        /// <summary>
        /// Orders received records by time, newest first, in the same way as SortFunc.
        /// </summary>
        private int SortFunc1(PCustomDataType.PRecvRedPacket a, PCustomDataType.PRecvRedPacket b)
        {
            return (int)b.time - (int)a.time;
        }
        public void request9(uint packetId)
        {
            var msg = Module_54.write_54_9(packetId);
            global::com.game.AppNet.gameNet.send(msg);
        }
        /// <summary>
        /// 领取红包
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_9(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketGrabMsg_54_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // Code 5406 is handled apart from other errors. The mode marks the packet as
                // finished with an amount of 0. If the list view is open, the grab view opens with
                // the locally stored data; otherwise the details are requested from the server.
                if (msg.code == 5406)
                {
                    global::com.game.module.test.Singleton<RedPacketMode>.Instance.RobOver(msg.packetId, 0);
                    if (global::com.game.module.test.Singleton<RedPacketView>.Instance.IsOpened)
                    {
                        global::com.game.module.test.Singleton<RedPacketRobView>.Instance.OpenView(global::com.game.module.test.Singleton<RedPacketMode>.Instance.GetRecvDataById(msg.packetId));
                    }
                    else
                    {
                        this.request4(msg.packetId);
                    }

                }
                else
                {
                    global::com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                }
                return;
            }
            string numStr = string.Empty;
            string moneyStr = string.Empty;
            string typeStr = global::com.game.module.test.Singleton<RedPacketMode>.Instance.GetTypeDesc(msg.type);
            // moneyType 10 and 2 each pick a localized currency label; any other value leaves the
            // label empty.
            if (msg.moneyType == 10)
            {
                moneyStr = LanguageManager.GetWord("RedPacketControl_300");
            }
            else if (msg.moneyType == 2)
            {
                moneyStr = LanguageManager.GetWord("RedPacketControl_400");
            }
            // Amounts above 10000 are shown divided by 10000, followed by a unit word. For
            // example, 20000 becomes 2 plus the unit word, while exactly 10000 is shown in full.
            if (msg.receiveDiam > 10000)
            {
                numStr = (msg.receiveDiam / 10000) + LanguageManager.GetWord("RedPacketControl_500");
            }
            else
            {
                numStr = "" + msg.receiveDiam;
            }
            //恭喜你，抢到了2000元宝
            global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("RedPacketControl_600") + msg.name + LanguageManager.GetWord("RedPacketControl_700")+typeStr+ LanguageManager.GetWord("RedPacketControl_800") + numStr + moneyStr);
            // The received amount is recorded first. Details are then requested only when the list
            // view is closed, so the grab view opens through Fun_54_4.
            global::com.game.module.test.Singleton<RedPacketMode>.Instance.RobOver(msg.packetId, msg.receiveDiam);
            if (!global::com.game.module.test.Singleton<RedPacketView>.Instance.IsOpened)
            {
                this.request4(msg.packetId);
            }
            
        }

        /// <summary>
        /// 红包消息通知
        /// </summary>
        /// <param name="data"></param>
        private void Fun_54_10(global::com.net.interfaces.INetData data)
        {
            var msg = new RedPacketNotifyGrabedMsg_54_10();
            msg.read(data.GetMemoryStream());
            // The name is wrapped in color markup before it is inserted into the localized notice
            // text.
            global::com.game.Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketControl_200"), string.Format("[f96900]{0}[-]",msg.name)));

        }

    }
}
