/*
 * Fills one row of the personal slay ranking. Init looks up the row's labels and background, and
 * SetInfo writes name, rank, damage and guild position into them.
 */
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Guild;

namespace com.game.module.GuildSlay
{
    class GuildSlayPersonalRankItem : SimpleView
    {
        UILabel lab_guildName;
        UILabel lab_num;
        UILabel lab_job;
        UILabel lab_damage;

        UISprite back;

        PCustomDataType.PGuildSlayPersonalRank rankVO;

        protected override void Init()
        {
            lab_guildName = FindInChild<UILabel>("name");
            lab_num = FindInChild<UILabel>("num");
            lab_job = FindInChild<UILabel>("job");
            lab_damage = FindInChild<UILabel>("damage");
            back = view.GetComponent<UISprite>();
        }

        public void SetInfo(PCustomDataType.PGuildSlayPersonalRank vo)
        {
            rankVO = vo;
            lab_guildName.text = vo.name;
            lab_num.text = vo.rank.ToString();
            // A zero-padded name from rank minus one (rank 3 gives "00002") makes the row names
            // sort alphabetically in rank order.
            view.name = (vo.rank - 1).ToString().PadLeft(5, '0');
            // Even and odd ranks get different backgrounds, so adjacent rows alternate.
            back.spriteName = vo.rank%2 == 0 ? "liebiaodi2" : "liebiaodi1";

            lab_damage.text = vo.damage.ToString();
            lab_job.text =
                Singleton<GuildMode>.Instance.GetPositionStr((Com.Game.Module.Guild.GuildPosition) vo.guildPos);
        }
    }
}
