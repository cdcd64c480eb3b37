/*
 * Binds one row of a guild siege contribution ranking list to its widgets. Init must run first: it
 * keeps the row's GameObject and finds four labels and a background sprite among its children by
 * name. SetInfo then shows the row and fills it from a PGuildSiegeCommitRank.
 */
using Proto;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.GuildSiege
{
    class RankVo
    {
        public UILabel labelRank;
        public UILabel labelGuildName;
        public UILabel labelCommitNum;
        public UILabel labelCommitValue;

        private UISprite bg;

        public GameObject Go { get; private set; }

        public void Init(GameObject go)
        {
            this.Go = go;
            this.labelRank = NGUITools.FindInChild<UILabel>(go, "lab_rank");
            this.labelGuildName = NGUITools.FindInChild<UILabel>(go, "lab_name");
            this.labelCommitNum = NGUITools.FindInChild<UILabel>(go, "lab_count");
            this.labelCommitValue = NGUITools.FindInChild<UILabel>(go, "lab_value");
            this.bg = NGUITools.FindInChild<UISprite>(go, "bg");
        }

        internal void SetInfo(PGuildSiegeCommitRank vo)
        {
            this.Go.SetActive(true);
            // A position of zero shows the localized word "GuildSiegeView_1900" instead of the
            // digit 0. Any other position is printed as its number.
            this.labelRank.text = (vo.pos == 0)
                ? LanguageManager.GetWord("GuildSiegeView_1900")
                : vo.pos.ToString();
            this.labelGuildName.text = vo.guildName;
            this.labelCommitNum.text = vo.num.ToString();
            this.labelCommitValue.text = vo.score.ToString();

            // The "bg" child is optional, so FindInChild can leave this null. Rows then only skip
            // the striping.
            if (this.bg != null)
            {
                // Rows alternate their background by parity: position 3 uses "liebiaodi1" and
                // position 4 uses "liebiaodi2".
                this.bg.spriteName = vo.pos % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
            }
        }

    }
}
