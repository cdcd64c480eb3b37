/*
 * Shows a top-layer popup, one goods item at a time, from a queue of goods ids that have no
 * duplicates. Each AddItems call queues the id and opens the view, and opening shows the first
 * queued id. The use button opens ShouHuExpireTip for the shown id and moves to the next one. When
 * the queue runs out, the view closes, and closing empties whatever is left. While registered, a
 * goods-update event advances the queue when it names the current id, or otherwise drops that id
 * from the queue.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.ShouHu;
using UnityEngine;

namespace com.game.module.Bag
{
    public class GoodsAddTimeTip : BaseView<GoodsAddTimeTip>
    {
        public override string url
        {
            get { return "UI/Bag/GoodsAddTimeTip.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        private ItemContainer ic;

        private Button btnUse;
        private uint curGoodsId;
        /// <summary>
        /// Queue of ids waiting to be shown; the shown id is taken out of it and kept in
        /// curGoodsId.
        /// </summary>
        List<uint> goodsList = new List<uint>();

        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = o =>
            {
                CloseView();
            };

            ic = FindChild("anchor/item").AddMissingComponent<ItemContainer>().initContainer();

            btnUse = FindInChild<Button>("anchor/btn_equip");
            btnUse.onClick = OnClick;
        }

        /// <summary>
        /// Duplicate ids are ignored, but OpenView is called on every add.
        /// </summary>
        public void AddItems(PCustomDataType.PGoods item)
        {
            if (!goodsList.Contains(item.goodsId))
            {
                goodsList.Add(item.goodsId);
            }
            base.OpenView();
        }
        
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateGoods();
        }

        protected override void HandleBeforeCloseView()
        {
            // Ids still queued at close are discarded, so they are not shown when the view next
            // opens.
            goodsList.Clear();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            GoodsMode.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            GoodsMode.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }

        private void DataUpdateWithParam(object sender, int code, object param)
        {
            // Only the UPDATE_SHOUHU_EXPIRE_GOODS code is handled, and its param must hold a uint
            // goods id because of the unboxing cast.
            if (GoodsMode.Instance.UPDATE_SHOUHU_EXPIRE_GOODS == code)
            {
                uint goodsId = (uint)param;
                if (curGoodsId == goodsId)
                {
                    UpdateGoods();
                }
                else
                {
                    int idx = goodsList.IndexOf(goodsId);
                    if (idx != -1 )
                    {
                        goodsList.RemoveAt(idx);
                    }
                }
            }
        }

        private void UpdateGoods()
        {
            // 0 marks that nothing is shown, so a goods id of 0 would close the view instead of
            // being displayed.
            curGoodsId = 0;
            if (goodsList.Count > 0)
            {
                curGoodsId = goodsList[0];
                goodsList.RemoveAt(0);
            }

            if (curGoodsId == 0)
            {
                CloseView();
                return;
            }

            ic.setGoods(curGoodsId, 0, true);
            ic.updateGoodsSprite(true);
        }

        private void OnClick(GameObject go)
        {
            PCustomDataType.PGoods goodsVo = GoodsMode.Instance.GetPGoodsByGoodsId(curGoodsId);

            // If the player no longer holds this goods, an expire value of 0 is passed; the popup
            // then moves straight on to the next queued id.
            ShouHuExpireTip.Instance.OpenView(curGoodsId, goodsVo != null ? goodsVo.expire : 0);
            UpdateGoods();
        }
    }
}
