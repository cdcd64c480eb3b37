/*
 * Lists guild invitations the player has received, one row each, with buttons to accept or refuse.
 * Rows come from a pool whose first entry is the hidden template row; UpdateTeamList reuses pooled
 * rows, clones the template when more are needed, and hides any left over. It draws from
 * GuildMode's invite list on open and from the list sent with the UPDATE_BE_GUILDINVITE event.
 * Accepting or refusing tells GuildMode, removes every invite from that guild in the shown list,
 * and redraws.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.utils;
using Com.Game.Module.Manager;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildBeInviteView : BaseView<GuildBeInviteView>
    {
        public override string url
        {
            get
            {
                return "UI/Guild/GuildBeInviteView.assetbundle";
            }
        }



        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = ((o) =>
            {
                this.CloseView();
            });

            // Each time the grid repositions, the scroll view resets its position so the list
            // starts in view.
            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
            // The row already in the prefab acts as the template for cloning and, once shown, as
            // the first row itself.
            teamListMode = FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            // The view is destroyed on close, so the rows of an earlier opening are let go.
            teamListObj.Clear();
            teamListObj.Add(teamListMode);

            // Empties GuildMode's own list and redraws it, which hides every row.
            FindInChild<Button>("btn_clear").onClick = ((o) =>
            {
                GuildMode.Instance.GuildInviteList.Clear();
                UpdateTeamList(GuildMode.Instance.GuildInviteList);
            });

        }

        /// <summary>
        /// The pool list is made here because Init only clears and refills it.
        /// </summary>
        public GuildBeInviteView()
        {
            teamListObj = new List<GameObject>();
        }




        protected override void HandleAfterOpenView()
        {
            UpdateTeamList(GuildMode.Instance.GuildInviteList);

        }


        //================== 事件监听==================//
        public override void RegisterUpdateHandler()
        {
            // Only this parameter event is heard; its payload must be the invite list, since
            // DataUpdatedWithParam casts it directly.
            Singleton<GuildMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_BE_GUILDINVITE)
            {
                List<GuildInvitePopUpMsg_31_71> inviteList = (List<GuildInvitePopUpMsg_31_71>)param;
                UpdateTeamList(inviteList);
            }
        }

        //================== 更新UI ==================//

        #region teamlist

        private UIGrid teamListGrid;
        private GameObject teamListMode;
        private List<GameObject> teamListObj;
        private void UpdateTeamList(List<GuildInvitePopUpMsg_31_71> list)
        {
            // Runs to the larger of the invite count and the pool size, so extra pooled rows are
            // reached and hidden; with 3 invites and 1 pooled row, rows 1 and 2 are cloned from
            // the template.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    var vo = list[i];
                    GameObject itemGo = null;
                    if (i < teamListObj.Count)
                    { itemGo = teamListObj[i]; }
                    else
                    {
                        itemGo = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(itemGo);
                    }
                    itemGo.SetActive(true);
                    var part = NGUITools.FindInChild<UILabel>(itemGo, "name");

                    part.text = vo.guildName + LanguageManager.GetWord("GuildBeInviteView_100");

                    UISprite itemHead = NGUITools.FindInChild<UISprite>(itemGo, "item/head");
                    itemHead.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");


                    // Each handler keeps the invite of its own row and the list that was drawn, so
                    // its redraw uses that same list.
                    NGUITools.FindInChild<Button>(itemGo, "btn_agree").onClick = ((o) =>
                    {
                        GuildMode.Instance.agreeGuildTrue(vo);
                        // Every invite from the same guild is removed, not just this row's entry,
                        // before the list is drawn again.
                        list.RemoveAll((ti) => { return ti.guildId == vo.guildId; });
                        this.UpdateTeamList(list);
                    });

                    NGUITools.FindInChild<Button>(itemGo, "btn_refuse").onClick = ((o) =>
                    {
                        GuildMode.Instance.agreeGuildFalse(vo);
                        list.RemoveAll((ti) => { return ti.guildId == vo.guildId; });
                        this.UpdateTeamList(list);
                    });
                }
                else
                {
                    // Rows past the end of the list are hidden but kept for later reuse.
                    teamListObj[i].SetActive(false);

                }
            }
            // Lays out the grid again after rows are shown or hidden, which also triggers the
            // scroll reset set in Init.
            teamListGrid.Reposition();
        }

        #endregion

    }
}
