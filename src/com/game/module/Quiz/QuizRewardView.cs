/*
 * Shows the quiz result reward: the gold goods icon with its count and name, and the right-answer
 * count out of 30 with a percentage. Callers pass the result message to OpenView(msg), which
 * stores it before the base open so that HandleAfterOpenView can read it. Because isDestroy is
 * true, Destroy also drops the cached widget references.
 */
using com.game;
using com.game.module.test;
using Proto;
using UnityEngine;
using com.game.data;
using com.game.manager;

namespace com.game.module.Quiz
{
    public class QuizRewardView : BaseView<QuizRewardView>
    {
        public override string url
        {
            get
            {
                return "UI/Quiz/QuizRewardView.assetbundle";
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

        private QuizQuizResultMsg_46_3 rewardMsg;

        public override void Destroy()
        {
            base.Destroy();
            item = null;
            labItemName = null;
            labTime = null;
        }

        private UILabel labTime;
        private UILabel labItemName;
        private ItemContainer item;

        protected override void Init()
        {
            // Clicking the background mask closes the view.
            FindInChild<Button>("mask").onClick = delegate(GameObject obj)
            {
                CloseView();
            };
            item = FindChild("window/body/Award/item").AddMissingComponent<ItemContainer>().initContainer();
            labItemName = FindInChild<UILabel>("window/body/Award/itemName");

            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            uint goldId = 900003u;

            item.setGoods(goldId);
            item.setItemCount(rewardMsg.gold);
            item.updateGoodsSprite();

            labItemName.text = BaseDataMgr.instance.getGoodsVo(goldId).name;

            // Uses integer division, so 17 right gives 17*100/30 = 56 and shows "17/30 (56%)".
            labTime.text = rewardMsg.bingoNum + "/30 (" + rewardMsg.bingoNum * 100 / 30 + "%)";
        }

        /// <summary>
        /// HandleAfterOpenView reads rewardMsg, so the message has to be stored before
        /// base.OpenView runs.
        /// </summary>
        public void OpenView(QuizQuizResultMsg_46_3 msg)
        {
            rewardMsg = msg;

            base.OpenView();
        }
    }
}
