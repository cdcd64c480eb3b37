/*
 * Shows the per-round boss-summon reward popup with the reward items and the player's damage.
 * Callers open it through OpenView(msg), which stores the message before the base OpenView so that
 * HandleAfterOpenView can read it. Init takes the first award slot as a template, finds the damage
 * label and makes a click on the mask close the popup. The view is destroyed on close.
 */
using Com.Game.Module.Manager;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
    public class SummonBossRewardView : BaseView<SummonBossRewardView>
    {
        public override string url
        {
            get { return "UI/SummonBoss/SummonBossRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.SCALE; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private GameObject template;

        private SummonBossRoundRewardMsg_47_3 rewardMsg;


        #region 组件
        private UILabel labDamage;
        private UILabel labItemName;
        #endregion


        public override void Destroy()
        {
            base.Destroy();  
            labItemName = null;
            labDamage = null;
        }

        protected override void Init()
        {
            FindInChild<Button>("mask").onClick = (GameObject obj) =>
            {
                CloseView();
            };
            template = FindChild("window/body/Awards/grid/Award0");
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
        }

        protected override void HandleAfterOpenView()
        {
            if (rewardMsg.reward.Count > 0)
            {
                // Slots 1 and up are found by name or cloned from Award0 under the same grid;
                // Award0 itself is filled last, with the first reward.
                for (int i = 1; i < rewardMsg.reward.Count; i++)
                {
                    GameObject go = FindChild("window/body/Awards/grid/Award" + i);

                    if (go == null)
                    {
                        go = NGUITools.AddChild(template.transform.parent.gameObject, template);
                        go.name = "Award" + i;
                    }
                    InitItem(go, rewardMsg.reward[i]);
                }

                InitItem(template, rewardMsg.reward[0]);
            }
            // Hides every slot past the reward count: with 3 rewards and 5 slots, slots 3 and 4
            // are hidden, and with no rewards Award0 is hidden too.
            for (int i = rewardMsg.reward.Count; i < template.transform.parent.childCount; i++)
                template.transform.parent.GetChild(i).gameObject.SetActive(false);

            labDamage.text = rewardMsg.myDamge.ToString();
        }

        void InitItem(GameObject go, PCustomDataType.PGoodsSimple p)
        {
            // Adds ItemContainer to the slot's item child if missing, then resets it to the empty
            // icon before setting id, count, bind flag and sprite.
            ItemContainer cnt = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "item")).initContainer();

            Singleton<ItemManager>.Instance.InitItem(cnt, Singleton<ItemManager>.Instance.EMPTY_ICON, com.game.consts.ItemType.BaseGoods, true);

            cnt.setGoods(p.id, 0, true);

            cnt.setItemCount(p.count, true);

            cnt.SetBind(p.bind);

            cnt.updateGoodsSprite(true);


            // The name comes from the goods table by the same id.
            NGUITools.FindInChild<UILabel>(go, "itemName").text = com.game.manager.BaseDataMgr.instance.getGoodsVo(p.id).name;

        }

        /// <summary>
        /// Entry point for this popup; rewardMsg has to be set here before the base OpenView runs
        /// HandleAfterOpenView.
        /// </summary>
        public void OpenView(SummonBossRoundRewardMsg_47_3 msg)
        {
            rewardMsg = msg;
            OpenView();
        }
    }
}
