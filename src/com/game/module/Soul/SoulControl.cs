/*
 * Handles module 81 soul traffic between the client and the game server. NetListener first
 * initializes SoulMode's config. It then binds command ids 20737 to 20751 to Fun_81_1 through
 * Fun_81_15 in matching order. Each requestN builds its packet with Module_81 and sends it on
 * AppNet.gameNet. Each Fun_81_N handler parses its message and, on a nonzero code, shows the error
 * through ErrorCodeManager. On success it updates SoulMode or shows a localized message. Some
 * requests save arguments in fields so that the later response can use them, and a newer request
 * of the same kind overwrites them.
 */
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Soul
{
    /// <summary>
    /// 英灵控制
    /// </summary>
    class SoulControl : BaseControl<SoulControl>
    {
        /// <summary>
        /// Set by request3 and read by Fun_81_3 to choose the success message. 1 and 2 each show a
        /// message, and other values show none.
        /// </summary>
        private int curOperateType;
        /// <summary>
        /// Source repository of the latest request3. Fun_81_3 refreshes it when the move fails.
        /// </summary>
        private byte fromRepos;
        /// <summary>
        /// Holds reposB from the latest request4 or request14.
        /// </summary>
        private byte fromRepos1;

        #region  网络监听

        protected override void NetListener()
        {
            Singleton<SoulMode>.Instance.InitConfig();
            AppNet.main.addCMD(20737u, new com.net.NetMsgCallback(Fun_81_1));
            AppNet.main.addCMD(20738u, new com.net.NetMsgCallback(Fun_81_2));
            AppNet.main.addCMD(20739u, new com.net.NetMsgCallback(Fun_81_3));
            AppNet.main.addCMD(20740u, new com.net.NetMsgCallback(Fun_81_4));
            AppNet.main.addCMD(20741u, new com.net.NetMsgCallback(Fun_81_5));
            AppNet.main.addCMD(20742u, new com.net.NetMsgCallback(Fun_81_6));
            AppNet.main.addCMD(20743u, new com.net.NetMsgCallback(Fun_81_7));
            AppNet.main.addCMD(20744u, new com.net.NetMsgCallback(Fun_81_8));
            AppNet.main.addCMD(20745u, new com.net.NetMsgCallback(Fun_81_9));
            AppNet.main.addCMD(20746u, new com.net.NetMsgCallback(Fun_81_10));
            AppNet.main.addCMD(20747u, new com.net.NetMsgCallback(Fun_81_11));
            AppNet.main.addCMD(20748u, new com.net.NetMsgCallback(Fun_81_12));
            AppNet.main.addCMD(20749u, new com.net.NetMsgCallback(Fun_81_13));
            AppNet.main.addCMD(20750u, new com.net.NetMsgCallback(Fun_81_14));
            AppNet.main.addCMD(20751u, new com.net.NetMsgCallback(Fun_81_15));
        }

        //吞噬英灵
        public void request15(byte repos, uint id, List<uint> list)
        {
            // Sends the chosen repository, the target id and the list of soul ids in one batch eat
            // packet.
            var buff = Module_81.write_81_15(repos, id, list);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_15(com.net.interfaces.INetData data)
        {
            var msg = new SoulBatchEatMsg_81_15();
            msg.read(data.GetMemoryStream());

            // The eat view callback and the list re-sort run before the code is checked, so both
            // happen whether the batch eat succeeded or failed.
            Singleton<SoulEatView>.Instance.OnEatCallBack();

            Singleton<SoulMode>.Instance.UpdateSoluListSort();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }


        /// <summary>
        /// 请求获取英灵信息
        /// </summary>
        public void request1(byte repos)
        {
            var buff = Module_81.write_81_1(repos);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_1(com.net.interfaces.INetData data)
        {
            var msg = new SoulInfoMsg_81_1();
            msg.read(data.GetMemoryStream());

            // A full info message updates both the soul list and the main soul info.
            Singleton<SoulMode>.Instance.UpdateSoulList(msg);
            Singleton<SoulMode>.Instance.UpdateMainSoulInfo(msg);
        }

        private void Fun_81_2(com.net.interfaces.INetData data)
        {
            var msg = new SoulDeleteMsg_81_2();
            msg.read(data.GetMemoryStream());

            Singleton<SoulMode>.Instance.RemoveSoul(msg);
        }
        /// <summary>
        /// 请求移动英灵位置
        /// </summary>
        public void request3(byte fromRepos, uint id, byte toRepos, ushort pos, int operateType = 0)
        {
            // These values are saved for Fun_81_3. If a second move is sent before the first reply
            // arrives, the reply to the first move uses the second move's values.
            curOperateType = operateType;
            this.fromRepos = fromRepos;
            var buff = Module_81.write_81_3(fromRepos, id, toRepos, pos);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_3(com.net.interfaces.INetData data)
        {
            var msg = new SoulMoveMsg_81_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // On failure, SoulMode gets a UPDATE_1 refresh for the saved source repository,
                // and then the error is shown.
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, fromRepos);
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                if (curOperateType == 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulControl_200"));
                }
                else if (curOperateType == 2)
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulControl_300"));
                }
            }
        }
        /// <summary>
        /// 请求吞噬消耗英灵
        /// </summary>
        public void request4(byte reposA, uint ida, byte reposB, uint idb)
        {
            fromRepos1 = reposB;
            var buff = Module_81.write_81_4(reposA, ida, reposB, idb);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_4(com.net.interfaces.INetData data)
        {
            var msg = new SoulEateMsg_81_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Singleton<SoulMode>.Instance.UpdateSoluListSort();
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, (byte)0);
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
		}
        /// <summary>
        /// 请求一键吞噬
        /// </summary>
        public void request5(uint id, byte autoEatType)
        {
            // One-key eat always sends repository 0 with the given id and auto-eat type.
            var buff = Module_81.write_81_5(0, id, autoEatType);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_5(com.net.interfaces.INetData data)
        {
            var msg = new SoulOneKeyEateMsg_81_5();
            msg.read(data.GetMemoryStream());
			if (msg.code != 0)
            {
                Singleton<SoulMode>.Instance.UpdateSoluListSort();
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// 请求寻找英灵，获取狩猎信息
        /// </summary>
        public void request6()
        {
            var buff = Module_81.write_81_6();
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_6(com.net.interfaces.INetData data)
        {
            var msg = new SoulHuntMsg_81_6();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the code is checked, so it is dismissed on both
            // success and failure. A failed hunt also stops SoulMode's auto mode.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                Singleton<SoulMode>.Instance.StopAuto();
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("SoulControl_400"));
        }

        public void request7(uint soulId)
        {
            var buff = Module_81.write_81_7(soulId);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_7(com.net.interfaces.INetData data)
        {
            var msg = new SoulExchangeMsg_81_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Exchange success only shows a localized message. No SoulMode state is changed here.
            MessageManager.Show(LanguageManager.GetWord("SoulControl_100"));
        }

        private void Fun_81_8(com.net.interfaces.INetData data)
        {
            var msg = new SoulCrystalInfoMsg_81_8();
            msg.read(data.GetMemoryStream());

            // Pushes the crystal count from the server into SoulMode.
            Singleton<SoulMode>.Instance.UpdateSoulCrystal(msg.num);
        }

        private void Fun_81_9(com.net.interfaces.INetData data)
        {
            var msg = new SoulChipInfoMsg_81_9();
            msg.read(data.GetMemoryStream());

            // Pushes the chip count into SoulMode.
            Singleton<SoulMode>.Instance.UpdateSoulChip(msg.num);
        }

        private void Fun_81_10(com.net.interfaces.INetData data)
        {
            var msg = new SoulMonsterMsg_81_10();
            msg.read(data.GetMemoryStream());
            // Stores both the monster id and the full message for the current hunt.
            Singleton<SoulMode>.Instance.UpdateSoulMonsterId(msg.id);
            Singleton<SoulMode>.Instance.UpdateNowHuntMonster(msg);
        }
        /// <summary>
        /// 一键狩猎
        /// </summary>
        public void request11(byte autoEatType)
        {
            var buff = Module_81.write_81_11(autoEatType);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_11(com.net.interfaces.INetData data)
        {
            var msg = new SoulOneKeyHuntMsg_81_11();
            msg.read(data.GetMemoryStream());
            // Like the single hunt, this closes the waiting view first.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            var eatSoul = BaseDataMgr.instance.GetDataById<SysSoul>(msg.soulId);
            // A gain message is shown only when the soul config exists for msg.soulId and the
            // experience is positive. It is formatted with the soul's name and the experience
            // amount.
            if (eatSoul != null && msg.eatExp > 0)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("SoulControl_500"), eatSoul.name, msg.eatExp));
            }
        }
        /// <summary>
        /// 请求捕获
        /// </summary>
        public void request12()
        {
            var buff = Module_81.write_81_12();
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_12(com.net.interfaces.INetData data)
        {
            var msg = new SoulCatchMsg_81_12();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Reached only with code 0, because failures return above. Success calls
            // SoulMode.Updatebuhuo.
            if (msg.code == 0)
            {
                Singleton<SoulMode>.Instance.Updatebuhuo();
            }
        }

        private void Fun_81_13(com.net.interfaces.INetData data)
        {
            var msg = new SoulCatchTimesMsg_81_13();
            msg.read(data.GetMemoryStream());

            // Passes the whole catch-times message to SoulMode.
            Singleton<SoulMode>.Instance.UpdateCatchTimes(msg);
        }
        /// <summary>
        /// 请求英灵合成
        /// </summary>
        public void request14(byte reposA, uint ida, byte reposB, uint idb)
        {
            fromRepos1 = reposB;
            var buff = Module_81.write_81_14(reposA, ida, reposB, idb);
            AppNet.gameNet.send(buff);
        }

        private void Fun_81_14(com.net.interfaces.INetData data)
        {
            var msg = new SoulCombineMsg_81_14();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // A failed combine refreshes repository 0 with UPDATE_1 before the error is shown.
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, (byte)0);
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        #endregion
    }
}
