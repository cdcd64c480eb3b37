/*
 * Binds one guild member record to a reusable list row and handles clicks on it. Init must run
 * first: it looks up the row's labels, sprites and buttons by child path and wires the row and
 * delete-tag clicks. SetMemberInfo then fills every field from a PGuildMember and picks the
 * background and text colour by whether the row is the local player, online or offline. It
 * finishes by refreshing the delete tag. The click handlers read the stored record, so a row
 * reused for another member acts on whoever was bound last.
 */
using UnityEngine;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using com.elrinia.bases.debug;
using com.game.consts;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using com.elrinia.bases.display.character;
using com.game;
using com.game.utils;
using com.game.module.test;
using com.game.module.RoleReborn;
using com.game.module.SystemData;

namespace Com.Game.Module.Guild
{
    public class GuildMemberItem
    {
        /// <summary>
        /// Root of the row; Init stores it, and every child lookup and the rename in SetMemberInfo
        /// work from it.
        /// </summary>
        public GameObject guildMemberGameObejct;
        /// <summary>
        /// Record bound by the last SetMemberInfo call; the click handlers, ShowDelTag and
        /// SetMemberPosition all read it, so none of them should run before a member is bound.
        /// </summary>
        private PGuildMember memberInfo;

        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UISprite sprVip;

        private UIWidgetContainer btnMember;

