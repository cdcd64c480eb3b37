/*
 * Sends strengthen and auto-upgrade requests for an equipment slot to the game server and handles
 * the two replies. startStren and requestUpgrade build a stream through Module_14 and send it. The
 * replies arrive at Fun_14_1 and Fun_14_6 once NetListener has registered them. Both replies close
 * the waiting view first, then either show the server error code or play feedback. The strengthen
 * reply also writes the new rate into the slot held by RoleMode and reports the outcome to
 * StrengthenMode.
 */
using System.IO;
using com.game;
using com.game.module.test;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.sound;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Equip;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    ///强化
    class StrengthenControl : BaseControl<StrengthenControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(3585u, Fun_14_1);

            AppNet.main.addCMD(3590u, Fun_14_6);
        }
        /// <summary>
        /// 自动升阶
        /// </summary>
        /// <param name="data"></param>
        private void Fun_14_6(INetData data)
        {
            SmeltStrenUpgradeMsg_14_6 msg = new SmeltStrenUpgradeMsg_14_6();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the code is checked, so it is dismissed on both
            // success and failure.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyControl_100"),
                    MessageManager.ShowType.NORMAL);
                SoundMgr.Instance.PlayUIAudio("3001");
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        
        /// <summary>
        /// 强化返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_14_1(INetData data)
        {
            SmeltStrenMsg_14_1 msg = new SmeltStrenMsg_14_1();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // On a nonzero code no slot is changed and no effect plays; only the error is shown.
            if (msg.code == 0)
            {
                //播放相应特效
                if (msg.result)
                {
                    //强化成功特效
                    EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, null, true, null, false, false, false, false, true, false);
                }
                else
                {
                    //强化失败特效
                    EffectMgr.Instance.CreateUIEffect("30010", Vector3.zero, null, true, null, false, false, false, false, true, false);
                }
                //更新自己装备数值 
                PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(msg.pos);
                //强化等级
                if (equipPos != null)
                {
                    equipPos.strenRate = msg.strenRate;
                    // With AutoBuyItem on, the next automatic click happens only when the slot is
                    // ready for a breakthrough or at its current cap. With it off, AutoEquipClick
                    // is called after every successful reply that finds the slot.
                    if (Singleton<StrengthenMode>.Instance.AutoBuyItem)
                    {
                        if (Singleton<StrengthenMode>.Instance.IsUp(equipPos) || Singleton<StrengthenMode>.Instance.isCurStrenMax(equipPos.stren))
                        {
                            Singleton<SimpleEquipList>.Instance.AutoBuyEquipClick(equipPos);
                        }   
                    }
                    else
                    {
                        Singleton<SimpleEquipList>.Instance.AutoEquipClick(equipPos);
                    }   
                }
                SoundMgr.Instance.PlayUIAudio("3001");
            }
            else
            { 
                ErrorCodeManager.ShowError(msg.code);
            }
            //强化成功
            Singleton<StrengthenMode>.Instance.OnStren(msg.code == 0);
        }

        /// <summary>
        /// 强化
        /// </summary>
        public void startStren(byte pos, byte n, bool isAutoBuy)
        {
            // pos, n and isAutoBuy go unchanged to the serializer; nothing is awaited here, and
            // the result comes back through Fun_14_1.
            MemoryStream stream = Module_14.write_14_1(pos, n, isAutoBuy);
            AppNet.gameNet.send(stream);
        }
        
        /// <summary>
        /// 自动升阶
        /// </summary>
        public void requestUpgrade(byte pos,byte isAutoBuy)
        {
            MemoryStream stream = Module_14.write_14_6(pos, isAutoBuy);
            AppNet.gameNet.send(stream);
        }
    }
}
