/*
 * Routes server commands for ring items and ring smelting to their handlers, passes the results to
 * MarryRingMode, and builds and sends the three smelting requests. NetListener binds each command
 * number to one handler, and each handler reads its message from the packet stream before it
 * touches any state. Item change messages reach the mode only for repos 10 or 12, and item
 * deletions only for repos 10; all other positions are read and dropped. Strength count and
 * attribute replies update the mode, while refresh and draw replies only show a nonzero error
 * code.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingControl : BaseControl<MarryRingControl>
    {
        /// <summary>
        /// Each command number is paired with the handler named after its module and sub-id: 1281
        /// and 1282 go to the item handlers, and 3625 to 3629 go to the smelting handlers.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(1281, Fun_5_1);
            AppNet.main.addCMD(1282,      Fun_5_2);
            AppNet.main.addCMD(3625,  Fun_14_41);
            AppNet.main.addCMD(3626, Fun_14_42);
            AppNet.main.addCMD(3627, Fun_14_43);
            AppNet.main.addCMD(3628, Fun_14_44);
            AppNet.main.addCMD(3629,    Fun_14_45);
        }

        /// <summary>
        /// 道具信息改变
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_1(INetData data)
        {
            var msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            // Both repos values take the same path, and a message in any other repos is ignored.
            if (msg.repos == 10)
            {
                MarryRingMode.Instance.UpdateMarryRingList(msg);
            }
            if (msg.repos == 12)
            {
                MarryRingMode.Instance.UpdateMarryRingList(msg);
            }
        }

        /// <summary>
        /// 道具删除
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_2(INetData data)
        {
            var msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (msg.repos == 10)
            {
                MarryRingMode.Instance.UpdateMarryRingList(msg);
            }
        }

        #region gres

        private void Fun_14_41(INetData data)
        {
            var msg = new SmeltRingStrenTimesMsg_14_41();
            msg.read(data.GetMemoryStream());
            MarryRingMode.Instance.updateStrengthNum(msg.n);
        }
        private void Fun_14_42(INetData data)
        {
            var msg = new SmeltRingStrenRefreshAttrMsg_14_42();
            msg.read(data.GetMemoryStream());
            MarryRingMode.Instance.updateAttr(msg);
        }

        private void Fun_14_43(INetData data)
        {
            var msg = new SmeltStrenRingMsg_14_43();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_14_44(INetData data)
        {
            SmeltRefeshRingAttrMsg_14_44 msg = new SmeltRefeshRingAttrMsg_14_44();
            msg.read(data.GetMemoryStream());
            // Zero is treated as success, which leaves nothing for this handler to do.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_14_45(INetData data)
        {
            SmeltDrawRingAttrMsg_14_45 msg = new SmeltDrawRingAttrMsg_14_45();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        #endregion

        #region send

        public void sendStrength(bool isStren)
        {
            // isStren is passed straight to the encoder, and the packet goes out on gameNet.
            var ms = Module_14.write_14_43(isStren);
            AppNet.gameNet.send(ms);
        }

        public void sendRefresh()
        {
            var ms = Module_14.write_14_44();
            AppNet.gameNet.send(ms);
        }

        public void sendDraw()
        {
            var ms = Module_14.write_14_45();
            AppNet.gameNet.send(ms);
        }

        #endregion
    }
}
