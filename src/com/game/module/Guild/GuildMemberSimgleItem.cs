/*
 * Binds a guild member to a simpler list row under the child "xinxi", showing level, name,
 * position, job and VIP but no contribution or offline time. Init must run before SetMemberInfo:
 * it finds the children and wires two clicks, one on the whole row and one on a silk road help
 * button. SetMemberInfo picks the background, the text colours and whether the help button shows.
 * These depend on whether the member is the local player, whether they are online, and whether
 * they are asking for help. Both click handlers read the stored record, so a reused row acts on
 * its latest member.
 */
using UnityEngine;
using PCustomDataType;
using com.game.consts;
using com.game.vo;
using Assets.Scripts.com.game.module.SilkRoad;
using com.elrinia.bases.debug;
using Com.Game.Module.Manager;
using com.elrinia.bases.display.character;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.module.RoleReborn;

namespace Com.Game.Module.Guild
{
    public class GuildMemberSimgleItem
    {
        public GameObject guildMemberGameObejct;
        /// <summary>
        /// Record from the last SetMemberInfo call, read by both click handlers and by
        /// SetMemberPosition.
        /// </summary>
        private PGuildMember memberInfo;

        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UILabel labJob;
        private UISprite sprVip;

        private int index;
        private UISprite bgSprite;
        private GameObject goSilkRoad;
        private UIWidgetContainer goTotal;

        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/rolename");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/office");
            labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/job");
            sprVip = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "xinxi/vip");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "xinxi/bg");
            goSilkRoad = NGUITools.FindChild(guildMemberGameObejct, "xinxi/silkRoad");
            // The lambda reads memberInfo when clicked, not when attached, so it targets the
            // currently bound member. It asks SilkRoadControl for that member's info only if
            // SilkRoadMode allows helping.
            goSilkRoad.GetComponent<UIWidgetContainer>().onClick = (go)=> {
                if (Singleton<SilkRoadMode>.Instance.CanHelpAndTips(true))
                {
                    Singleton<SilkRoadControl>.Instance.GetInfo(memberInfo.id, 1);
                }
            };

            goTotal = NGUITools.FindInChild<UIWidgetContainer>(guildMemberGameObejct, "xinxi");
            goTotal.onClick = DetalOnClick;
        }

        /// <summary>
        /// Ignored for the local player's own row; any other member opens GuildRuleView with the
        /// stored record.
        /// </summary>
        private void DetalOnClick(GameObject go)
        {
            if (memberInfo.id != MeVo.instance.Id)
            {
                Singleton<GuildRuleView>.Instance.ShowWindow(memberInfo);
            }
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

            guildMemberGameObejct.SetActive(true);
            // Zero-padded to four digits, e.g. index 12 becomes item_0012.
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');

            // Own row: help button hidden and the highlight background and colour used, whatever
            // silkRoadsForHelp says.
            if (memberInfo.id == MeVo.instance.Id)
            {
                goSilkRoad.SetActive(false);
                bgSprite.spriteName = "liebiaodi3";

                labLevel.color = ColorConst.GUILD_MINE_COLOR;
                labName.color = ColorConst.GUILD_MINE_COLOR;
                labOffice.color = ColorConst.GUILD_MINE_COLOR;
                labJob.color = ColorConst.GUILD_MINE_COLOR;
            }
            else
            {
                // The help button shows only when the flag is exactly 1; any other value hides it.
                if (memberInfo.silkRoadsForHelp == 1)
                {
                    goSilkRoad.SetActive(true);
                }
                else
                {
                    goSilkRoad.SetActive(false);
                }
                // Even indexes use liebiaodi1 and odd ones liebiaodi2, for online and offline
                // members alike.
                bgSprite.spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
                // info is the same object as memberInfo here; a lastLogoutTime of 0 means online.
                if (info.lastLogoutTime == 0)
                {
                    labLevel.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labName.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labOffice.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                    labJob.color = ColorConst.GUILD_MEMBER_ONLINE_COLOR;
                }
                else
                {
                    labLevel.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labName.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labOffice.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                    labJob.color = ColorConst.GUILD_MEMBER_OFFLINE_COLOR;
                }
            }
        }
        /// <summary>
        /// Same rule as the full member row: only rows for roleId or the local player refresh,
        /// using the stored record's position.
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
