/*
 * Sends equipment-slot refine requests to the server and handles the module 14 replies.
 * NetListener binds three handlers: the refine result, the pushed list of added luck rates, and
 * the upgrade-refine reply. Each reply is decoded into its message object, and the data goes to
 * the RefineMode singleton, which then raises an update so listeners can redraw. The refine result
 * also closes the waiting view and, on error, stops RefineView's automatic refining. A refine
 * result only writes its rate into the rate list if GetAddRateList has already loaded that list.
 */
using System.IO;
using com.game;
using com.game.Public.Message;
using com.game.utils;
using com.game.start;
using com.game.module.effect;
using com.net;
using com.net.interfaces;
using Proto;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineControl:BaseControl<RefineControl>
    {
        #region 协议处理

        /// <summary>
        /// Without these bindings the three replies are never decoded.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(Module_14.REFINE_RESULT_S_CMD, FUN_14_3);
            AppNet.main.addCMD(Module_14.ADD_RATE_INFO_PUSH_CMD, FUN_14_35);
            AppNet.main.addCMD(Module_14.REQUEST_UPGRADE_REFINE_CMD, FUN_14_46);
        }

        private void FUN_14_46(INetData data)
        {
            SmeltUpgradeRefineMsg_14_46 msg = new SmeltUpgradeRefineMsg_14_46();
            msg.read(data.GetMemoryStream());
            // A nonzero code is shown to the player as an error; on success nothing from this
            // reply is used here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        ///获取提升幸运值列表
        /// </summary>
        public void GetAddRateList()
        {
            MemoryStream stream = Module_14.write_14_35();
            AppNet.gameNet.send(stream);
        }

        void FUN_14_35(INetData receiveData)
        {
            SmeltRefineAddRateMsg_14_35 subMsg = new SmeltRefineAddRateMsg_14_35();
            subMsg.read(receiveData.GetMemoryStream());
            // The received list replaces the model's list, and the model then raises its
            // rate-update code.
            Singleton<RefineMode>.Instance.UpdateAddRateList(subMsg.list);
        }

        void FUN_14_3(INetData data)
        {
            // The waiting view is closed before decoding, so it closes on both the error path and
            // the success path.
            Singleton<WaitingView>.Instance.CloseView();
            SmeltRefineMsg_14_3 msg = new SmeltRefineMsg_14_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // Automatic refining is stopped before the error shows, so the view does not keep
                // refining after the server rejects a request.
                Singleton<RefineView>.Instance.StopAutoRefine();
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            byte state = msg.state;
            // State 1 plays the success effect at the vec offset; any other value shows the
            // failure message.
            if (state == 1)
            {
                //成功
                EffectMgr.Instance.CreateUIEffect("30002", vec);
            }
            else
            {
                //失败
                MessageManager.Show(LanguageManager.GetWord("RefineControl_100"));
            }
            // This step is skipped until the 14_35 push has filled the list. The slot's entry is
            // matched on key == pos, and a slot seen for the first time gets a new entry. Its val
            // is then overwritten with the returned rate.
            if (Singleton<RefineMode>.Instance.ListAddRate != null)
            {
                PKeyValue keyVal = Singleton<RefineMode>.Instance.ListAddRate.Find(o => o.key == msg.pos);
                if (keyVal == null)
                {
                    keyVal = new PKeyValue() { key = msg.pos };
                    Singleton<RefineMode>.Instance.ListAddRate.Add(keyVal);
                }
                keyVal.val = msg.addRate;
            }
            Singleton<RefineMode>.Instance.DataUpdate(RefineMode.RefineUpdate);
        }

        /// <summary>
        /// Offset for the success effect, 0.3 units up the Y axis.
        /// </summary>
        Vector3 vec = new Vector3(0f, 0.3f, 0f);
        #endregion
        /// <summary>
        /// 炼化请求
        /// </summary>
        /// <param name="pos">新增要强化的部位</param>
        public void Request14_3(byte pos, bool autoBuy, bool isUseMyjz, ushort luckyNum)
        {
            MemoryStream stream = Module_14.write_14_3(pos, autoBuy, isUseMyjz, luckyNum);
            AppNet.gameNet.send(stream);
        }

        public void Request14_46(byte pos, bool autoBuy)
        {
            MemoryStream stream = Module_14.write_14_46(pos, autoBuy);
            AppNet.gameNet.send(stream);
        }

    }
}
