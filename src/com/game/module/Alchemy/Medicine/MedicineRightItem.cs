/*
 * Shows one medicine consumable row: Init binds the row object and finds its experience label,
 * name label and item icon, and SetItemInfo fills them from a MedicineItemInfo. Init must run
 * before SetItemInfo, which writes to the widgets it finds.
 */
using com.game.data;
using com.game.manager;
using UnityEngine;

namespace  com.game.module.Alchemy.Medicine
{

    /// <summary>
    /// 药剂消耗显示
    /// </summary>
    public class MedicineRightItem
    {
        GameObject medicineItemGameObejct;
        UILabel expLabel;
        UILabel nameLabel;
        ItemContainer icon;
        MedicineItemInfo itemData;

        public MedicineRightItem() { }

        public GameObject gameObejct { get { return medicineItemGameObejct; } }

        public void Init(GameObject obj)
        {
            medicineItemGameObejct = obj;
            initView();
        }

        private void initView()
        {
            this.expLabel = NGUITools.FindInChild<UILabel>(medicineItemGameObejct, "exp");
            this.nameLabel = NGUITools.FindInChild<UILabel>(medicineItemGameObejct, "name");
            // Adds an ItemContainer if the icon object lacks one; item tips are turned off for
            // this icon.
            icon = NGUITools.FindChild(medicineItemGameObejct, "icon").AddMissingComponent<ItemContainer>().initContainer();
            icon.setTipsActive(false);
        }

        public void SetItemInfo(MedicineItemInfo info)
        {
            itemData = info;
            expLabel.text = itemData.exp + LanguageManager.GetWord("MedicineRightItem_100");
            nameLabel.text = itemData.name;
            icon.setGoods(itemData.goodsId);
            // count is cast to uint before being shown on the icon.
            icon.setItemCount((uint) itemData.count);
            icon.updateGoodsSprite();        
        }

        public void Dispose()
        {
            // Only drops the stored data; the row object and widgets stay bound.
            itemData = null;
        }
    }
}
