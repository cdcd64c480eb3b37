/*
 * Registers a handler for network command 3620 and sends requests built by Module_14.write_14_36
 * from a repository and an equipment id. The handler closes the waiting view and reads a
 * SmeltChangeJobMsg_14_36. On code 0 it plays UI effect "30002" and passes the message to
 * EquipZhuanZhiMode inside the effect's callback; any other code is shown as an error.
 */
using com.net;
using com.net.interfaces;
using com.game;
using com.game.module.test;
using com.game.module.effect;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using Proto;
using System.IO;
using UnityEngine;
using UVector3 = UnityEngine.Vector3;

namespace Com.Game.Module.Equip
{
    class EquipZhuanZhiControl : BaseControl<EquipZhuanZhiControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(3620u, Func_14_36);
        }

        private void Func_14_36(INetData data)
        {
          Singleton<WaitingView>.Instance.CloseView();
            SmeltChangeJobMsg_14_36 msg = new SmeltChangeJobMsg_14_36();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
            
                EffectMgr.Instance.CreateUIEffect("30002", UVector3.zero, () =>
                {
                    // The mode is notified only from within this callback, not directly after the
                    // message is read.
                    EquipZhuanZhiMode.Instance.onZhuanZhiSucc(msg);   
                });
                
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void Change(byte repos, uint equipId)
        {
            MemoryStream stream = Module_14.write_14_36(repos, equipId);
            AppNet.gameNet.send(stream);
        }
    }
}
