/*
 * Shows the players applying to join the team and lets each one be accepted or refused. Init wires
 * the buttons and keeps the hidden template row as the first pooled row. Opening the view sets the
 * auto-join toggle from TeamMode and asks TeamControl for the apply list. TeamMode then raises
 * dataUpdatedWithParam with code 3 and a List<PTeamApply>. UpdateTeamList draws that list by
 * reusing, cloning or hiding pooled rows.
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
using PCustomDataType;

namespace com.game.module.Team
{
    class TeamAppliedListView : BaseView<TeamAppliedListView>
    {
        UIGrid teamListGrid;
        GameObject teamListMode;
        /// <summary>
        /// Pool of row objects; index 0 is the template row itself, so the first applicant is drawn
        /// into the template.
        /// </summary>
        List<GameObject> teamListObj = new List<GameObject>();
        UIToggle togAuto;//自动加入
        public override string url
        {
            get { return "UI/team/TeamAppliedListView.assetbundle"; }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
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

            teamListObj.Add(teamListMode);

            togAuto = FindInChild<UIToggle>("auto");
            togAuto.onStateChange = OnAuto;

            FindInChild<Button>("btn_clear").onClick += o =>
            {
                Singleton<TeamControl>.Instance.ClearApplyList();
            };
        }



        void OnAuto(bool state)
        {
            Singleton<TeamControl>.Instance.SetAutoJoin(state);
        }

        protected override void HandleAfterOpenView()
        {
            // The toggle is set from the stored team info before the list is requested, so it
            // shows the current auto-join setting when the view appears.
            togAuto.value = Singleton<TeamMode>.Instance.MyTeamInfo.autoJoin;

            Singleton<TeamControl>.Instance.GetApplyList();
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
                case 3:
                    // Code 3 is expected to carry a List<PTeamApply>; this view ignores every
                    // other code.
                    List<PTeamApply> list = (List<PTeamApply>)param;
                    UpdateTeamList(list);
                    break;
            }
        }

        void UpdateTeamList(List<PTeamApply> list)
        {
            // The loop runs to the larger of the two counts. With 2 applicants and 4 pooled rows,
            // rows 0 and 1 are filled and rows 2 and 3 are hidden. With 5 applicants and 4 rows,
            // row 4 is cloned from the template and added to the pool.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++) //不管大于还是小于，应该隐藏或者创建，以便于处理
            {
                if (i < list.Count)
                {
                    PTeamApply ts = list[i];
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
                    // onClick is assigned rather than added, so a reused row does not keep the
                    // handler of the applicant it showed before. ts is declared inside the loop,
                    // so each button answers for its own applicant id.
                    tmpObj.FindInChild<Button>("btn_agree").onClick = o =>
                    {
                        Singleton<TeamControl>.Instance.AnswerApply(ts.id, true);
                    };
                    tmpObj.FindInChild<Button>("btn_refuse").onClick = o =>
                    {
                        Singleton<TeamControl>.Instance.AnswerApply(ts.id, false);
                    };
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            // Reposition runs once, after every row has been shown or hidden. Its onReposition
            // callback then resets the scroll view.
            teamListGrid.Reposition();
        }
    }
}
