/*
 * Fills one guild row in the guild-join list and tracks whether it is the selected row. Init hides
 * the row, caches its labels and routes clicks to GuildJoinView.SelectGuildItem with this row's
 * guild. SetGuildInfo hides the row for null, or fills it and looks up the member cap for the
 * guild's level. SetSelectItem and SetBgSprite switch the background between a highlight and
 * alternating stripes.
 */
using UnityEngine;
using PCustomDataType;
using Proto;

using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.consts;

namespace Com.Game.Module.Guild
{
    /** 帮派其中一条目 */
    public class GuildItem
    {
        public GameObject guildGameObejct;
        public PGuildBase guildInfo;

        private UILabel labName;
        private UILabel labGuildId;
        private UILabel labNum;
        private UILabel labOwner;
        private UILabel labLevel;
        private UISprite bgSprite;


        private int index;
        /// <summary>
        /// Stays 0 until SetSelectItem first runs on an active row.
        /// </summary>
        private uint selectId;

        public void Init(GameObject obj)
        {
            guildGameObejct = obj;
            // In the code shown, the row becomes visible only through a non-null SetGuildInfo.
            guildGameObejct.SetActive(false);
            initView();

            guildGameObejct.GetComponent<UIWidgetContainer>().onClick = SelfOnClick;
        }

        private void initView()
        {
            labName = NGUITools.FindInChild<UILabel>(guildGameObejct, "fmlname");
            labGuildId = NGUITools.FindInChild<UILabel>(guildGameObejct, "guildid");
            labNum = NGUITools.FindInChild<UILabel>(guildGameObejct, "num");
            labLevel = NGUITools.FindInChild<UILabel>(guildGameObejct, "level");
            labOwner = NGUITools.FindInChild<UILabel>(guildGameObejct, "owner");
            bgSprite = NGUITools.FindInChild<UISprite>(guildGameObejct, "bg");
        }

        private void SelfOnClick(GameObject go)
        {
            Singleton<GuildJoinView>.Instance.SelectGuildItem(guildInfo);
        }

        public void SetGuildInfo(PGuildBase info, int i)
        {
            guildInfo = info;
            index = i;
            if (guildInfo == null)
            {
                // A null guild hides the row and skips SetBgSprite, which would otherwise read
                // guildInfo.id.
                guildGameObejct.SetActive(false);
                return;
            }

            labName.text = guildInfo.name;
            labGuildId.text = guildInfo.id.ToString();
            // The guild-level table entry keyed by lvl supplies max_member, e.g. memberNum 12 and
            // max_member 30 give "12/30".
            SysGuildLevelVo glVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>((uint)guildInfo.lvl);
            labNum.text = guildInfo.memberNum + "/" + glVo.max_member;
            labOwner.text = guildInfo.ownerName;
            labLevel.text = guildInfo.lvl.ToString();
            guildGameObejct.SetActive(true);

            guildGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');

            SetBgSprite();
        }

        public void SetSelectItem(uint selectId)
        {
            // Inactive rows ignore selection; since only a non-null fill activates a row, this
            // also keeps guildInfo non-null for SetBgSprite.
            if (!guildGameObejct.activeInHierarchy)
            {
                return;
            }
            this.selectId = selectId;
            SetBgSprite();
        }

        private void SetBgSprite()
        {
            // The selected guild uses liebiaodi3; the others alternate, with even indexes on
            // liebiaodi1 and odd indexes on liebiaodi2.
            if (selectId == guildInfo.id)
            {
                bgSprite.spriteName = "liebiaodi3";
            }
            else
            {
                bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }

    }
}
