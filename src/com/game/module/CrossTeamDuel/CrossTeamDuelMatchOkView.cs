/*
 * Shows the matched teams before a multi-duel fight. OpenView stores the match result message and
 * then opens the view, and HandleAfterOpenView uses that message to fill up to three head icons
 * with names for each side. Heads beyond a side's player count are hidden, and both grids are
 * repositioned afterwards.
 */
using com.game.consts;
using com.game.module.test;
using Proto;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelMatchOkView:BaseView<CrossTeamDuelMatchOkView>
    {
        private MultiDuelMatchResultMsg_93_6 matchResult;

        public override string url
        {
            get
            {
                return "UI/CrossTeamDuel/CrossTeamDuelMatchOkView.assetbundle";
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



        public void OpenView(MultiDuelMatchResultMsg_93_6 matchResult)
        {
            // The message is stored first, so that HandleAfterOpenView has it to read.
            this.matchResult = matchResult;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Slot children are named 0 to 2 under headMy and headEnemy. The left list fills
            // headMy and the right list fills headEnemy.
            for (var i = 0; i < 3; i++)
            {
                var headMy = FindInChild<UISprite>("headMy/" + i);
                NGUITools.SetActive(headMy, i < matchResult.left.Count);
                if (i < matchResult.left.Count)
                {
                    var player = matchResult.left[i];
                    headMy.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                    headMy.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(player.job);
                    var name = FindInChild<UILabel>("headMy/" + i + "/name");
                    name.text = player.name;
                }
            }
            for (var i = 0; i < 3; i++)
            {
                var headEnemy = FindInChild<UISprite>("headEnemy/" + i);
                NGUITools.SetActive(headEnemy, i < matchResult.right.Count);
                if (i < matchResult.right.Count)
                {
                    var player = matchResult.right[i];
                    headEnemy.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
                    headEnemy.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(player.job);
                    var name = FindInChild<UILabel>("headEnemy/" + i + "/name");
                    name.text = player.name;
                }
            }
            // The grids are repositioned after the activation changes, so each one lays out again
            // for the current number of heads.
            FindInChild<UIGrid>("headMy").Reposition();
            FindInChild<UIGrid>("headEnemy").Reposition();
        }
    }
}
