/*
 * Offers two fixed consumable goods, ids 100136 and 100135, in a view that closes from its button
 * or mask. Init fills each slot's icon, coloured name and description from the goods data.
 * Clicking a slot uses that goods and closes the view. While the view is open, the counts refresh
 * on GoodsMode's UPDATE_GOODS event. Update also refreshes the first slot's cooldown overlay every
 * 0.2 seconds.
 */
namespace com.game.module.main
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using UnityEngine;
    using XLua;

    public class EatView : BaseView<EatView>
    {
        public bool isAutoRoad;
        private UILabel lab_Name1;
        private UILabel lab_Txt1;
        private ItemContainer m_Item1;
        private UILabel lab_Name2;
        private UILabel lab_Txt2;
        private ItemContainer m_Item2;
        private float f_CDTime;

        protected override void Init()
        {
            NGUITools.FindInChild<Button>(gameObject, "btn_close").onClick = o => CloseView();
            NGUITools.FindInChild<UIWidgetContainer>(gameObject, "mask").onClick = o => CloseView();

            m_Item1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item1/icon")).initContainer();
            m_Item1.setTipsActive(false);
            // The same id is repeated in getGoodsVo, the click handler, UseMedicine and UpdateNum,
            // so changing a slot's item means changing all of them.
            m_Item1.setGoods(100136u, 0u, true);
            lab_Name1 = NGUITools.FindInChild<UILabel>(gameObject, "item1/lab_name");
            lab_Txt1 = NGUITools.FindInChild<UILabel>(gameObject, "item1/lab_txt");
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(100136u);
            lab_Name1.text = string.Format(GoodsConst.ConvertColorFormat(goodsVo.color, false), goodsVo.name);
            lab_Txt1.text = goodsVo.desc;

            m_Item2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item2/icon")).initContainer();
            m_Item2.setTipsActive(false);
            m_Item2.setGoods(100135u, 0u, true);
            lab_Name2 = NGUITools.FindInChild<UILabel>(gameObject, "item2/lab_name");
            lab_Txt2 = NGUITools.FindInChild<UILabel>(gameObject, "item2/lab_txt");
            goodsVo = BaseDataMgr.instance.getGoodsVo(100135u);
            lab_Name2.text = string.Format(GoodsConst.ConvertColorFormat(goodsVo.color, false), goodsVo.name);
            lab_Txt2.text = goodsVo.desc;

            NGUITools.FindInChild<Button>(gameObject, "item1").onClick = o =>
            {
                UseMedicine(100136u);
                CloseView();
            };
            NGUITools.FindInChild<Button>(gameObject, "item2").onClick = o =>
            {
                UseMedicine(100135u);
                CloseView();
            };
        }

        /// <summary>
        /// Goods 100136 passes through cooldown, full-health and bag-count checks. Any other id is
        /// used whenever GoodsMode finds a bag entry for it, with no health check.
        /// </summary>
        public void UseMedicine(uint id)
        {
            PCustomDataType.PGoods pGoodsByGoodsId;
            if (id == 100136)
            {
                // While the cooldown for 100136 runs, the click does nothing and shows no message.
                if (!Singleton<Com.Game.Module.Role.SkillMode>.Instance.IsUseEatCDByGoodsID(100136))
                {
                    // At or above maximum HP, the item is refused with a message.
                    if (MeVo.instance.CurHp >= MeVo.instance.Hp)
                    {
                        MessageManager.Show(LanguageManager.GetWord("EatView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                    }
                    else
                    {
                        int goodsCountInBag = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100136, -1);
                        if (goodsCountInBag > 0)
                        {
                            // UseGoods takes the bag entry's own id, not the goods id;
                            // CopyUseGoods receives both.
                            pGoodsByGoodsId = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByGoodsId(id);
                            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(pGoodsByGoodsId.id, string.Empty);
                            // This starts the cooldown that the check above and Update read.
                            Singleton<Com.Game.Module.Role.SkillMode>.Instance.SetUseEatCDByGoodsID(100136);
                            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.CopyUseGoods(pGoodsByGoodsId.id, id);
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("EatView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                        }
                    }
                }
            }
            else
            {
                pGoodsByGoodsId = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByGoodsId(id);
                // A null entry means the goods is not in the bag.
                if (pGoodsByGoodsId != null)
                {
                    Singleton<Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(pGoodsByGoodsId.id, string.Empty);
                    // Unlike 100136, this path reaches a cooldown only through
                    // SetUseEatCDByGoodsID, without checking it first.
                    Singleton<Com.Game.Module.Role.SkillMode>.Instance.SetUseEatCDByGoodsID(id);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("EatView_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The counts refresh each time the view opens.
            UpdateNum();
        }

        protected override void HandleBeforeCloseView()
        {
        }
        
        public override void RegisterUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += new com.game.module.test.DataUpateHandler(this.OnDataUpdate);
        }

        
        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= new com.game.module.test.DataUpateHandler(this.OnDataUpdate);
        }

        private void OnDataUpdate(object sender, int code)
        {
            // Only GoodsMode's UPDATE_GOODS code triggers a refresh; other codes are ignored.
            if ((sender == Singleton<Com.Game.Module.Role.GoodsMode>.Instance) && (code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS))
            {
                this.UpdateNum();
            }
        }

        public void UpdateNum()
        {
            // The int bag count is cast to uint for the slot display.
            m_Item1.setItemCount((uint)Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100136, -1), false, true, null);
            m_Item1.updateGoodsSprite(true);
            m_Item2.setItemCount((uint)Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100135, -1), false, true, null);
            m_Item2.updateGoodsSprite(true);
        }

        public override void Update()
        {
            // Throttles the refresh: with f_CDTime starting at 0, the first update comes once
            // Time.time passes 0.2, and then at most once every 0.2 seconds. Only the first slot
            // shows a cooldown.
            if ((Time.time - f_CDTime) > 0.2f)
            {
                f_CDTime = Time.time;
                m_Item1.SetCD(Singleton<Com.Game.Module.Role.SkillMode>.Instance.GetUseEatCDRateByGoodsID(100136));
            }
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
