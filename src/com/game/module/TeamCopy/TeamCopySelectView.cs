#region Header
/**
 * 名字：关卡大厅-好友列表界面
 * 日期：2017.2.13
 **/
#endregion

using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using Com.Game.Module.Guild;
using Proto;
using Com.Game.Module.Manager;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.vo;
using com.game.data;
using PCustomDataType;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// Popup for inviting players into a team copy, with a friends tab and a guild-members tab.
    /// Each tab keeps a pool of rows: the template row found in Init plus clones. A refresh fetches
    /// data, drops players below the team map's level, clones the template until there are enough
    /// rows, fills them and hides the extras. Opening the view turns on the friends tab and
    /// requests invitable friends from TeamCopyMode, and the reply (update code 8) refills
    /// whichever tab is on. Guild members arrive page by page from GuildMode, where the add-more
    /// entry asks for more and UPDATE_GUILD_MEMBERS2 rebuilds the list.
    /// </summary>
    public class TeamCopySelectView : com.game.module.test.BaseView<TeamCopySelectView>
    {
        #region 对象成员

        /// <summary>
        /// Tab identifiers, compared only, never used as numbers here; TabViewOnClick sets the
        /// current one and setClickNavState picks the panel from it.
        /// </summary>
        public enum NAVIGATION_TYPE
        {
            NAV_INVITE_FRIEND = 1,
            NAV_INVITE_GUILD = 2,
        }
        
        /// <summary>
        /// Starts as NAV_INVITE_FRIEND from the constructor and changes only when a toggle switches
        /// on.
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID;   //当前选择的button
        /// <summary>
        /// Row pool for the friend tab: index 0 is the template row from Init and later entries are
        /// clones. Rows are reused across refreshes and never removed; surplus rows are just
        /// deactivated.
        /// </summary>
        private List<GameObject> friendObjs;        //玩家个人和公会信息面板
        private GameObject friendObj;
        /// <summary>
        /// Row pool for the guild tab, kept the same way as friendObjs.
        /// </summary>
        private List<GameObject> guildObjs;     
        private GameObject guildObj;
        public UIToggle chkFriend;        //个人Toggle和公会Toggle
        private UIToggle chkGuild;
        private Button btnClose;    //关闭界面
        private UIGrid friendGrid;
        private UIGrid guildGrid;
        private UIScrollView guildScrollView;  // 公会界面滑动组件
        private GameObject friendPanel;
        private GameObject guildPanel;
        /// <summary>
        /// Load-more entry sitting inside the guild grid; visible only while the last guild reply
        /// has page &lt; sum.
        /// </summary>
        private GameObject addMore;

        //标题栏
        private UILabel lab_title;
        /// <summary>
        /// Title given to OpenView(string); Init copies it to lab_title, and nothing else in this
        /// class updates the label.
        /// </summary>
        private string titlest;

        /// <summary>
        /// Set on every open so the first guild refresh afterwards scrolls back to the start;
        /// cleared once used.
        /// </summary>
        private bool resetScrollView = false;

        #endregion
        public TeamCopySelectView()
        {
            currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_FRIEND;
        }

        public override string url
        {
            get { return "UI/TeamCopy/TeamCopySelectView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Every widget is looked up by its path in the prefab, so renaming nodes there breaks
        /// these lookups.
        /// </summary>
        protected override void Init()
        {
            btnClose = this.FindInChild<Button>("left/btn_close");
            btnClose.onClick = CloseOnClick;

            //默认选择查看好友列表
            chkFriend = this.FindInChild<UIToggle>("left/function/0btn_friend");
            chkGuild = this.FindInChild<UIToggle>("left/function/1btn_guild");
            // The toggle values are set before the onChange handlers are attached below, so this
            // does not trigger a list refresh.
            chkFriend.value = true;
            chkGuild.value = false;

            EventDelegate.Add(chkFriend.onChange, TabViewOnClick);
            EventDelegate.Add(chkGuild.onChange, TabViewOnClick);

            friendObjs = new List<GameObject>();
            friendPanel = FindChild("left/friend");
            friendGrid = this.FindInChild<UIGrid>("left/friend/scrollView/grid");
            
            friendObj = FindChild("left/friend/scrollView/grid/item");
            lab_title = this.FindInChild<UILabel>("left/title/label");
            lab_title.text = titlest;

            friendObjs.Add(friendObj);
            //动态设定好友信息界面
            UIScrollView friendScrv = this.FindInChild<UIScrollView>("left/friend/scrollView");
            // The friend scroll view resets after every friendGrid.Reposition, unlike the guild
            // scroll view, which resets only when resetScrollView is set.
            friendGrid.onReposition += friendScrv.ResetPosition;


            guildObjs = new List<GameObject>();
            guildPanel = FindChild("left/guild");
            guildGrid = this.FindInChild<UIGrid>("left/guild/scrollView/grid");
            guildObj = FindChild("left/guild/scrollView/grid/item");
            guildObjs.Add(guildObj);

            guildScrollView = this.FindInChild<UIScrollView>("left/guild/scrollView");

            addMore = FindChild("left/guild/scrollView/grid/z");
            addMore.SetActive(false);
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
        }

        /// <summary>
        /// Asks GuildMode for a member page with argument 2, the same argument UpdateGuildList uses
        /// to read the cache, and shows the waiting view. The reply comes back through
        /// UpdateGuildMemberHandle. Also called with null when no guild data is cached yet.
        /// </summary>
        private void AddMoreOnClick(GameObject go)
        {
            GuildMode.Instance.GetMemberList(2);
            WaitingView.Instance.OpenView();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Both toggles share this handler, and UIToggle.current tells which one fired. A toggle
        /// turning off does nothing, so only the one switching on causes a refresh.
        /// </summary>
        private void TabViewOnClick()
        {
            bool isChecked = false;

            if (UIToggle.current == chkFriend)
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_FRIEND;
                    isChecked = true;
                }
            }
            else if (UIToggle.current == chkGuild)
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_INVITE_GUILD;
                    isChecked = true;               
                }
            }

            if (isChecked)
            {
                setClickNavState(currentClickNavID);
            }
        }

        /// <summary>
        /// Shows one panel, hides the other and rebuilds the list for the chosen tab.
        /// </summary>
        private void setClickNavState(NAVIGATION_TYPE type)
        {
            switch (type)
            {
                case NAVIGATION_TYPE.NAV_INVITE_FRIEND:
                    chkFriend.value = true;
                    guildPanel.SetActive(false);
                    friendPanel.SetActive(true);
                    UpdateFriendList();

                    break;
                case NAVIGATION_TYPE.NAV_INVITE_GUILD:
                    chkGuild.value = true;
                    guildPanel.SetActive(true);
                    friendPanel.SetActive(false);
                    UpdateGuildList();
                    break;
            }
        }

        /// <summary>
        /// Example: with a pool of 1 row and 3 friends passing the level filter, the first loop
        /// adds 2 clones. With a pool of 5 rows and 2 friends, nothing is cloned and rows 2 to 4
        /// are hidden.
        /// </summary>
        private void UpdateFriendList()
        {
            List<PRelationInfo> friendList = Singleton<TeamCopyMode>.Instance.GetCanInviteFriends();
            if (friendList != null)
            {
                friendList = getFriendListOfMyLvl(friendList);
            }
            int count = friendObjs.Count;
            for (int i = 0; i < friendList.Count - count; i++)
            {
                GameObject temp = GameObject.Instantiate(friendObj);
                // The clone keeps the template's name until the fill loop renames it to a role id.
                temp.gameObject.name = friendObj.gameObject.name;
                // Parenting the clone to the grid lets Reposition lay it out. The local transform
                // is reset because assigning parent keeps the world pose.
                temp.transform.parent = friendObj.transform.parent.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localRotation = Quaternion.identity;
                temp.transform.localScale = Vector3.one;
                friendObjs.Add(temp);
            }

            for (int i = 0; i < friendObjs.Count; i++)
            {
                if (i < friendList.Count)
                {
                    // The row name holds the roleId, which the invite handler parses back. The
                    // button must therefore stay a direct child of the row, since the handler
                    // reads obj.transform.parent.
                    friendObjs[i].name = friendList[i].roleId.ToString();
                    friendObjs[i].SetActive(true);
                    NGUITools.FindChild(friendObjs[i], "tip").SetActive(false);
                    Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(friendList[i].lvl, friendObjs[i], "[FFFFFF]");
                    NGUITools.FindInChild<UILabel>(friendObjs[i], "VIP/Label").text = friendList[i].vip.ToString();
                    NGUITools.FindInChild<UILabel>(friendObjs[i], "name").text = friendList[i].name;
                    UISprite iconSprite = NGUITools.FindInChild<UISprite>(friendObjs[i], "yuankuangguaiwu/icon");
                    iconSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    iconSprite.spriteName = Singleton<Role.RoleMode>.Instance.GetPlayerHeadSpriteName(friendList[i].job);

                    Button myBtn = NGUITools.FindInChild<Button>(friendObjs[i], "btn_invite");
                    // Assigning, rather than adding, replaces the previous handler, so repeated
                    // refreshes do not stack invites. An invite is sent only if CheckCanInvite
                    // passes for that id.
                    myBtn.onClick = delegate(GameObject obj)
                    {
                        ulong inviteId = ulong.Parse(obj.transform.parent.gameObject.name);
                        if (Singleton<TeamCopyMode>.Instance.CheckCanInvite(inviteId))
                        {
                            Singleton<TeamCopyMode>.Instance.TeamInvite(2, inviteId);
                        }
                    };
                }
                else
                {
                    friendObjs[i].SetActive(false);
                }
            }

            friendGrid.Reposition();
        }

        /// <summary>
        /// Same pool pattern as UpdateFriendList, but reading the cached guild page. If nothing is
        /// cached, it requests data and returns; the reply calls this method again through
        /// UpdateGuildMemberHandle.
        /// </summary>
        private void UpdateGuildList()
        {
            GuildBoxRoleMsg_31_53 guildRoleMsg = GuildMode.Instance.GetGuildMembers(2);
            if (guildRoleMsg == null)
            {
                AddMoreOnClick(null);
                return;
            }

            List<PGuildMember> guildList = guildRoleMsg.list;

            if (guildList != null)
            {
                guildList = getGuildListOfMyLvl(guildList);
            }
            int count = guildObjs.Count;
            for (int i = 0; i < guildList.Count - count; i++)
            {
                GameObject temp = GameObject.Instantiate(guildObj);
                temp.gameObject.name = guildObj.gameObject.name;
                temp.transform.parent = guildObj.transform.parent.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localRotation = Quaternion.identity;
                temp.transform.localScale = Vector3.one;
                guildObjs.Add(temp);
            }

            for (int i = 0; i < guildObjs.Count; i++)
            {
                if (i < guildList.Count)
                {
                    // The member id becomes the row name, parsed back by the invite handler the
                    // same way as for friend rows.
                    guildObjs[i].name = guildList[i].id.ToString();
                    guildObjs[i].SetActive(true);
                    NGUITools.FindChild(guildObjs[i], "tip").SetActive(false);
                    Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(guildList[i].lvl, guildObjs[i], "[FFFFFF]");
                    NGUITools.FindInChild<UILabel>(guildObjs[i], "VIP/Label").text = guildList[i].vip.ToString();
                    NGUITools.FindInChild<UILabel>(guildObjs[i], "name").text = guildList[i].name;
                    UISprite iconSprite = NGUITools.FindInChild<UISprite>(guildObjs[i], "yuankuangguaiwu/icon");
                    iconSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    iconSprite.spriteName = Singleton<Role.RoleMode>.Instance.GetPlayerHeadSpriteName(guildList[i].job);

                    Button myBtn = NGUITools.FindInChild<Button>(guildObjs[i], "btn_invite");
                    myBtn.onClick = delegate(GameObject obj)
                    {
                        ulong inviteId = ulong.Parse(obj.transform.parent.gameObject.name);
						if (Singleton<TeamCopyMode>.Instance.CheckCanInvite(inviteId))
						 {
						     Singleton<TeamCopyMode>.Instance.TeamInvite(2, inviteId);
						 }
                    };

                }
                else
                {
                    guildObjs[i].SetActive(false);
                }
            }

            // Example: page 1 of sum 3 shows the add-more entry, while page 3 of 3 hides it.
            addMore.SetActive(guildRoleMsg.page < guildRoleMsg.sum);

            guildGrid.Reposition();
            // Only the first guild refresh after opening resets the scroll. Later refreshes, such
            // as after loading another page, keep the current position.
            if (resetScrollView)
            {
                guildScrollView.ResetPosition();
                resetScrollView = false;
            }
        }

        /// <summary>
        /// Must be balanced by CancelUpdateHandler, which removes exactly these two handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildMemberHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildMemberHandle;
        }

        /// <summary>
        /// Code 8 follows the RequestCanInvite sent in HandleAfterOpenView and refreshes whichever
        /// tab is on.
        /// </summary>
        private void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                case 8:
                    if (chkFriend.value) 
                    {
                        UpdateFriendList();
                    }
                    else if (chkGuild.value)
                    {
                        UpdateGuildList();
                    }
                    break;
            }
        }

        private void UpdateGuildMemberHandle(object sender, int code)
        {
            if (code == GuildMode.Instance.UPDATE_GUILD_MEMBERS2)
            {
                UpdateGuildList();
            }
        }
        /// <summary>
        /// On each open: the friend tab is forced on, the guild tab is hidden when guildId is 0,
        /// and the match view's model is hidden until HandleBeforeCloseView restores it.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            resetScrollView = true;
            chkFriend.startsActive = true;
            chkFriend.value = true;
            if (MeVo.instance.guildId == 0) { chkGuild.SetActive(false); } else { chkGuild.SetActive(true); }
            TeamCopyMatchView.Instance.ShowModel(false, 0);
            Singleton<TeamCopyMode>.Instance.RequestCanInvite(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);

        }

        protected override void HandleBeforeCloseView() {
            TeamCopyMatchView.Instance.ShowModel(true, 0);
        }

        /// <summary>
        /// 获取等级在组队地图范围内的好友
        /// </summary>
        /// <returns></returns>
        private List<PRelationInfo> getFriendListOfMyLvl(List<PRelationInfo> friendList)
        {
            List<PRelationInfo> list = new List<PRelationInfo>();

            // The threshold is the team map's lvl; when that is 0, the lvl of the map with id one
            // lower is used instead. Example: a threshold of 30 keeps friends with lvl 30 and
            // above, in their original order.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);
            byte minlvl = (byte)mapVo.lvl;
            if (minlvl == 0)
            {
                mapVo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId - 1);
                minlvl = (byte)mapVo.lvl;
            }
            foreach (PRelationInfo pr in friendList)
            {
                if (pr.lvl >= minlvl)
                {
                    list.Add(pr);
                }
            }

            return list;
        }

        /// <summary>
        /// 获取等级在组队地图范围内的公会中得人
        /// </summary>
        /// <returns></returns>
        private List<PGuildMember> getGuildListOfMyLvl(List<PGuildMember> guildList)
        {
            List<PGuildMember> list = new List<PGuildMember>();

            // Same threshold rule as getFriendListOfMyLvl, applied to guild members.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId);

            byte minlvl = (byte)mapVo.lvl;
            if (minlvl == 0)
            {
                mapVo = BaseDataMgr.instance.GetMapVo(Singleton<TeamCopyMode>.Instance.TeamInfo.mapId - 1);
                minlvl = (byte)mapVo.lvl;
            }
            foreach (PGuildMember pr in guildList)
            {
                if (pr.lvl >= minlvl)
                {
                    list.Add(pr);
                }
            }

            return list;
        }

        /// <summary>
        /// Stores the title before opening so that Init can put it on the label.
        /// </summary>
        public void OpenView(string title)
        {
            titlest = title ;
            OpenView();
        }

    }
}
