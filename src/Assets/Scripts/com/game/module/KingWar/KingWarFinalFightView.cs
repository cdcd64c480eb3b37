/*
 * The finals fight overlay. showRank writes one line per FightRankList entry on open and on
 * UPDATE_FIGHT_INFO. Revive starts a countdown that Update runs once a second, and when it reaches
 * zero it asks RoleMode for a local revive.
 */
using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The finals fight's screen: the live ranking (module 65 actions 14 and 15) and, after a death,
    /// the seconds to the revive on the spot (the map's revive time, 10 when it gives none).
    /// </summary>
    public class KingWarFinalFightView : BaseView<KingWarFinalFightView>
    {
        private UILabel labRevive;
        private UILabel labRank;
        /// <summary>
        /// Seconds left to revive; 0 or less means no countdown is running.
        /// </summary>
        private int reviveTime;
        /// <summary>
        /// The Time.time after which the next tick may run.
        /// </summary>
        private float updateTime;

        public override string url
        {
            get { return "UI/KingWar/KingWarFinalFightView.assetbundle"; }
        }

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            labRank = FindInChild<UILabel>("rank");
            // Hidden until a countdown shows it.
            NGUITools.SetActive(labRevive, false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == KingWarMode.UPDATE_FIGHT_INFO)
            {
                showRank();
            }
        }

        protected override void HandleAfterOpenView()
        {
            showRank();
        }

        private void showRank()
        {
            string rankText = string.Empty;
            foreach (PKwFinalRank row in Singleton<KingWarMode>.Instance.FightRankList)
            {
                // One line per row, as "rank name score kill", in the list's order.
                rankText += row.rank + " " + row.name + " " + row.score + " " + row.kill + "\n";
            }
            labRank.text = rankText;
        }

        public void Revive()
        {
            // A revive time of 0 on the map falls back to 10.
            reviveTime = MapParser.Instance.MapVo.revive != 0 ? MapParser.Instance.MapVo.revive : 10;
            // Resetting to 0 lets the first tick run on the next frame. With a revive time of 5,
            // the label shows 4 at once, then 3, 2, 1 a second apart; about four seconds after
            // Revive the count reaches 0 and ReLife is called.
            updateTime = 0;
        }

        public override void Update()
        {
            if (reviveTime <= 0 || Time.time <= updateTime)
            {
                return;
            }
            updateTime = Time.time + 1;
            --reviveTime;
            // The label is hidden once the count reaches 0.
            NGUITools.SetActive(labRevive, reviveTime > 0);
            labRevive.text = reviveTime.ToString();
            // Runs once per countdown; afterwards reviveTime is 0 and Update returns early.
            if (reviveTime == 0)
            {
                RoleMode.Instance.ReLife((byte)Game.Msg.ReliveResult.ReliveResult_Locatalrevive);
            }
        }
    }
}
