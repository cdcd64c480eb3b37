/*
 * Shows players that can be invited to the team, in a grid of pooled rows. Init wires the tab
 * buttons to TeamControl requests and takes the hidden template row. Each TeamMode
 * UPDATE_CAN_INVITE update then redraws the rows through UpdateList. Every row's button sends an
 * invite for its own candidate.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Team
{
    /// <summary>
    /// Roles the player may invite into the team: friends, guild members or players nearby, each
    /// tab asking the server for its candidates (TeamMode.UPDATE_CAN_INVITE).
    /// </summary>
    class TeamInviteView : BaseView<TeamInviteView>
    {
        UIGrid grid;
        GameObject rowMode;
        /// <summary>
        /// Pool of rows in grid order. Index 0 is the template itself, so it is reused as the first
        /// row rather than kept apart.
        /// </summary>
        List<GameObject> rowObj = new List<GameObject>();

        public override string url
        {
            get { return "UI/team/TeamInviteView.assetbundle"; }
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
            FindInChild<Button>("btn_close").onClick = o => CloseView();
            FindInChild<Button>("btn_friend").onClick = o => Singleton<TeamControl>.Instance.GetAvailInviteFriend();
            FindInChild<Button>("btn_guild").onClick = o => Singleton<TeamControl>.Instance.GetAvailInviteGuild();
            FindInChild<Button>("btn_near").onClick = o => Singleton<TeamControl>.Instance.GetAvailInviteNear();

            grid = FindInChild<UIGrid>("list/grid");
            rowMode = FindChild("list/grid/0");
            // The template starts hidden until a list needs a first row.
            rowMode.SetActive(false);
            // The pool is rebuilt from scratch on each Init, so it holds only rows of this view's
            // grid.
            rowObj.Clear();
            rowObj.Add(rowMode);
        }

        /// <summary>
        /// Clearing with an empty list before the request hides the rows left from the last opening
        /// until the reply arrives.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Opens on the friends tab.
            UpdateList(new List<PTeamApply>());
            Singleton<TeamControl>.Instance.GetAvailInviteFriend();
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
            // Other codes are ignored; the param for this code must be a List<PTeamApply>.
            if (code == TeamMode.UPDATE_CAN_INVITE)
            {
                UpdateList((List<PTeamApply>)param);
            }
        }

        void UpdateList(List<PTeamApply> list)
        {
            // One row per candidate; pooled rows beyond the list are hidden, missing ones cloned.
            for (int i = 0; i < list.Count || i < rowObj.Count; i++)
            {
                // For example, with 3 pooled rows, 5 candidates fill rows 0 to 2 and clone rows 3
                // and 4; a later list of 2 hides rows 2 to 4.
                if (i < list.Count)
                {
                    // role is declared inside the loop, so each button's closure keeps its own
                    // candidate.
                    PTeamApply role = list[i];
                    GameObject row;
                    if (i < rowObj.Count)
                        row = rowObj[i];
                    else
                    {
                        row = NGUITools.AddChild(grid.gameObject, rowMode);
                        rowObj.Add(row);
                    }
                    row.SetActive(true);
                    row.FindInChild<UILabel>("name").text = role.name;
                    row.FindInChild<UILabel>("lvl").text = "Lv." + role.lvl;
                    row.FindInChild<UILabel>("job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)role.job);
                    UISprite head = row.FindInChild<UISprite>("head");
                    head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(role.job);
                    // The handler is reassigned on every update, so a reused row invites its
                    // current candidate, not an earlier one.
                    row.FindInChild<Button>("btn_invite").onClick = o =>
                    {
                        Singleton<TeamControl>.Instance.Invite((byte)COM_TEAMINVITE_TYPE.COM_TEAMINVITE_SELFROLEID, role.id);
                    };
                }
                else
                {
                    rowObj[i].SetActive(false);
                }
            }
            // Repositioned once, after all rows are shown or hidden.
            grid.Reposition();
        }
    }
}
