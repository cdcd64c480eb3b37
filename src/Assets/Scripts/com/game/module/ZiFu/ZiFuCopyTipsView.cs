using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// The result tip of a rune fight: a win or a loss mark with the robbed rewards that
    /// ZiFuMode.ziFuAttackAwards holds, and a button that closes it.
    /// </summary>
    internal class ZiFuCopyTipsView : BaseView<ZiFuCopyTipsView>
    {
        public override string url => "UI/ZiFu/ZiFuCopyTipsView.assetbundle";

        public override ViewLayer layerType => ViewLayer.HighLayer;

        public override bool isDestroy => true;

        private bool win;

        private List<ItemContainer> items;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };
            // As many slots as a target card shows rewards (ZiFuRoleItemView).
            items = new List<ItemContainer>();
            for (int i = 1; i <= 3; i++)
            {
                items.Add(FindChild("items/" + i).AddComponent<ItemContainer>().initContainer());
            }
        }

        public void openResultView(bool win)
        {
            this.win = win;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            FindChild("win").SetActive(win);
            FindChild("lose").SetActive(!win);
            List<PGoodsSimple> awards = Singleton<ZiFuMode>.Instance.ziFuAttackAwards;
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetActive(i < awards.Count);
                if (i < awards.Count)
                {
                    items[i].setGoods(awards[i].id, 0, true);
                    items[i].SetBind(awards[i].bind);
                    items[i].updateGoodsSprite(true);
                    items[i].setItemCount(awards[i].count);
                }
            }
        }
    }
}
