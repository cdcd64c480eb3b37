/*
 * One gift slot: Init finds the day label and prepares an item container, and SetInfo, which needs
 * Init first, fills them from a PDailyGiftItem. Only the first reward entry is shown.
 */
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.DaysGift
{
    /// <summary>
    /// One slot of the login gift window: its days and its first goods.
    /// </summary>
    public class DaysGiftItem : MonoBehaviour
    {
        private UILabel lab_day;
        private ItemContainer item;

        public void Init()
        {
            lab_day = NGUITools.FindInChild<UILabel>(gameObject, "day");
            item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "item")).initContainer();
        }

        public void SetInfo(PDailyGiftItem info)
        {
            // val is printed as the day count, unformatted.
            lab_day.text = info.val.ToString();
            // An empty reward list leaves the slot's goods as they were, so a reused slot may
            // still show earlier goods.
            if (info.reward.Count > 0)
            {
                item.setGoods(info.reward[0].id, 0);
                // The count is applied after setGoods and before the sprite refresh, so the icon
                // is redrawn with the new goods and count together.
                item.setItemCount(info.reward[0].count, true, false);
                item.updateGoodsSprite();
            }
        }
    }
}
