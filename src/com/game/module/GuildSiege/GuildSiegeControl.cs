/*
 * Bridges the guild siege network messages and GuildSiegeMode. Each incoming command id is bound
 * to a handler that reads a typed message from the packet's memory stream. The handler then passes
 * it on to GuildSiegeMode or shows a result or error text. The public send methods build request
 * streams through Module_113 and send them on AppNet.gameNet, while the listeners are registered
 * on AppNet.main. Replies to ranking, commit, siege info and union requests close the WaitingView,
 * so a caller that opened it before sending sees it dismissed when the answer arrives.
 */
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.elrinia.bases.display;
using Proto;
using Com.Game.Module.Waiting;

namespace com.game.module.GuildSiege
{
    public class GuildSiegeControl : BaseControl<GuildSiegeControl>
    {

        #region 协议注册
        /// <summary>
        /// Ten command ids, each bound to the handler whose name carries the same suffix. A command
        /// sent with no entry here gets no handler from this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(28929u, Func_113_1);
            AppNet.main.addCMD(28930u, Func_113_2);
            AppNet.main.addCMD(28931u, Func_113_3);
            AppNet.main.addCMD(28932u, Func_113_4);
            AppNet.main.addCMD(28933u, Func_113_5);
            AppNet.main.addCMD(28934u, Func_113_6);
            AppNet.main.addCMD(28935u, Func_113_7);
            AppNet.main.addCMD(28936u, Func_113_8);
            AppNet.main.addCMD(28937u, Func_113_9);
            AppNet.main.addCMD(28938u, Func_113_10);
        }

        //状态改变
        private void Func_113_1(INetData receiveData)
        {
            GuildSiegeStateMsg_113_1 msg = new GuildSiegeStateMsg_113_1();
            msg.read(receiveData.GetMemoryStream());

            // The state, time and siege guild are stored first. isShow maps to true only when it
            // equals 1, and any other value hides the entry.
            Singleton<GuildSiegeMode>.Instance.UpdateActState(msg.state, msg.time, msg.siegeGuild);
            //用来控制是否开启入口
            Singleton<GuildSiegeMode>.Instance.UpdateDisplayState(msg.isShow == 1);
        }

        //攻城积分排行榜
        private void Func_113_2(INetData data)
        {
            GuildSiegeCommitRankMsg_113_2 msg = new GuildSiegeCommitRankMsg_113_2();
            msg.read(data.GetMemoryStream());
            // Closes the waiting view before storing the rank data, so the spinner goes away even
            // if the model update throws.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<GuildSiegeMode>.Instance.UpdateCommitRankInfo(msg);
        }

        //贡献返回
        private void Func_113_3(INetData data)
        {
            GuildSiegeCommitMsg_113_3 msg = new GuildSiegeCommitMsg_113_3();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // Code 0 means success and shows a fixed message. Any other code is passed on to
            // ErrorCodeManager.
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildSiegeControl_100"));
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //攻城战信息更新
        private void Func_113_4(INetData data)
        {
            GuildSiegeSiegeInfoMsg_113_4 msg = new GuildSiegeSiegeInfoMsg_113_4();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<GuildSiegeMode>.Instance.UpdatSiegeInfo(msg);
        }

        //联盟公会返回
        private void Func_113_5(INetData data)
        {
            GuildSiegeUnionMsg_113_5 msg = new GuildSiegeUnionMsg_113_5();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                // The union data is stored only on code 0, so a failed request leaves the previous
                // union state unchanged.
                Singleton<GuildSiegeMode>.Instance.UpdatSiegeUnion(msg.union);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //攻城战地图信息
        private void Func_113_6(INetData data)
        {
            GuildSiegeMapInfoMsg_113_6 msg = new GuildSiegeMapInfoMsg_113_6();
            msg.read(data.GetMemoryStream());
            // The map and self info stored by these two handlers are what
            // GuildSiegeBattleView.ShowSiegeInfo needs before its panel is shown. These handlers
            // do not close the waiting view.
            Singleton<GuildSiegeMode>.Instance.UpdatSiegeMapInfo(msg);
        }

        //自身信息
        private void Func_113_7(INetData data)
        {
            GuildSiegeSelfInfoMsg_113_7 msg = new GuildSiegeSelfInfoMsg_113_7();
            msg.read(data.GetMemoryStream());
            Singleton<GuildSiegeMode>.Instance.UpdatSiegeSelfInfo(msg);
        }

        //请求领取材料
        public void Send113_8()
        {
            // Has no argument. The result comes back through Func_113_8.
            MemoryStream stream = Module_113.write_113_8();
            AppNet.gameNet.send(stream);
        }

        //领取返回
        private void Func_113_8(INetData data)
        {
            GuildSiegeGiveCollectMsg_113_8 msg = new GuildSiegeGiveCollectMsg_113_8();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The success text is filled with score, repu and hp in that order, so the
                // language entry's placeholders must follow the same order.
                string repu = string.Format(LanguageManager.GetWord("GuildSiegeControl_200"), msg.score, msg.repu, msg.hp);
                MessageManager.Show(repu);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //城内城外状态改变时更新数量
        private void Func_113_9(INetData data)
        {
            GuildSiegeCityCampNumMsg_113_9 msg = new GuildSiegeCityCampNumMsg_113_9();
            msg.read(data.GetMemoryStream());
            // Stores the attacker and defender counts that the battle view reads through
            // m_CampNum.
            Singleton<GuildSiegeMode>.Instance.UpdateCampNum(msg);
        }

        //击杀系统提示
        private void Func_113_10(INetData data)
        {
            GuildSiegeKillEnemyMsg_113_10 msg = new GuildSiegeKillEnemyMsg_113_10();
            msg.read(data.GetMemoryStream());
            string name = msg.name;
            string score = msg.score.ToString();
            // The kill notice formats the name and score into a language template and shows it.
            string repu = string.Format(LanguageManager.GetWord("GuildSiegeControl_300"), name, score);
            MessageManager.Show(repu);
        }

        #endregion

        #region 发送方法

        //同步活动状态
        public void GetActState()
        {
            // Each request method only serialises and sends. Results arrive later through the
            // matching Func_113 handler registered in NetListener.
            MemoryStream stream = Module_113.write_113_1();
            AppNet.gameNet.send(stream);
        }

        //攻击排行榜
        public void GetCommitRankList()
        {
            MemoryStream stream = Module_113.write_113_2();
            AppNet.gameNet.send(stream);
        }

        //请求贡献
        public void RequestCommit(uint num)
        {
            MemoryStream stream = Module_113.write_113_3(num);
            AppNet.gameNet.send(stream);
        }

        //同步活动所有城池信息
        public void GetSiegeInfo()
        {
            MemoryStream stream = Module_113.write_113_4();
            AppNet.gameNet.send(stream);
        }

        //请求和某公会结盟
        public void RequestUnion(uint guildId)
        {
            MemoryStream stream = Module_113.write_113_5(guildId);
            AppNet.gameNet.send(stream);
        }


        #endregion
    }
}
