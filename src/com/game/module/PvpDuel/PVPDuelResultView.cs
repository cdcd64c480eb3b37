/*
 * Shows the outcome of a PvP duel once the view opens. It reads the stored battle result from
 * PVPDuelMode and fills the title, score-change and times labels. It then adds one cloned reward
 * cell per reward. Init must run first, because it caches the widgets and hides the reward
 * template that every cell is copied from. Leaving the screen goes through the auto-return
 * component, whose callback ends the fight in PVPDuelControl.
 */
using System;
using UnityEngine;
using Pb = Proto;
using com.game.module.test;
using GameResponse = com.net.GameResponse;
using PCustomDataType;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using Com.Game.Module.PvpDuel;
using com.game.sound;

using Com.Game.Module.Manager;
using com.game.module.map;
using com.game.Public.Message;
using com.game.sound;

namespace Com.Game.Module.PvpDuel
{
    class PvPDuelResultView : BaseView<PvPDuelResultView>
    {
        UILabel labJifen;
        UILabel labTimes;
        UILabel labTitle;
        UIGrid grid;

        GameObject rewardTemp;
        BattleResultAutoGoCity autoGoCity;
        #region 接口实现
        public override string url { get { return "UI/PvpDuel/PVPDuelResultView.assetbundle"; } }

        public override ViewType viewType { get { return ViewType.BattleView; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool IsFullUI { get { return false; } }

        public override bool isDestroy { get { return true; } }

        private static Action faf;

        protected override void Init()
        {
            autoGoCity = this.FindChild("AutoGoCity").AddMissingComponent<BattleResultAutoGoCity>();
            // The auto-return component only calls back; ending the fight is handed to
            // PVPDuelControl.
            autoGoCity.callBack = () =>
            {
                PVPDuelControl.Instance.FightEnd();
            };
            labJifen = this.FindInChild<UILabel>("jifen");
            labTimes = this.FindInChild<UILabel>("times");
            labTitle = this.FindInChild<UILabel>("title");
            grid = this.FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The template stays hidden, so only its activated clones appear in the grid.
            rewardTemp.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            Proto.PvpDuelBattleResultMsg_36_9 result = PVPDuelMode.Instance.Result;

            // Results 1, 2 and 3 each pick a localized title and colour; any other value leaves
            // the title text and colour as they were.
            switch (result.result)
            {
                case 1:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_100");
                    labTitle.color = Color.yellow;
                    break;
                case 2:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_200");
                    labTitle.color = Color.white;
                    break;
                case 3:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_300");
                    labTitle.color = new Color(243f / 255, 152f / 255, 0);
                    break;
            }

            // A scoreOperate of 1 gives a plus sign and any other value a minus. The streak bonus
            // is appended only when it is positive. For example, score 20, operate 1 and streak 5
            // give the colour tag, "+20", the localized streak text, then "+5" in the same colour.
            labJifen.text = "[1aba00]" + (result.scoreOperate == 1 ? "+" : "-") + result.score + (result.winningStreakScore > 0 ? string.Format(LanguageManager.GetWord("PvPDuelResultView_500") + "[1aba00]{0}[-])", "+" + result.winningStreakScore) : string.Empty);
            labTimes.text = result.times.ToString();
            

            // Dragon cards appear as a cell with a fixed goods id, placed ahead of the item
            // rewards, and only when the count is above zero.
            if (result.dragonCard > 0)
            {
                GameObject grid_obj = NGUITools.AddChild(grid.gameObject, rewardTemp);
                grid_obj.SetActive(true);
                ItemContainer item = grid_obj.AddMissingComponent<ItemContainer>().initContainer();
                item.setGoods(900011, 0, true);
                item.setItemCount(result.dragonCard, true);
                item.updateGoodsSprite();
            }
            // Each item reward gets its own clone, which also carries its bind flag; the
            // dragon-card cell does not set one.
            foreach (PCustomDataType.PGoodsSimple item in result.itemReward)
            {
                GameObject grid_obj = NGUITools.AddChild(grid.gameObject, rewardTemp);
                grid_obj.SetActive(true);
                ItemContainer item_Container = grid_obj.AddMissingComponent<ItemContainer>().initContainer();
                item_Container.setGoods(item.id, 0, true);
                item_Container.setItemCount(item.count, true);
                item_Container.SetBind(item.bind);
                item_Container.updateGoodsSprite();
            }

            // Repositioning runs after all clones are added, so the grid lays them out in one
            // pass.
            grid.Reposition();
        }

        #endregion
    }
}
