/*
 * Fills one guild-member row in the member list used for granting boxes. Init caches the row's
 * widgets and wires the grant button; SetMemberInfo then writes the member's level, name,
 * position, VIP sprite and devotion values. The grant button is enabled only when
 * GuildMode.CheckPresident returns true. A click sends PresentGiftBox with the member's id and
 * opens the waiting view.
 */
using UnityEngine;
using PCustomDataType;
using Proto;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Manager;
using com.game.module.RoleReborn;

namespace Com.Game.Module.Guild
{
    /** 勋章成员 */
    public class GuildBoxItem
    {
        public GameObject guildMemberGameObejct;
        /// <summary>
        /// Set by SetMemberInfo; PresentOnClick reads its id, so a row must be filled before its
        /// button can be used.
        /// </summary>
        private PGuildMember memberInfo;

        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UISprite sprVip;
        private UILabel labHisContri;
        private UILabel labContri;
        private Button btnPresent;
        private int index;
        private UISprite bgSprite;

        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "fmlname");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "office");
            labContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "contri");
            labHisContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "hiscontri");

            sprVip = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "vip");
            btnPresent = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_grant");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "bg");

            btnPresent.onClick = PresentOnClick;
        }

        public void SetMemberInfo(PGuildMember info, int i)
        {
            index = i;
            memberInfo = info;

            // The level text comes from RoleRebornMode, which turns the raw level into its
            // reborn-and-level display.
            labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(memberInfo.lvl);
            labName.text = memberInfo.name;
            // The raw position number is cast to GuildPosition before GuildMode turns it into
            // display text.
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
            sprVip.spriteName = UIUtils.GetVipSpriteName(memberInfo.vip);
            labContri.text = memberInfo.devotion.ToString();
            labHisContri.text = memberInfo.totalDevotion.ToString();
            guildMemberGameObejct.SetActive(true);

            // Re-evaluated on every fill, so the button reflects the current player's rights when
            // the row is refreshed.
            btnPresent.isEnabled = Singleton<GuildMode>.Instance.CheckPresident();
            // Index 5 gives "item_0005", so names sort in list order.
            guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            // Rows alternate backgrounds by index parity: index 0 uses liebiaodi1 and index 1 uses
            // liebiaodi2.
            bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
        }

        //赠送勋章
        private void PresentOnClick(GameObject go)
        {
            Singleton<GuildMode>.Instance.PresentGiftBox(memberInfo.id);
            Singleton<Waiting.WaitingView>.Instance.OpenView();
        }
    }
}
