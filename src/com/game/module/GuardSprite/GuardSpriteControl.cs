/*
 * Sends the guard requests of message module 63 and handles the three replies registered in
 * NetListener. A 63_1 reply replaces the cached GuardSpriteMode.guardInfo and raises
 * UPDATE_GUARD_INFO with it. Replies 63_2 and 63_3 show the server error when their code is
 * nonzero, and only a successful 63_3 updates the cache.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteControl : BaseControl<GuardSpriteControl>
    {
        protected override void NetListener()
        {
            // Each command id is routed to the handler that parses the matching message class.
            AppNet.main.addCMD(16129u, Func_63_1);
            AppNet.main.addCMD(16130u, Func_63_2);
            AppNet.main.addCMD(16131u, Func_63_3);
        }


        private void Func_63_1(INetData data)
        {
            GuardInfoMsg_63_1 msg = new GuardInfoMsg_63_1();
            msg.read(data.GetMemoryStream());
            // The whole cached object is replaced, and listeners get the new message as the event
            // parameter.
            GuardSpriteMode.Instance.guardInfo = msg;
            GuardSpriteMode.Instance.DataUpdateWithParam(GuardSpriteMode.UPDATE_GUARD_INFO, msg);
        }

        public void ReqGuardInfo()
        {
            var _stream = Module_63.write_63_1();
            AppNet.gameNet.send(_stream);
        }

        public void ReqActiveGuard(byte id)
        {
            var _stream = Module_63.write_63_2(id);
            AppNet.gameNet.send(_stream);
        }

        private void Func_63_2(INetData data)
        {
            GuardActiveMsg_63_2 msg = new GuardActiveMsg_63_2();
            msg.read(data.GetMemoryStream());
            // A successful activation changes no client state here and raises no event.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void ReqEquiptGuard(byte id)
        {
            var _stream = Module_63.write_63_3(id);
            AppNet.gameNet.send(_stream);
        }

        private void Func_63_3(INetData data)
        {
            GuardEquipMsg_63_3 msg = new GuardEquipMsg_63_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success only the equipped id in the cached guardInfo is changed, and the guard
            // info update event is raised for it.
            GuardSpriteMode.Instance.guardInfo.equippedId = msg.guardId;
            GuardSpriteMode.Instance.DataUpdateWithParam(GuardSpriteMode.UPDATE_GUARD_INFO, GuardSpriteMode.Instance.guardInfo);
        }
    }
}
