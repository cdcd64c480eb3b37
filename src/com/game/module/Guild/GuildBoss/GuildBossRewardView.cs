/*
 * Shows the guild boss reward popup for one reward message. OpenView stores the message before
 * opening, so HandleAfterOpenView can read it and fill in the reward item, its count, the player's
 * damage and the remaining entry count. HandleAfterOpenView uses the widgets that Init has bound,
 * and clicking the mask closes the view.
 */
using Proto;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using com.net;
using com.game.Public.Message;
using com.game.data;
using com.game.sound;
using com.game.module.test;
using com.game.manager;
using Com.Game;
using RankData = com.game.module.GuildSiege.RankVo;
using Com.Game.Module.Guild;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossRewardView : BaseView<GuildBossRewardView>
    {
        
        #region 成员变量

        private GuildBossRewardMsg_31_31 rewardMsg;
        
        UILabel labDamage;
        UILabel labTime;
        UILabel labItemName;
        
        ItemContainer item;

        #endregion

        #region 系统函数
         
        public override string url
        {
            get { return "UI/Guild/GuildBossRewardView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        /// <summary>
        /// The view is flagged for destruction on close, so the widget references are cleared here
        /// after the base teardown.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            item = null;
            labItemName = null;
            labTime = null;
            labDamage = null;
        }

        protected override void Init()
        {
            //点击空白区域，关闭界面
            FindInChild<Button>("mask").onClick = (obj) =>
            {
                CloseView();
            };
            
            // The container component is added if the node lacks one, then initialized before the
            // reward is set on it.
            item = FindChild("window/body/Award/item").AddMissingComponent<ItemContainer>().initContainer();
            labItemName = FindInChild<UILabel>("window/body/Award/itemName");
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // The reward item id is fixed. Only its count comes from the message, and its name
            // comes from the goods table.
            uint itemId = 900003;
            item.setGoods( itemId, 0, true );
            item.setItemCount(rewardMsg.goldReward, true);
            item.updateGoodsSprite( true );
            labItemName.text = BaseDataMgr.instance.getGoodsVo(itemId).name;
            labDamage.text = rewardMsg.myDamge.ToString();
            labTime.text = rewardMsg.restEnterTimes.ToString();
        }

        #endregion

        public void OpenView(GuildBossRewardMsg_31_31 msg)
        {
            // Assigned before the base OpenView so that the message is in place when
            // HandleAfterOpenView reads it.
            rewardMsg = msg;
            OpenView();
        }
    }
}
