/*
 * Shows the world boss reward panel. A caller passes the reward message to OpenView, which stores
 * it before the base open so that HandleAfterOpenView can fill the item slot, damage and
 * remaining-times labels from it. Init wires the mask click that leaves the copy and closes the
 * panel. While open, the view listens to MapMode updates and closes itself on code 0x9c40.
 */
namespace Com.Game.Module.Boss {
    using com.game.manager;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.Public.Message;
    using Proto;
    using UnityEngine;
    using XLua;

    [XLua.Hotfix]
    public class BossRewardView : BaseView<BossRewardView> {
        private WorldBossRewardMsg_22_5 rewardMsg;
        private UILabel labDamage;
        private UILabel labTime;
        private UILabel labItemName;
        private ItemContainer item;

        public BossRewardView() : base() {
        }

        protected override void Init() {
            // The exit path depends on the player's HP: at zero or below the player revives and
            // returns to the city, otherwise a quit-copy request is made, and the panel closes
            // either way.
            base.FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject obj) {
                if (com.game.vo.MeVo.instance.CurHp <= 0)
                {
                    Singleton<Com.Game.Module.Copy.CopyFailView>.Instance.ReviveReturnCity();
                }
                else
                {
                    Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                }
                this.CloseView();
            };
            // AddMissingComponent makes sure the item node has an ItemContainer before
            // initContainer runs on it.
            this.item = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("window/body/Award/item")).initContainer();
            this.labItemName = base.FindInChild<UILabel>("window/body/Award/itemName");
            this.labDamage = base.FindInChild<UILabel>("window/body/Damage/Value");
            this.labTime = base.FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView() {
            // Every other view is closed, but this one is passed in so it stays open.
            ViewManager.CloseAllView(false, this);
            // The same goods id feeds both the slot icon and the name lookup below, so the two
            // must change together.
            uint goodsId = 900000;
            this.item.setGoods(goodsId, 0, true);
            // Exp is shown in one of three ranges. Below 100000 it is shown raw. From 100000 up to
            // below 0x3b9aca00 (1,000,000,000) it is divided by 0x2710 (10000) and suffixed with
            // BossRewardView_100, so 250000 shows 25 plus that word. Larger amounts are divided by
            // 0x5f5e100 (100,000,000) with BossRewardView_200, so 3,000,000,000 shows 30.
            if (this.rewardMsg.expReward < 100000)
            {
                NGUITools.FindInChild<UILabel>(this.item.gameObject, "num").text = this.rewardMsg.expReward.ToString();
            }
            else if ((this.rewardMsg.expReward >= 100000) && (this.rewardMsg.expReward < 0x3b9aca00))
            {
                NGUITools.FindInChild<UILabel>(this.item.gameObject, "num").text = $"{((this.rewardMsg.expReward / 0x2710))}{LanguageManager.GetWord("BossRewardView_100")}";
            }
            else
            {
                NGUITools.FindInChild<UILabel>(this.item.gameObject, "num").text = $"{((this.rewardMsg.expReward / 0x5f5e100))}{LanguageManager.GetWord("BossRewardView_200")}";
            }
            this.item.updateGoodsSprite(true);
            this.labItemName.text = BaseDataMgr.instance.getGoodsVo(goodsId).name;
            this.labDamage.text = this.rewardMsg.myTotalDamge.ToString();
            this.labTime.text = Singleton<BossMode>.Instance.RestTimes.ToString();
        }

        public void OpenView(WorldBossRewardMsg_22_5 msg) {
            // The message is stored before base.OpenView because HandleAfterOpenView reads
            // rewardMsg.
            this.rewardMsg = msg;
            base.OpenView();
        }

        public override void RegisterUpdateHandler() {
            base.RegisterUpdateHandler();
            // CancelUpdateHandler removes a delegate built from the same method and target, so the
            // unsubscribe matches this subscription.
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        public override void CancelUpdateHandler() {
            base.CancelUpdateHandler();
            Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code) {
            base.DataUpdated(sender, code);
            // The close happens for this code whatever the sender.
            if (code == 0x9c40)
            {
                this.CloseView();
            }
        }

        public override string url =>
            "UI/Boss/WorldBossRewardView.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override bool isDestroy =>
            true;
    }
}
