/*
 * Sends the equipment appraisal, appraisal-info and appraisal-save requests to the game server and
 * handles the three replies registered in NetListener. Each request method builds a stream with
 * Module_14 and sends it through gameNet. Each reply handler closes the waiting view and reads its
 * message from the stream. The appraise and save handlers pass the data to IdentifyMode on code 0
 * and otherwise show the code through ErrorCodeManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.Task;
using com.game.manager;
using Proto;
using com.net;
using com.net.debug;
using com.net.interfaces;
using com.game.consts;
using com.game.module.Bag;
using PCustomDataType;
using com.game.module.test;
using com.game.module.map;
using Com.Game.Module.Waiting;
using com.game.module.Identify;
using com.game.module.Constellation;
using com.game.module.effect;
using game.module.Alchemy.Reborn;

namespace Assets.Scripts.com.game.module.Identify
{
    /**
     * 炼器Net层
     * 
     */

    class IdentifyControl : BaseControl<IdentifyControl>
    {
        protected override void NetListener()
        {
            // Each command number equals module 14 times 256 plus the message number, e.g. 3604 =
            // 14*256+20 for SmeltAppraiseMsg_14_20, which answers the write_14_20 request sent by
            // Identify.
            global::com.game.AppNet.main.addCMD(3604u, this.OnIdentify);
            global::com.game.AppNet.main.addCMD(3617u, this.OnAppraiseInfo);
            global::com.game.AppNet.main.addCMD(3618u, this.OnAppraiseSave);
        }
        private void OnIdentify(INetData data)
        {
            // The waiting view is closed before the code is checked, so it also closes on an error
            // reply.
            Singleton<WaitingView>.Instance.CloseView();
            SmeltAppraiseMsg_14_20 msg = new SmeltAppraiseMsg_14_20();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ConstellationMode>.Instance.SetRedTips();
                // In the first view type the IdentifyMode.onIdentify call is passed as the
                // callback of UI effect "30002". In other types the appraisal list is updated at
                // once.
                if (Singleton<IdentifyView>.Instance.identifyViewType == IdentifyView.IdentifyViewType.first)
                {
                    EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, delegate() 
                    {
                        Singleton<IdentifyMode>.Instance.onIdentify(msg.equipId);
                    }, true, null, false, false, false, false, true, false);
                }
                else
                {
                    // The single result is wrapped in a one-item list so it goes through the same
                    // UpdateAppraiseInfo path as the full info reply.
                    List<PEquipAppraiseList> list = new List<PEquipAppraiseList>();
                    PEquipAppraiseList bean = new PEquipAppraiseList();
                    bean.id = msg.equipId;
                    bean.attr = msg.appraiseAttr;
                    list.Add(bean);
                    Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(list);
                }
                Singleton<RebornMode>.Instance.SetRedTips();
                // The newbie step is logged on every successful appraisal, not just the first.
                StatisLog.SendNewbieStep(10400);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        private void OnAppraiseInfo(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltAppraiseInfoMsg_14_33 msg = new SmeltAppraiseInfoMsg_14_33();
            msg.read(data.GetMemoryStream());
            // This reply carries no result code, so the list is always passed on.
            Singleton<IdentifyMode>.Instance.UpdateAppraiseInfo(msg.list);
        }
        private void OnAppraiseSave(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            SmeltAppraiseSaveMsg_14_34 msg = new SmeltAppraiseSaveMsg_14_34();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<IdentifyMode>.Instance.UpdateAppraiseSave(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /*
         * 鉴定
         *
         **/
        public void Identify(byte repos, uint equipId, bool isAutoBuy, byte time = 1)
        {
            // repos and equipId name the item to appraise; time defaults to 1.
            MemoryStream stream = Module_14.write_14_20(repos, equipId, isAutoBuy, time);
            global::com.game.AppNet.gameNet.send(stream);
        }
        /*
         * 鉴定
         *
         **/
        public void Identify(PGoods goods, bool isAutoBuy, byte time = 1)
        {
            // Takes the repository from GetGoodsRepos and the id from the goods, so goods must not
            // be null.
            MemoryStream stream = Module_14.write_14_20(goods.GetGoodsRepos(), goods.id, isAutoBuy, time);
            global::com.game.AppNet.gameNet.send(stream);
        }

        /*
         * 鉴定请求
         *
         **/
        public void AppraiseInfo()
        {
            MemoryStream stream = Module_14.write_14_33();
            global::com.game.AppNet.gameNet.send(stream);
        }

        /*
         * 存储请求
         *
         **/
        public void AppraiseSave(byte repos, uint equipId, byte index = 1)
        {
            // index defaults to 1 and is sent as given.
            MemoryStream stream = Module_14.write_14_34(repos, equipId, index);
            global::com.game.AppNet.gameNet.send(stream);
        }
        /*
         * 存储请求
         *
         **/
        public void AppraiseSave(PGoods equip, byte index = 1)
        {
            MemoryStream stream = Module_14.write_14_34(equip.GetGoodsRepos(), equip.id, index);
            global::com.game.AppNet.gameNet.send(stream);
        }
    }
}
