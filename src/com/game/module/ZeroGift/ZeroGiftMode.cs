/*
 * Client-side state for a zero-price gift feature: it stores the gift list and the daily return
 * list from server messages, and derives flags for showing the feature icon and a main-screen
 * highlight. Each handler updates or reads the stored lists, recomputes IsShowMainHHHD through
 * updateIsShowHHHd, then calls DataUpdate with UPDATE_INFO or UPDATE_INFO_RETURN so listeners
 * refresh. Reward handlers first queue the received goods into the new-items alert. The flag is
 * recomputed before DataUpdate, so listeners read current values.
 */
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;


namespace Com.Game.Module.ZeroGift
{
    public class ZeroGiftMode : BaseMode<ZeroGiftMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate; 1 marks a gift-list change and 2 marks a return-list
        /// change.
        /// </summary>
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_INFO_RETURN = 2;

        public bool isShow = false;
        public List<PZeroGift> giftInfo = new List<PZeroGift>();
        public List<PZeroReturn> returnInfo = new List<PZeroReturn>();

        public bool [] firstHHHDList = new bool[]{true,true,true };
        public bool firstOpen = true;

        /// <summary>
        /// 返利信息字典
        /// </summary>
        public Dictionary<int, List<PZeroReturn>> returnInfoDic
            = new Dictionary<int, List<PZeroReturn>>();

        public bool IsOpenZeroGift
        {
            get
            {
                // Both the open-level check for id 310 and the server-driven isShow flag must be
                // true.
                return OpenLevelLimitManager.CheckOpenState(310, false) &&
                    isShow;
            }
        }

        public bool IsFirstShowHHHD = true;
        public bool IsShowMainHHHD = false;
        /// <summary>
        /// The return part of the result reads the lists in returnInfoDic, and returnInfo only has
        /// to be non-null.
        /// </summary>
        public void updateIsShowHHHd()
        {
            bool hasReturnRp = false;
            foreach (var item in returnInfoDic.Values)
            {
                if (item.FindAll(o => o.state == 1).Count > 0)
                {
                    hasReturnRp = true;
                    break;
                }
            }
            // True when any gift has state 1, or when any return entry in returnInfoDic has state
            // 1.
            IsShowMainHHHD = (giftInfo != null && giftInfo.FindAll(o => o.state == 1).Count > 0
                              && giftInfo.FindAll(p => p.remianTime == 0).Count >= 0) || (returnInfo != null && hasReturnRp);
        }



        //请求下界面信息返回
        public void UpdateGiftInfo(GiftZeroInfoMsg_29_76 msg)
        {
            giftInfo = msg.giftInfo;
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO);
        }

        //请求返利信息返回
        public void UpdateGiftReturnInfo(GiftZeroRewardInfoMsg_29_77 msg)
        {
            returnInfo = msg.returnInfo;
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO_RETURN);
        }

        /// <summary>
        /// Example: a gift id whose gift has remianTime 0 and state 0 is skipped, even if its
        /// returns are still unclaimed.
        /// </summary>
        public void UpdateShowIcon()
        {
            isShow = false;
            foreach (var id in returnInfoDic.Keys)
            {
                if (giftInfo.Find(e => e.id == id) != null &&
                    giftInfo.Find(e => e.id == id).remianTime <= 0 &&
                    giftInfo.Find(e => e.id == id).state == 0)
                {
                    continue;
                }

                // Any return entry whose state is not 2 makes the icon visible, and the loop stops
                // there.
                if (returnInfoDic[id].Find(o => o.state != 2) != null)
                {
                    isShow = true;
                    break;
                }
            }
        }

        public void updateInfo()
        {
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO);
        }

        //领取每日的返利请求返回
        public void updateReturnRewardInfo(GiftZeroGetReturnRewardMsg_29_80 msg)
        {
            // Uses the first return entry whose day matches the message.
            var pzeroreturn = returnInfo.Find(o => o.day == msg.day);
            var item = BaseDataMgr.instance.GetDataById<SysItemVo>(pzeroreturn.goodsId);

            byte useBindGold = 0;
            // Goods id 900001 is passed with flag 0, and every other id with flag 1.
            if (pzeroreturn.goodsId == 900001) useBindGold = 0;
            else useBindGold = 1;     

            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(pzeroreturn.goodsId, pzeroreturn.num, useBindGold);
            // Called once after all goods are queued.
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);

            updateIsShowHHHd();

    
            DataUpdate(UPDATE_INFO_RETURN);
        }

 
        //领取每日的返利时间过了之后改变
        public void updateReturnInfo()
        {
            updateIsShowHHHd();
            DataUpdate(UPDATE_INFO_RETURN);
        }

        //领取奖励
        public void updateActiveRewardInfo(ushort id, bool isMsg = false)
        {
            // Goods are queued only for message-driven calls, each with its own bind value.
            if (isMsg)
            {
                List<PGoodsSimple> listitem = giftInfo.Find(o => o.id == id).zeroReward;
                for (int i = 0; i < listitem.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(listitem[i].id, listitem[i].count, listitem[i].bind);
                }

                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }

            updateIsShowHHHd();
            // Both codes are raised, so listeners of either list refresh.
            DataUpdate(UPDATE_INFO);
            DataUpdate(UPDATE_INFO_RETURN);
        }
    }
}
