/*
 * Drives one row of the guild application list. Init caches the widgets and wires the reject,
 * accept and chat buttons. SetMemberInfo fills the row from an applicant record and its list
 * position. Reject and accept both check officer permission before sending a verify request
 * through GuildMode, and then ask GuildMemberView to refresh its applicant data.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.module.RoleReborn;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Guild
{
public class GuildApplyItem
{
    //--------会员列表
    public GameObject guildMemberGameObejct;
    /// <summary>
    /// Set by SetMemberInfo. Every click handler reads its id, so the row must be filled before any
    /// button is used.
    /// </summary>
    private PCustomDataType.PGuildApplyMember memberInfo;

    private UILabel labLevel;
    private UILabel labName;
    private UILabel labJob;
    private Button btnCancel;
    private UISprite vipLevel;

    private Button btnAccept;
    private Button btnChat;
    /// <summary>
    /// List position, used for the object name and the alternating background.
    /// </summary>
    private int index;
    //背景
    private UISprite bgSprite;


    public void Init(GameObject obj)
    {
        this.guildMemberGameObejct = obj;
        initView();
    }

    private void initView()
    {
        btnCancel = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_reject");
        btnAccept = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_accept");
        btnChat = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_chat");
        labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "level");
        vipLevel = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "vip");
        labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "fmlname");
        labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "job");
        bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "bg");

        btnCancel.onClick = CancelOnClick;
        btnAccept.onClick = AcceptOnClick;
        btnChat.onClick = ChatOnClick;
    }

    /// <summary>
    /// The index both names the object and stripes the row. For example, i = 5 gives "item_0005"
    /// with "liebiaodi2", and i = 4 gives "liebiaodi1".
    /// </summary>
    public void SetMemberInfo(PCustomDataType.PGuildApplyMember info, int i)
    {
        index = i;
        memberInfo = info;
        labLevel.text = RoleRebornMode.Instance.GetRebornAndLv(memberInfo.lvl);
        vipLevel.spriteName = UIUtils.GetVipSpriteName(memberInfo.vip);
        labName.text = memberInfo.name;
        labJob.text = Assets.Scripts.com.game.consts.PlayerConst.getJobNameById((Assets.Scripts.com.game.consts.PlayerConst.PlayerJobConst)memberInfo.job);
        guildMemberGameObejct.SetActive(true);
        guildMemberGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
        bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
    }

    /// <summary>
    /// Without permission, only a message is shown. With it, WaitingView opens, a reject (false) is
    /// sent, and the apply list refresh is requested in the same call.
    /// </summary>
    private void CancelOnClick(GameObject go)
    {
        if (GuildMode.Instance.CheckPermission())
        {
            WaitingView.Instance.OpenView();
            GuildMode.Instance.Verify(memberInfo.id, memberInfo.name, false);
            GuildMemberView.Instance.UpdateApplyInfo();
        }
        else
        {
            MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_100"));
        }
    }

    /// <summary>
    /// Same flow as rejecting, but passes true to Verify and shows a different message when
    /// permission is missing.
    /// </summary>
    private void AcceptOnClick(GameObject go)
    {
        if (GuildMode.Instance.CheckPermission())
        {
            WaitingView.Instance.OpenView();
            GuildMode.Instance.Verify(memberInfo.id, memberInfo.name, true);
            GuildMemberView.Instance.UpdateApplyInfo();
        }
        else
        {
            MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_200"));
        }
    }

    /// <summary>
    /// Requests the applicant's role data through ChatMode by id, with no permission check.
    /// </summary>
    private void ChatOnClick(GameObject go)
    {
        ChatMode.Instance.requestChatRoleInfo(memberInfo.id);
    }
}
}