        private UILabel labOffline;
        private UILabel labJob;
        private UILabel labHisContri;
        private UILabel labContri;
        /// <summary>
        /// Row position from SetMemberInfo; its parity picks the striped background and it is
        /// zero-padded into the object's name.
        /// </summary>
        private int index;
        private UISprite bgSprite;
        private GameObject delTag;

        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        /// <summary>
        /// The row prefab must contain these children; the delete-tag and row click handlers are
        /// attached here once and read memberInfo only when clicked.
        /// </summary>
        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "rolename");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "office");
            labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "job");
            labOffline = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "offtime");
            labContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "contri");
            labHisContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "hiscontri");
            sprVip = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "vip");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "bg");
            btnMember = guildMemberGameObejct.GetComponent<UIWidgetContainer>();
            delTag = NGUITools.FindChild(guildMemberGameObejct, "del");


            delTag.GetComponent<Button>().onClick = DelOnClick;
            btnMember.onClick = MemberOnClick;
        }

        public void SetMemberInfo(PGuildMember info, int i)
        {
            index = i;
            memberInfo = info;
            labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(memberInfo.lvl);
            labName.text = memberInfo.name;
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);

            labJob.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)memberInfo.job);
            sprVip.spriteName = UIUtils.GetVipSpriteName(memberInfo.vip);
            // GetOfflineInfo reads memberInfo, so it has to run after the assignment above.
            labOffline.text = GetOfflineInfo();
            labContri.text = memberInfo.devotion.ToString();
            labHisContri.text = memberInfo.totalDevotion.ToString();

            guildMemberGameObejct.SetActive(true);
            // Zero-padded to four digits, e.g. index 7 gives item_0007, so for indexes below 10000
            // the names compare in index order as strings.
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            // Default stripe: even indexes use liebiaodi1, odd ones liebiaodi2; the branches below
            // may replace it.
            bgSprite.spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
            // The local player's row is matched by id and gets a third background and the mine
            // colour on every label, whatever its online state.
            if (memberInfo.id == MeVo.instance.Id)
            {
                bgSprite.spriteName = "liebiaodi3";

                labLevel.color = ColorConst.GUILD_MINE_COLOR;
                labName.color = ColorConst.GUILD_MINE_COLOR;
                labOffice.color = ColorConst.GUILD_MINE_COLOR;
                labJob.color = ColorConst.GUILD_MINE_COLOR;
                labContri.color = ColorConst.GUILD_MINE_COLOR;
                labOffline.color = ColorConst.GUILD_MINE_COLOR;
                labHisContri.color = ColorConst.GUILD_MINE_COLOR;
            }
            else
            {
                // A lastLogoutTime of 0 means online, the same test GetOfflineInfo uses to choose
                // the online text.
                if (memberInfo.lastLogoutTime == 0)
                {
                    bgSprite.spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";

                    labLevel.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labName.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labOffice.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labJob.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labContri.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labOffline.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labHisContri.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                }
                else
                {
                    bgSprite.spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";

                    labLevel.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labName.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labOffice.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labJob.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labContri.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labOffline.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labHisContri.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                }
            }
            // Runs last so the delete tag matches the position of the member just bound.
            ShowDelTag();
        }

        /// <summary>
        /// Shows the delete tag only while GuildMemberView is in batch mode and the member is a
        /// Trainee or NormalMember, so higher positions never get a delete tag on this row. It
        /// reads only the stored record and the view's current flag, so calling it again refreshes
        /// the tag without rebinding.
        /// </summary>
        public void ShowDelTag()
        {
            if (delTag != null)
            {
                GuildPosition position = (GuildPosition)memberInfo.position;
                delTag.SetActive(
                    Singleton<GuildMemberView>.Instance.IsBatchMode && 
                   (position == GuildPosition.Trainee || position == GuildPosition.NormalMember));
            }
        }



        /// <summary>
        /// Clicking the local player's own row does nothing; any other member's record is passed to
        /// GuildRuleView.
        /// </summary>
        private void MemberOnClick(GameObject go)
        {
            if (memberInfo.id != MeVo.instance.Id)
            {
                Singleton<GuildRuleView>.Instance.ShowWindow(memberInfo);
            }
        }

        /// <summary>
        /// Asks for confirmation with the member's name coloured into the localized text; only on
        /// confirm does it open the waiting view and send ManageGuild(3, id, 0) for the bound
        /// member.
        /// </summary>
        private void DelOnClick(GameObject go)
        {
            string tip = string.Format(LanguageManager.GetWord("GuildMemberItem_500"), ColorUtils.GetColorText("[0ea4cf]", memberInfo.name));
            ConfirmMgr.Instance.ShowCommonAlert2(tip, "DelGuildDepotItem", delegate
            {
                Singleton<Waiting.WaitingView>.Instance.OpenView();
                Singleton<GuildMode>.Instance.ManageGuild(3, memberInfo.id, 0);
            });
        }


        /// <summary>
        /// 在线显示 下线 不足1小时 显示 xx分钟前; 大于等一1小时 小于一天显示 xx小时前; 超过1天 显示 xx天前 (最久只显示3天)
        /// </summary>
        private string GetOfflineInfo()
        {
            // Online members (lastLogoutTime 0) get the fixed online text and skip the arithmetic.
            if (memberInfo.lastLogoutTime == 0)
            {
                return LanguageManager.GetWord("GuildMemberItem_100");
            }
            // Seconds since logout, measured against server time rather than the local clock.
            int second = (int)(ServerTime.Instance.Timestamp - memberInfo.lastLogoutTime);
            // One day or more shows whole days capped at 3: 90000 s gives 1, and 400000 s gives 4,
            // which is capped to 3.
            if (second >= 24 * 3600)
            {
                int day = second / (24 * 3600);
                day = Mathf.Min(3, day);
                return day + LanguageManager.GetWord("GuildMemberItem_200");
            }

            // Over an hour shows whole hours, e.g. 7200 s gives 2.
            if (second > 3600)
            {
                return (second / 3600) + LanguageManager.GetWord("GuildMemberItem_300");
            }

            // Below that, whole minutes with a floor of 1, so 30 s shows 1 rather than 0, and a
            // negative difference also shows 1.
            int minutes = second / 60;
            minutes = Mathf.Max(1, minutes);
            return minutes + LanguageManager.GetWord("GuildMemberItem_400");
        }

        /// <summary>
        /// Refreshes the office label only when this row belongs to roleId or to the local player;
        /// the text is taken from the stored record's position.
        /// </summary>
        public void SetMemberPosition(ulong roleId, byte pos)
        {
            if (memberInfo.id != roleId && memberInfo.id != MeVo.instance.Id)
            {
                return;
            }
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
        }
    }
}
