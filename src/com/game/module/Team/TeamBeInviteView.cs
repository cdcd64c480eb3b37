/*
 * Shows the teams that have invited the player and lets the player accept or refuse each
 * invitation. The data already lives in TeamMode.InviteList, so opening the view draws that list
 * directly without a request. TeamMode can also push a new List<TeamInviteMsg_50_4> with update
 * code 7. Rows are pooled: the hidden template row is kept as the first entry, and extra rows are
 * cloned when needed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.elrinia.bases.debug;
using com.game;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Proto;
using PCustomDataType;
namespace com.game.module.Team
{
    /// <summary>
    /// 被邀请的队伍列表
    /// TeamInviteMsg_50_4
    /// </summary>
    class TeamBeInviteView : BaseView<TeamBeInviteView>
    {
        UIGrid teamListGrid;
        GameObject teamListMode;
        List<GameObject> teamListObj = new List<GameObject>();
        public override string url
        {
            get { return "UI/team/TeamBeInviteView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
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
            FindInChild<Button>("btn_close").onClick += o =>
            {
                CloseView();
            };

            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;

            teamListMode = FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);

            // Clearing before adding the template means a repeated Init does not keep rows from an
            // earlier build.
            teamListObj.Clear();
            teamListObj.Add(teamListMode);

            FindInChild<Button>("btn_clear").onClick += o =>
            {
                // This empties the shared invite list in TeamMode itself, then redraws with the
                // now-empty list so every pooled row is hidden.
                Singleton<TeamMode>.Instance.InviteList.Clear();
                UpdateTeamList(Singleton<TeamMode>.Instance.InviteList);
            };

        }

        protected override void HandleAfterOpenView()
        {
            UpdateTeamList(Singleton<TeamMode>.Instance.InviteList);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 7:
                    List<TeamInviteMsg_50_4> list = (List<TeamInviteMsg_50_4>)param;
                    UpdateTeamList(list);
                    break;
            }
        }

        void UpdateTeamList(List<TeamInviteMsg_50_4> list)
        {
            // The loop runs to the larger of the list and pool sizes, filling rows that have data
            // and hiding the rest. For example, 1 invite with 3 pooled rows shows row 0 and hides
            // rows 1 and 2.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++) //不管大于还是小于，应该隐藏或者创建，以便于处理
            {
                if (i < list.Count)
                {
                    TeamInviteMsg_50_4 ts = list[i];
                    GameObject tmpObj = null;
                    if (i < teamListObj.Count)
                        tmpObj = teamListObj[i];
                    else
                    {
                        tmpObj = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(tmpObj);
                    }
                    tmpObj.SetActive(true);
                    tmpObj.FindInChild<UILabel>("name").text = ts.name;
                    tmpObj.FindInChild<UILabel>("lvl").text = "Lv." + ts.lvl;
                    UISprite iconSp = tmpObj.FindInChild<UISprite>("item/head");
                    iconSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    iconSp.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(ts.job);

                    tmpObj.FindInChild<UILabel>("job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)ts.job);
                    tmpObj.FindInChild<Button>("btn_agree").onClick = o =>
                    {
                        // After accepting, every invite from the same team is removed, not just
                        // this one. With three invites, two of them from team 5, accepting one
                        // leaves a single row. Removal works on the list passed to this call,
                        // which on open is TeamMode.InviteList itself.
                        Singleton<TeamControl>.Instance.AgreeInvite(ts.teamId, ts.mapId);
                        list.RemoveAll(ti => ti.teamId == ts.teamId);
                        UpdateTeamList(list);
                    };
                    tmpObj.FindInChild<Button>("btn_refuse").onClick = o =>
                    {
                        // Refusing sends the team id and the inviting role id, then removes and
                        // redraws the same way. The closure captures this row's ts and list, and
                        // onClick is assigned so it replaces the row's earlier handler.
                        Singleton<TeamControl>.Instance.TeamRejectInvite(ts.teamId, ts.roleId);
                        list.RemoveAll(ti => ti.teamId == ts.teamId);
                        UpdateTeamList(list);
                    };
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            teamListGrid.Reposition();
        }
    }
}
