using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.TopList
{
    /// <summary>
    /// Ranking protocol, module 20: a page of a ranking (20_1) goes to RankMode under its type,
    /// where TopListView's rank panels take it.
    /// </summary>
    public class RankControl : BaseControl<RankControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(5121, Fun_20_1);
        }

        void Fun_20_1(INetData data)
        {
            RankInfoMsg_20_1 msg = new RankInfoMsg_20_1();
            msg.read(data.GetMemoryStream());
            RankInfoMsg_20_1 old = Singleton<RankMode>.Instance.GetRankInfo(msg.type);
            // Later pages add their rows to the pages already shown.
            if (old != null && msg.page > 1)
            {
                old.info.AddRange(msg.info);
                old.page = msg.page;
                old.pageSum = msg.pageSum;
                old.pos = msg.pos;
                msg = old;
            }
            Singleton<RankMode>.Instance.SetRankInfo(msg.type, msg);
        }

        public void RequestRank(ushort type, ushort page)
        {
            AppNet.gameNet.send(Module_20.write_20_1(type, page));
        }
    }
}
