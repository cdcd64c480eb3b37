/*
 * Shows the player's team as a compact panel that StarWarFightView hosts under its team tab. Init
 * takes the existing children of the "members" table as reusable rows. Opening the panel draws the
 * current TeamMode team and experience rate. TeamMode then pushes changes through parameterised
 * events: code 4 carries a PTeam and code 6 a uint rate. UpdateTeamList reuses rows, clones the
 * first row when the team outgrows them and hides the rows left over.
 */
namespace com.game.module.StarWar
{
    using com.game;
    using com.game.module.Team;
    using com.game.module.test;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class MainTeamStarWar : BaseView<MainTeamStarWar>
    {
        /// <summary>
        /// Starts as the table's own children and grows when a team has more members than rows.
        /// Cloning uses the row at index 0, so the table needs at least one child.
        /// </summary>
        private List<UnityEngine.GameObject> teamListObj = new List<UnityEngine.GameObject>();
        private UITable table;
        private UnityEngine.GameObject none;
        private UILabel labExp;
        private bool meIsLeader;

        protected override void Init()
        {
            this.table = base.FindInChild<UITable>("members");
            this.none = base.FindChild("none");
            this.labExp = base.FindInChild<UILabel>("expAdd");
            // Clicking the panel background opens the full TeamView with argument 0.
            base.FindInChild<UIWidgetContainer>("bg").onClick = o => Singleton<com.game.module.Team.TeamView>.Instance.OpenView(0, false);
            foreach (Transform transform in this.table.transform)
            {
                this.teamListObj.Add(transform.gameObject);
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateMyTeam(Singleton<TeamMode>.Instance.MyTeamInfo);
            this.UpdateExp(Singleton<TeamMode>.Instance.ExpAddRate);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 4)
            {
                // A null param casts to a null PTeam, which UpdateMyTeam shows as the "none"
                // state.
                PTeam info = (PTeam) param;
                this.UpdateMyTeam(info);
            }
            else if (code == 6)
            {
                // Unboxing needs the param to be a boxed uint exactly; any other boxed numeric
                // type throws.
                this.UpdateExp((uint) param);
            }
        }

        private void UpdateExp(uint exp)
        {
            // For example, a rate of 20 shows as "20%".
            this.labExp.text = exp + "%";
        }

        private void UpdateMyTeam(PTeam info)
        {
            // With no team, the "none" object is shown and both the member table and the exp label
            // are hidden.
            this.none.SetActive(info == null);
            this.table.SetActive(info != null);
            NGUITools.SetActive(this.labExp, info != null);
            if (info != null)
            {
                List<PTeamMember> list = info.list;
                // The leader is the member at pos 1, so meIsLeader is true only when that member's
                // id is the local player's.
                this.meIsLeader = list.Find(delegate (PTeamMember m) {
                    return (m.pos == 1) && (m.id == MeVo.instance.Id);
                }) != null;
                this.UpdateTeamList(info.list, this.meIsLeader);
            }
        }

        private void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
        {
            // Runs to the larger of the two counts. For example, 3 members and 5 rows fill rows 0
            // to 2 and hide rows 3 and 4, while 6 members and 5 rows clone a sixth row.
            for (int i = 0; (i < list.Count) || (i < this.teamListObj.Count); i++)
            {
                if (i < list.Count)
                {
                    PTeamMember member = list[i];
                    UnityEngine.GameObject gameObject = null;
                    if (i < this.teamListObj.Count)
                    {
                        gameObject = this.teamListObj[i];
                    }
                    else
                    {
                        gameObject = NGUITools.AddChild(this.table.gameObject, this.teamListObj[0]);
                        this.teamListObj.Add(gameObject);
                    }
                    gameObject.SetActive(true);
                    NGUITools.FindInChild<UILabel>(gameObject, "name").text = member.name;
                    NGUITools.FindInChild<UILabel>(gameObject, "lvl").text = "Lv." + member.lvl;
                    // The local player gets no state text. Members on a different map get one
                    // word, and members on the current map get another word with a colour prefix.
                    NGUITools.FindInChild<UILabel>(gameObject, "state").text = (member.id == MeVo.instance.Id) ? null : ((member.mapId != MapParser.Instance.MapId) ? global::LanguageManager.GetWord("MainTeamStarWar_400") : ("[1aba00]" + global::LanguageManager.GetWord("MainTeamStarWar_300")));
                }
                else
                {
                    this.teamListObj[i].SetActive(false);
                }
            }
            // Repositions after rows are shown or hidden so the table closes up the gaps.
            this.table.Reposition();
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
