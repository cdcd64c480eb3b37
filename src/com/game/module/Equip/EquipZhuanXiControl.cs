/*
 * Handles the network side of ZhuanXi. NetListener binds command 3616 to Func_14_32, and Change
 * sends the 14_32 request built from repos and equipId. The reply closes the waiting view and is
 * parsed as SmeltChangeGroupMsg_14_32; success goes to EquipZhuanXiMode, any other code to
 * ErrorCodeManager.
 */
using System.IO;
using Proto;

using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using com.game.module.effect;
using UnityEngine;


namespace Com.Game.Module.Equip
{
    class EquipZhuanXiControl : BaseControl<EquipZhuanXiControl>
    {
        //打通监听
        protected override void NetListener()
        {
            AppNet.main.addCMD(3616, Func_14_32);
        }

        void Func_14_32(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltChangeGroupMsg_14_32 msg = new SmeltChangeGroupMsg_14_32();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // On code 0 the UI effect plays first, and the mode is notified only from the
                // effect's callback.
                EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, () => {
                    Singleton<EquipZhuanXiMode>.Instance.onZhuanXiSucc(msg);
                });
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //换装
        public void Change(byte repos, uint equipId)
        {
            // Module_14.write_14_32 encodes the two arguments into the outgoing stream.
            MemoryStream stream = Module_14.write_14_32(repos, equipId);
            AppNet.gameNet.send(stream);
        }
    }
}
