/*
 * Handles the network side of the little spirit system. NetListener registers four receive
 * handlers. Each handler parses a Proto message from the packet stream, writes the result into the
 * shared SpiritMode singleton and refreshes SpiritView. The four public request methods build
 * matching streams and send them on AppNet.gameNet, and their results come back later through
 * those handlers. A nonzero code in a reply means failure, which is reported through
 * ErrorCodeManager.
 */
using System.IO;
using UnityEngine;
using com.game;
using Com.Game.Module.Spirit;
using com.net;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using Com.Game.Module;
using com.net.interfaces;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.module.GetTrumpEffectView;

namespace Com.Game.Module.Spirit
{
    public class SpiritControl : BaseControl<SpiritControl>
    {
        /// <summary>
        /// Binds each command number to its handler on AppNet.main, so the handlers only run for
        /// messages that arrive after this registration.
        /// </summary>
        protected override void NetListener()
        {
            #region 小精灵系统
            AppNet.main.addCMD(29185u, Fun_114_1);
            AppNet.main.addCMD(29186u, Fun_114_2);
            AppNet.main.addCMD(29187u, Fun_114_3);
            AppNet.main.addCMD(29188u, Fun_114_4);
            #endregion
        }

        #region 小精灵系统
        /// <summary>
        /// 推送小精灵信息
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_114_1(INetData data)
        {
            Proto.ElfInfoMsg_114_1 msg = new Proto.ElfInfoMsg_114_1();
            msg.read(data.GetMemoryStream());
            if (Singleton<SpiritMode>.Instance.Infomaction.grade != msg.grade )
            {
                // The sprite display needs three things: the grade changed, the view is opened,
                // and its GameObject is active.
                if (Singleton<SpiritView>.Instance.IsOpened && Singleton<SpiritView>.Instance.gameObject.activeSelf)
                {
                    Singleton<CommonGetTreasureView>.Instance.ShowGuardSprite((uint)( msg.grade + 9999), false, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            // Replaces the whole stored message, so the fields that Fun_114_2 and Fun_114_3
            // patched in place are superseded by this push.
            Singleton<SpiritMode>.Instance.Infomaction = msg;
            // Fun_114_4 also writes NowFollow, from msg.id, after a successful follow reply.
            Singleton<SpiritMode>.Instance.NowFollow = msg.id;
            if(Singleton<SpiritMode>.Instance.NowFollow == 0)
            {
                SysSpiritSystemVo vo = BaseDataMgr.instance.GetDataById<SysSpiritSystemVo>((uint)msg.grade);
            }
            // When the view is closed, the new data is only stored in SpiritMode and nothing is
            // redrawn.
            if (Singleton<SpiritView>.Instance.IsOpened)
            {
                Singleton<SpiritMode>.Instance.UpdateAllSpirit();
            }
        }

        /// <summary>
        /// 小精灵训练的返回
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_114_2(INetData data)
        {
            Proto.ElfStarUpMsg_114_2 msg = new Proto.ElfStarUpMsg_114_2();
            msg.read(data.GetMemoryStream());
            // On failure, the error popup is skipped during automatic training, but
            // OnElfStarUpFailed runs either way.
            if (msg.code != 0)
            {
                if(!Singleton<SpiritView>.Instance.isAutoTrain)
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                Singleton<SpiritMode>.Instance.OnElfStarUpFailed();
            }
            else
            {
                // Patches only starExp, grade and star on the existing Infomaction instead of
                // replacing it.
                Singleton<SpiritMode>.Instance.Infomaction.starExp = msg.starExp;
                Singleton<SpiritMode>.Instance.Infomaction.grade = msg.grade;
                Singleton<SpiritMode>.Instance.Infomaction.star = msg.star;
                // With star 9, the train panel refreshes, and ChangeMessage shows kind 1 with
                // addExp when multi is nonzero. With star 10, the break panel opens and then its
                // info updates. With star above 10, the fields are stored but nothing is
                // refreshed.
                if (msg.star < 10)
                {
                    Singleton<SpiritMode>.Instance.UpdateTrainInfo();
                    if (msg.multi != 0)
                    {
                        Singleton<SpiritView>.Instance.ChangeMessage(1, msg.multi, msg.addExp);
                    }
                }
                else if (msg.star == 10)
                {
                    Singleton<SpiritView>.Instance.OpenBreak();
                    Singleton<SpiritMode>.Instance.UpdateBreakInfo();
                }
            }
        }

        /// <summary>
        /// 小精灵进阶的返回
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_114_3(INetData data)
        {
            Proto.ElfGradeUpMsg_114_3 msg = new Proto.ElfGradeUpMsg_114_3();
            msg.read(data.GetMemoryStream());
            // Unlike the training reply, the error is always shown here, even during automatic
            // training.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                Singleton<SpiritMode>.Instance.OnBreakFailed();
            }
            else
            {
                // Only grade and gradeExp change; star and starExp keep their current values.
                Singleton<SpiritMode>.Instance.Infomaction.grade = msg.grade;
                Singleton<SpiritMode>.Instance.Infomaction.gradeExp = msg.gradeExp;
                Singleton<SpiritMode>.Instance.UpdateBreakInfo();
                if(msg.multi!=0)
                {
                    // Kind 2 carries addBless, while the training reply uses kind 1 with addExp.
                    Singleton<SpiritView>.Instance.ChangeMessage(2, msg.multi, msg.addBless);
                }
            }
        }

        /// <summary>
        /// 跟随的返回
        /// </summary>
        /// <param name="data">Data.</param>
        private void Fun_114_4(INetData data)
        {
            Proto.ElfFollowMsg_114_4 msg = new Proto.ElfFollowMsg_114_4();
            msg.read(data.GetMemoryStream());
            // On failure, NowFollow keeps its old value and the buttons are not refreshed.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<SpiritMode>.Instance.NowFollow = msg.id;
                Singleton<SpiritView>.Instance.SetButton();
            }
        }

        /// <summary>
        /// 请求小精灵信息
        /// </summary>
        public void GetInfo()
        {
            // Sends the request without waiting; the answer arrives in Fun_114_1.
            MemoryStream stream = Proto.Module_114.write_114_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求训练
        /// </summary>
        public void TrainUp(bool AutoBuy)
        {
            // AutoBuy is passed straight into the request, and the outcome returns through
            // Fun_114_2.
            MemoryStream stream = Proto.Module_114.write_114_2(AutoBuy);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求进阶
        /// </summary>
        public void Break(bool AutoBuy)
        {
            // The outcome returns through Fun_114_3.
            MemoryStream stream = Proto.Module_114.write_114_3(AutoBuy);
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// 请求跟随
        /// </summary>
        public void Follow(uint id)
        {
            // NowFollow changes only when Fun_114_4 receives a zero code, not when this request is
            // sent.
            MemoryStream stream = Proto.Module_114.write_114_4(id);
            AppNet.gameNet.send(stream);
        }

        #endregion
    }
}
