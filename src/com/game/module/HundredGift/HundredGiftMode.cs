/*
 * Holds the last gift info message and tells listeners of changes through two update codes: one
 * when a new message replaces the data, one after a purchase. isShow is true only when the first
 * gift exists and is not yet bought (state 1).
 */
using Proto;
using com.game.module.test;

namespace Com.Game.Module.HundredGift
{
    public class HundredGiftMode : BaseMode<HundredGiftMode>
    {
        public readonly int UPDATE_HUNDRED_GIFT_INFO = 1;      // 只显示优惠礼包
        public readonly int UPDATE_HUNDRED_GIFT = 2;           // 所有的优惠礼包界面都关闭

        /// <summary>
        /// 优惠礼包数据
        /// </summary>
        public GiftHundredInfoMsg_29_91 m_GiftInfo;

        public bool isShow() {
            return (m_GiftInfo != null && m_GiftInfo.list.Count > 0 && m_GiftInfo.list[0].state != 1);
        }

        /// <summary>
        /// 更新推送礼包数据
        /// </summary>
        public void UpdateGiftsInfo(GiftHundredInfoMsg_29_91 msg)
        {
            m_GiftInfo = msg;
            DataUpdate(UPDATE_HUNDRED_GIFT_INFO);
        }

        /// <summary>
        /// 更新推送礼包数据
        /// </summary>
        public void UpdateGiftsInfo(uint id)
        {
            // Marks the first gift with a matching id as bought. UPDATE_HUNDRED_GIFT is raised
            // even when no data is held or no id matches.
            if (m_GiftInfo != null)
            {
                foreach (var item in m_GiftInfo.list)
                {
                    if (item.id == id)
                    {
                        item.state = 1;
                        break;
                    }
                }
            }
            DataUpdate(UPDATE_HUNDRED_GIFT);
        }
    }
}
