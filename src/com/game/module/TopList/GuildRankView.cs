/*
 * Fills the guild page of the leaderboard window from a rank message and lets the player inspect
 * an entry. SetRank stores the message and hides the old rows when the rank type changes. It then
 * has SetRankInfo fill one row per entry, creating rows from a hidden template when needed, and
 * selects the first row for a new type. Clicking a row turns the row's name back into an index
 * into the stored message, moves the selection marker there and loads that entry's first role as a
 * 3D model in the left panel. Clicking a name or the show button closes the leaderboard and opens
 * the other-player view; paging is passed on to TopListView.AddMore.
 */
using Com.Game.Module.Role;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.TopList
{
    class GuildRankView : BaseView<GuildRankView>
    {
        /// <summary>
        /// Row objects in display order; row i always shows entry i of the current message. Rows
        /// are reused across messages and the list only grows.
        /// </summary>
        private List<GameObject> rankInfoList;
        private GameObject self;
        private GameObject selected;
        /// <summary>
        /// Index into RankMsg.info of the highlighted row; the show button reads it, so it is only
        /// meaningful after SetSelectedPos has run.
        /// </summary>
        private int selectedPos;
        private readonly int RankNum = 10;
        private GameObject left;
        protected override void Init()
        {
            // type starts at 0, so the first SetRank with any other type counts as a new list and
            // selects row 0; init false lets the first non-empty fill reset the scroll.
            init = false;
            type = 0;
            rankInfoList = new List<GameObject>();
            grid = FindInChild<UIGrid>("right/container/oncenter");
            scrollView = FindInChild<UIScrollView>("right/container");
            itemMode = FindChild("right/container/oncenter/0");
            // The template stays hidden; only copies made in SetRankInfo become visible rows.
            itemMode.SetActive(false);
            addMore = FindChild("right/container/oncenter/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;
            self = FindChild("right/self");
            left = FindChild("left");
            left.SetActive(false);
            selected = FindChild("right/select");
            selected.SetActive(false);
            rightObj = FindChild("right");
            name = FindInChild<UILabel>("left/rname");
            guildName = FindInChild<UILabel>("left/guildName");
            sprVip = FindInChild<UILabel>("left/btn_vip/Label");
            vipGo = FindChild("left/btn_vip");
            timeLabel = FindInChild<UILabel>("right/Time");
            spin = FindInChild<SpinWithMouse>("left/modelbg");
            btnShow = FindInChild<Button>("left/btn_show");
            btnShow.onClick = ShowOnClick;
        }

        private void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }

        private void ShowOnClick(GameObject go)
        {
            // The player opened is the entry's first role, which every row and model in this view
            // uses.
            PRank prank = RankMsg.info[selectedPos];
            Singleton<Role.OtherInfoView>.Instance.OpenView(prank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }
        private GameObject rightObj;

        private GameObject itemMode;

        private GameObject addMore;

        private UIGrid grid;

        private UIScrollView scrollView;
        private void SetRankInfo(ushort type, RankInfoMsg_20_1 msg)
        {
            List<PRank> info = msg.info;
            for (int i = 0, cnt = info.Count; i < cnt; i++)
            {
                // A row is created only when the message has more entries than there are rows, so
                // paging through longer lists adds rows while earlier ones are refilled.
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    // The zero-padded index is the row's identity; for example, index 7 becomes
                    // "0007", and the click handlers parse it back to 7 to look up RankMsg.info.
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[i], info[i], i);
            }
            // Called after every fill so newly added or reactivated rows are laid out in order.
            grid.Reposition();
            setSelfRankInfo(msg);
            if (Singleton<TopListView>.Instance.isKaifuData)
            {
                timeLabel.text = String.Empty;
            }
            else
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("GuildRankView_100"), TimeUtil.GetTime(ServerTime.Instance.Timestamp));
            }

        }
        private void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {

            // A position of 0 means the player's guild is not ranked; the label then depends on
            // whether the player belongs to a guild (guildId above 0).
            if (msg.pos != 0)
            {
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = msg.pos.ToString();
            }
            else
            {
                if (MeVo.instance.guildId > 0)
                {
                    NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("GuildRankView_200");
                }

            }
        }
        private void setSingleRankInfo(GameObject obj, PRank rank, int index)
        {
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(obj, "name");
            // NGUI markup underlines the name; resizing the collider keeps the clickable area
            // matched to the new text length.
            nameLabel.text = "[u]" + rank.role[0].name + "[-]";
            nameLabel.ResizeCollider();
            nameLabel.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            UILabel guildNameLabel = NGUITools.FindInChild<UILabel>(obj, "guildName");
            guildNameLabel.text = rank.guildName;
            UILabel zhanliLabel = NGUITools.FindInChild<UILabel>(obj, "zhanli");
            // For type 4 the value label is left as is, so it keeps whatever a previous fill
            // wrote.
            if (type != 4)
                zhanliLabel.text = rank.data[0].ToString();
            UILabel numLabel = NGUITools.FindInChild<UILabel>(obj, "num");
            UISprite backgroundSprite = NGUITools.FindInChild<UISprite>(obj, "background");
            UISprite bgSprite = NGUITools.FindInChild<UISprite>(obj, "bg");
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // The top three rows show a medal sprite instead of a number. The sprite is
                    // set only if the background is inactive and has no children, so a row already
                    // showing it is not touched; index 0 asks for sprite 1.
                    if (!backgroundSprite.gameObject.activeSelf && backgroundSprite.gameObject.gameObject.transform.childCount == 0)
                    {
                        backgroundSprite.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        NGUITools.SetActive(backgroundSprite, true);
                    }
                    NGUITools.SetActive(numLabel, false);
                    break;
                default:
                    // Other rows show their 1-based rank, e.g. index 4 shows "5", and hide the
                    // medal.
                    numLabel.text = (index + 1).ToString();
                    NGUITools.SetActive(numLabel, true);
                    NGUITools.SetActive(backgroundSprite, false);
                    break;
            }
            obj.SetActive(true);
            // The row of the current player gets its own background; other rows alternate, with
            // even indices using the first sprite and odd indices the second.
            if (rank.role[0].userid == MeVo.instance.Id)
            {
                bgSprite.spriteName = "liebiaodi3";
            }
            else
            {
                bgSprite.spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
            }
        }

        private void onNameClick(GameObject go)
        {
            // The name label sits directly under its row, so the parent's name is the row's
            // four-digit index.
            int index = int.Parse(go.transform.parent.name);
            PRank rank = RankMsg.info[index];
            Singleton<Role.OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }
        private void disableAllRankInfo()
        {
            // Scrolls back to the top before hiding every row; SetRankInfo later reactivates only
            // the rows it fills.
            scrollView.ResetPosition();
            foreach (GameObject i in rankInfoList)
            {
                i.SetActive(false);
            }
        }
        private void SetSelectedPos(int pos)
        {
            // Parenting the marker to the row makes it move with the row when the grid
            // repositions.
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }
        GameObject vipGo;
        private void UpdateVipSpriteByVIPLevel(PRank rank)
        {
            // One sprite set per five VIP levels: levels 0–4 give 1, 5–9 give 2, and level 7, for
            // example, gives 2.
            NGUITools.FindChild(vipGo.gameObject, "background").GetComponent<UISprite>().spriteName = "VIP_background" + (rank.role[0].vip / 5 + 1);
            NGUITools.FindChild(vipGo.gameObject, "hightlight").GetComponent<UISprite>().spriteName = "VIP_hightlight" + (rank.role[0].vip / 5 + 1);
        }
        private PRank currentPRank;
        UILabel name;
        UILabel guildName;
        UILabel sprVip;
        UILabel timeLabel;
        private ushort type;
        private bool init;
        private void SetSelectedRoleInfo(int pos)
        {
            PRank rank = RankMsg.info[pos];
            // This is a reference comparison, so selecting the same entry again skips rebuilding
            // the model and labels, while a new message object always rebuilds.
            if (currentPRank != rank)
            {
                //update role
                RoleDisplay RoleModel = new RoleDisplay();
                // The model loads asynchronously; LoadRoleImage attaches it once the callback
                // supplies the object.
                RoleModel.CreateRole(rank.role[0].job, rank.role[0].weapon, rank.role[0].weaponStar, rank.role[0].fashion, 0, rank.role[0].wing, 0, delegate(GameObject obj)
                {
                    LoadRoleImage(RoleModel, obj);
                }, 1, false, false);
                name.text = rank.role[0].name;
                guildName.text = rank.guildName + LanguageManager.GetWord("GuildRankView_300");
                sprVip.text = rank.role[0].vip.ToString();
                sprVip.transform.localPosition = new Vector3(11, 1, 0);
                sprVip.spacingX = -5;
                // The VIP badge shows only outside TW_CHECK mode and only for VIP levels above 0.
                vipGo.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK && rank.role[0].vip > 0);
                UpdateVipSpriteByVIPLevel(rank);
            }
            currentPRank = rank;
        }
        private GameObject role;

        private SpinWithMouse spin;
        private void LoadRoleImage(RoleDisplay RoleModel, GameObject obj)
        {
            // Any earlier model is destroyed first, so only one model is shown even when several
            // loads finish in a row.
            if (role != null)
            {
                UnityEngine.Object.Destroy(role);
                role = null;
            }
            // If the view was closed while loading, the new model is disposed instead of attached.
            if (!this.IsOpened)
            {
                RoleModel.Dispose();
                return;
            }
            role = obj;
            role.transform.parent = this.FindChild("left/modelbg/modelContianer").transform;
            role.transform.localPosition = Vector3.zero;
            role.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            // Scale is multiplied rather than set, so the result depends on the scale the model
            // arrives with.
            role.transform.localScale *= 1.2f;
            // Mouse spin rotates the model's first child, not the attached root.
            spin.target = role.transform.GetChild(0);

            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
        }

        private void OnRoleRankInfoClick(GameObject obj)
        {
            // Row names are the four-digit indices set in SetRankInfo.
            int pos = int.Parse(obj.name);
            SetSelectedPos(pos);
        }

        private bool isNew;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        private RankInfoMsg_20_1 RankMsg;
        Button btnShow;
        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            // A new rank type hides every row and marks the list as new, so the next non-empty
            // fill selects row 0. Paging with the same type keeps the current selection.
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }

            RankMsg = msg;
            this.type = type;
            // A null message means no data yet: the add-more row is hidden, a page is requested
            // through TopListView, and the waiting view is opened.
            if (RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            }
            else
            {
                // More pages can be loaded while page is below pageSum; for example, page 2 of 3
                // keeps the button visible.
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);
                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                Singleton<TopListView>.Instance.noneObj.SetActive(false);
                SetRankInfo(type, RankMsg);
                // An empty entry list hides both panels and the selection marker and shows the
                // shared "none" object instead.
                if (RankMsg.info.Count > 0)
                {
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }

                    // The scroll position is reset only on the first non-empty fill; later pages
                    // keep the player's scroll.
                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }
                }
                else
                {
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
            // In TW_CHECK mode the VIP label is hidden after every SetRank call, including when
            // the message is null.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(sprVip, false);
            }
        }
    }
}
