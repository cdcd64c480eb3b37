/*
 * Displays one goods entry in a copy's reward list: an ItemContainer on the "Item" child plus a
 * name label. Init must be called first, since it creates the container and clears the ID, the
 * name label and the looked-up item data. SetMessage then binds a goods id, restyles the slot's
 * layers and looks up the item's SysItemVo. ChangeInfo and ChangeGoldInfo later rewrite the count
 * label, either with a number or with free text.
 */
namespace com.game.module.battle
{
    using com.game.data;
    using com.game.manager;
    using UnityEngine;
    using XLua.LuaDLL;
    using XLua;

    public class CopyShowGoodsItem : MonoBehaviour
    {
        public ItemContainer GoodsItem;
        public uint ID;
        private UILabel NameWithCount;
        private SysItemVo Vo;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_ChangeGoldInfo;
        private static DelegateBridge __Hotfix0_ChangeInfo;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_SetMessage;

        public CopyShowGoodsItem()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        public void ChangeGoldInfo(string desc)
        {
            DelegateBridge bridge = __Hotfix0_ChangeGoldInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, desc);
            }
            else
            {
                UILabel countLabel = this.GoodsItem.FindInChild<UILabel>("num");
                // Free text uses font size 20, smaller than the 22 that SetMessage sets.
                countLabel.fontSize = 20;
                countLabel.text = desc;
            }
        }

        public void ChangeInfo(uint Count)
        {
            DelegateBridge bridge = __Hotfix0_ChangeInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp106(this, Count);
            }
            else
            {
                this.GoodsItem.setItemCount(Count, true, true, null);
            }
        }

        public void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // AddMissingComponent reuses an ItemContainer already on the child or adds one.
                this.GoodsItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "Item"));
                this.GoodsItem.initContainer();
                this.NameWithCount = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
                this.NameWithCount.text = string.Empty;
                this.Vo = null;
                // ID 0 means no goods are bound yet.
                this.ID = 0;
            }
        }

        public void SetMessage(uint goodsId)
        {
            DelegateBridge bridge = __Hotfix0_SetMessage;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp106(this, goodsId);
            }
            else
            {
                this.ID = goodsId;
                // The goods are shown with count 0 here; ChangeInfo sets the real count later.
                this.GoodsItem.setGoods(goodsId, 0, true);
                this.GoodsItem.updateGoodsSprite(true);
                // The depths stack the background effect at 1501 under the frame at 1503, and the
                // count label at 3000 above both.
                this.GoodsItem.FindInChild<UISprite>("effect_background").depth = 0x5dd;
                this.GoodsItem.FindInChild<UISprite>("pzk").depth = 0x5df;
                UILabel countLabel = this.GoodsItem.FindInChild<UILabel>("num");
                countLabel.depth = 0xbb8;
                countLabel.fontSize = 0x16;
                // The item's data is looked up by the same id that was passed to the container.
                this.Vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            }
        }
    }
}
