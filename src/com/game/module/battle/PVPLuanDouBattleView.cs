/*
 * Shows a revive countdown on the melee and guild pre-battle maps. TryOpen decides whether the
 * panel opens for the current map. Revive loads the map's revive seconds. Update then counts them
 * down once a second and hides the label when the count reaches zero.
 */
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// The melee (and guild pre-battle) map's panel: after the player falls it counts down the
    /// map's revive seconds, and its button revives at once.
    /// </summary>
    public class PVPLuanDouBattleView : BaseView<PVPLuanDouBattleView>, BattleViewNode
    {
        private UILabel labRevive;
        private Button btnRevive;

        /// <summary>
        /// Seconds left before the automatic revive.
        /// </summary>
        private int reviveTime;
        private float nextTickTime;

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            btnRevive = FindInChild<Button>("revive/btn_revive");
            btnRevive.onClick = o => Singleton<RoleMode>.Instance.ReLife(1);
            // The countdown label stays hidden until Revive starts a count.
            NGUITools.SetActive(labRevive, false);
        }

        /// <summary>
        /// On those maps it also opens the battle's top view and returns true; on any other map it
        /// closes and returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsLuanDou || MapParser.Instance.IsGuildPreBattleMap)
            {
                battle.OpenTopView();
                OpenView();
                return true;
            }
            CloseView();
            return false;
        }

        public void Revive()
        {
            reviveTime = Singleton<MapControl>.Instance.CurMapVo.revive;
            // A zero tick time makes the first Update count at once, so with 5 revive seconds the
            // label first shows 4.
            nextTickTime = 0;
            NGUITools.SetActive(labRevive, true);
        }

        public override void Update()
        {
            // A count of zero or less means no countdown is running.
            if (reviveTime <= 0 || Time.time < nextTickTime)
            {
                return;
            }
            nextTickTime = Time.time + 1f;
            reviveTime--;
            labRevive.text = reviveTime.ToString();
            if (reviveTime == 0)
            {
                NGUITools.SetActive(labRevive, false);
            }
        }
    }
}
