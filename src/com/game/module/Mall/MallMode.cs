/*
 * Keeps the mall's client-side state and sends the mall, pay and first-pay requests. Pages of
 * goods arrive whole in updateLimitInfo and are cached in limit by page. ApplyLimitInfo therefore
 * asks the server again only when a page is missing or a refresh is forced. Buy, gift and
 * bound-diamond answers then patch the counts of the cached entries in place. Payment keeps the
 * last SDKPayData in payData until the server's order reply hands it to MySDKManager. Most changes
 * end with DataUpdate and one of the UPDATE codes, which views hear through dataUpdated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Mall;
using Assets.Scripts.com.game.module.VIP;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;
using static com.game.Main;

namespace com.game.module.Mall
{
    /// <summary>
    /// The mall's data: each page's goods and left tabs, the limited-buy log and liveness, the
    /// pay goods and their store codes, the first-pay state. Views listen through dataUpdated.
    /// </summary>
    public class MallMode : BaseMode<MallMode>
    {
        /// <summary>
        /// Cast straight from the server's byte, so any value is taken; only CANNOT makes
        /// IsFirstPay false.
        /// </summary>
        public enum FirstPayStatus
        {
            CANNOT = 0,
            CANGET = 1,
            GOT = 2
        }

        public readonly int UPDATE_LIMIT_INFO = 1;
        public readonly int UPDATE_BUY_INFO = 2;
        public readonly int UPDATE_FIRST_PAY_INFO = 3;
        public readonly int UPDATE_FIRST_PAY_REWARD = 4;
        public readonly int UPDATE_VIPREWARD = 5;
        public readonly int UPDATE_LIVENESS = 6;
        public readonly int UPDATE_REWARD = 7;
        public readonly int UPDATE_BOX = 8;
        public readonly int UPDATE_LOG = 9;
        public readonly int UPDATE_ZHEGOUSHANGDIAN = 10;
        public readonly int UPDATE_VIP_SHOP_RED_TIPS = 11;
        public readonly int UPDATE_VIP_RED_POINT_UPDATE = 12;

        /// <summary>Each page's goods, by page (1 the diamond shop, 3 VIP packs, 4 limited buy...).</summary>
        public Dictionary<byte, List<PLimitGoods>> limit = new Dictionary<byte, List<PLimitGoods>>();
        /// <summary>
        /// The left tabs of each page, stored beside limit from the same 15_2 reply.
        /// </summary>
        private Dictionary<byte, List<PSubTypeInfo>> subTypeInfos = new Dictionary<byte, List<PSubTypeInfo>>();

        public byte subType = 1;
        /// <summary>
        /// Tabs made by MakeLeftItems, kept for reuse; the limited-buy page keeps its own list
        /// below.
        /// </summary>
        public List<GameObject> list_leftItem = new List<GameObject>();
        public List<GameObject> list_leftItem_buylimit = new List<GameObject>();
        public bool IsChangeList;
        public bool isShowShopRedTips;
        public bool isShowbtn_limitValue;
        public bool VipRedPoint;
        public bool CanGif = true;

        public uint PushGoodsID;
        public byte PushGoodsPage;
        public float PushGoodsCountdown;

        public bool BuyLimitViewIsOpen;
        public bool isFirstOpenButLimitView = true;
        public List<uint> fitstOpenBuyLimitList = new List<uint>();
        public List<PBuyTarget> BuyTargetBoxList = new List<PBuyTarget>();
        public uint CurLivenessValue;
        public byte GetRewardId;
        public List<PBuyLog> buyLogList = new List<PBuyLog>();

        public FirstPayStatus firstPayStatus = FirstPayStatus.CANNOT;
        public List<uint> vipGiftLevels = new List<uint>();
        public int mouthCardLeftDay;

        private List<PKeyValue> payInfo = new List<PKeyValue>();
        private Dictionary<int, string> goodsCodes = new Dictionary<int, string>();
        private SDKPayData payData;

        public bool IsFirstPay
        {
            get { return firstPayStatus != FirstPayStatus.CANNOT; }
        }

        /// <summary>The first-pay gift row that is shown and taken next.</summary>
        public SysVipGiftVo nextipGiftVo
        {
            // Always looks up the gift row with id 0.
            get { return BaseDataMgr.instance.GetDataById<SysVipGiftVo>(0); }
        }

        #region 商城
        public void ApplyLimitInfo(byte page, bool force)
        {
            // A page already held is shown again without asking, unless force is set.
            if (!force && limit.ContainsKey(page))
            {
                // Fires the same code as a fresh reply, so views redraw from the cached page.
                DataUpdate(UPDATE_LIMIT_INFO);
                return;
            }
            AppNet.gameNet.send(Module_15.write_15_2(page));
        }

        public void ApplyBuyGoods(byte page, uint id, uint num)
        {
            AppNet.gameNet.send(Module_15.write_15_1(page, id, num));
        }

        public void ApplyServLimitBuyLog()
        {
            AppNet.gameNet.send(Module_15.write_15_6());
        }

        public void ApplyBuyLivenessInfo()
        {
            AppNet.gameNet.send(Module_15.write_15_7());
        }

        public void ApplyGetBuyReward(byte id)
        {
            AppNet.gameNet.send(Module_15.write_15_8(id));
        }

        public void updateLimitInfo(MallLimitInfoMsg_15_2 msg)
        {
            // A page's goods and tabs are replaced whole, and from then on the page counts as
            // cached.
            limit[msg.page] = msg.limit;
            subTypeInfos[msg.page] = msg.list;
            DataUpdate(UPDATE_LIMIT_INFO);
        }

        public void updateBuyGoods(MallBuyGoodsMsg_15_1 msg)
        {
            // Looks the goods up by page and mall id; goods not cached only fire the update.
            PLimitGoods goods = GetLimitGoods(msg.page, msg.id);
            // sum 0 means no stock limit, so only limited goods count down.
            if (goods != null && goods.sum != 0)
            {
                // Clamped at 0 instead of wrapping: count 5 less num 2 leaves 3, and count 1 less
                // num 3 leaves 0.
                goods.count = goods.count > msg.num ? goods.count - msg.num : 0;
            }
            DataUpdate(UPDATE_BUY_INFO);
        }

        public void updateGiftGoods(MallGiveGoodsMsg_15_3 msg)
        {
            PLimitGoods goods = GetLimitGoods(msg.page, msg.id);
            if (goods != null)
            {
                // giveMax is always updated; the stock count is updated only for limited goods,
                // and it takes the server's remaining number.
                goods.giveMax = msg.giveMax;
                if (goods.sum != 0)
                {
                    goods.count = msg.restServerNum;
                }
            }
            DataUpdate(UPDATE_BUY_INFO);
        }

        public void UpdateCanBuyByBindDiamond(MallUpdatDiamBindGoodsMsg_15_9 msg)
        {
            // Every cached page holding that mall id gets the new count, whatever its stock limit.
            foreach (List<PLimitGoods> list in limit.Values)
            {
                PLimitGoods goods = list.Find(p => p.id == msg.mallId);
                if (goods != null)
                {
                    goods.count = msg.canBuyNum;
                }
            }
            DataUpdate(UPDATE_BUY_INFO);
        }

        public List<PLimitGoods> getPlimitgoods(byte page)
        {
            List<PLimitGoods> list;
            if (limit.TryGetValue(page, out list))
            {
                // Returns the cached list itself, so changes to it change the cache; an unknown
                // page gets a new empty list that is not stored.
                return list;
            }
            return new List<PLimitGoods>();
        }

        public List<PLimitGoods> getListPlimitgoods(byte page, byte subType)
        {
            return getPlimitgoods(page).FindAll(p => p.subType == subType);
        }

        /// <summary>The page's entry that sells the goods, or null.</summary>
        public PLimitGoods GetPLimitgoods(byte page, uint goodsId)
        {
            // Matches by the first item's id only; entries with no items are skipped.
            return getPlimitgoods(page).Find(p => p.items.Count > 0 && p.items[0].id == goodsId);
        }

        /// <summary>The page's entry with the mall id, or null.</summary>
        public PLimitGoods GetLimitGoods(byte page, uint id)
        {
            return getPlimitgoods(page).Find(p => p.id == id);
        }

        public List<PSubTypeInfo> GetListSubTypeInfo(byte page)
        {
            List<PSubTypeInfo> list;
            subTypeInfos.TryGetValue(page, out list);
            // Null for a page not cached yet, since TryGetValue leaves list null.
            return list;
        }

        public int CompareListsubTypeFunc(PSubTypeInfo a, PSubTypeInfo b)
        {
            // Ascending by subType, for use with List.Sort.
            return a.subType.CompareTo(b.subType);
        }

        /// <summary>
        /// One left tab per sub type, cloned from item under parent; the tabs made before are
        /// reused.
        /// </summary>
        public void MakeLeftItems(GameObject parent, byte openType, int count, GameObject item, List<PSubTypeInfo> list)
        {
            MakeTabs(list_leftItem, parent, openType, count, item, list);
        }

        public void MakeLeftItemsbuylimit(GameObject parent, byte openType, int count, GameObject item, List<PSubTypeInfo> list)
        {
            MakeTabs(list_leftItem_buylimit, parent, openType, count, item, list);
        }

        private void MakeTabs(List<GameObject> tabs, GameObject parent, byte openType, int count, GameObject item, List<PSubTypeInfo> list)
        {
            // Hides the template so only the clones show.
            item.SetActive(false);
            // Runs to the larger count: with count 3 and 5 tabs, tabs 0 to 2 are set and 3 and 4
            // hidden; with count 5 and 3 tabs, tabs 3 and 4 are cloned. list needs at least count
            // entries.
            for (int i = 0; i < Math.Max(count, tabs.Count); i++)
            {
                if (i >= count)
                {
                    tabs[i].SetActive(false);
                    continue;
                }
                if (i >= tabs.Count)
                {
                    tabs.Add(NGUITools.AddChild(parent, item));
                }
                GameObject tab = tabs[i];
                tab.SetActive(true);
                // AddMissingComponent keeps the LeftSubType already on a reused tab and adds one
                // to a new clone.
                NGUITools.AddMissingComponent<LeftSubType>(tab).SetInfo(tab, openType, list[i]);
            }
            // Parents without a UIGrid get no layout pass.
            UIGrid grid = parent.GetComponent<UIGrid>();
            if (grid != null)
            {
                grid.Reposition();
            }
        }

        public void BuyLogInfo(MallServLimitBuyLogMsg_15_6 msg)
        {
            // Stored without DataUpdate, so readers take buyLogList when they need it.
            buyLogList = msg.log;
        }

        public void LivenessInfo(MallBuyLivenessInfoMsg_15_7 msg)
        {
            // Replaces the liveness value and the target boxes with the reply's.
            CurLivenessValue = msg.buyTimes;
            BuyTargetBoxList = msg.targets;
            DataUpdate(UPDATE_LIVENESS);
        }

        public void RewardCallback(byte id)
        {
            GetRewardId = id;
            // The taken target is set to state 1 in place, and GetRewardId tells listeners which
            // one it was; an unknown id only fires the update.
            PBuyTarget target = BuyTargetBoxList.Find(p => p.id == id);
            if (target != null)
            {
                target.state = 1;
            }
            DataUpdate(UPDATE_REWARD);
        }

        /// <summary>The VIP level went up: the VIP pages' buy limits are asked for again.</summary>
        public void VipUp()
        {
            // Page 3 is asked for again only if it was cached, and force gets past the cache
            // check.
            if (limit.ContainsKey(3))
            {
                ApplyLimitInfo(3, true);
            }
        }
        #endregion

        #region 自动购买
        /// <summary>
        /// Asks before buying the goods from the diamond shop (bound diamonds when useBindDiamond)
        /// when the bag lacks it; okFun goes on with the action that buys it.
        /// </summary>
        public void ShowAutoBuyView(uint goodsId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            ConfirmMgr.Instance.ShowCommonAlert(AutoBuyText(goodsId, useBindDiamond, 1), confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        public void ShowAutoBuyViewAndClose(uint goodsId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null, ClickCallback closeFun = null)
        {
            ConfirmMgr.Instance.ShowCommonAlertAndClose(AutoBuyText(goodsId, useBindDiamond, 1), confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"), closeFun);
        }

        /// <summary>The sweep item, num of them at once.</summary>
        public void ShowAutoBuyViewSangDang(uint goodsId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null, uint num = 1)
        {
            ConfirmMgr.Instance.ShowCommonAlert(AutoBuyText(goodsId, useBindDiamond, num), confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private string AutoBuyText(uint goodsId, bool useBindDiamond, uint num)
        {
            // The price comes from the diamond shop page, 1, times num: price 20 and num 5 give
            // 100. Goods not sold there show price 0, and goods with no item row show their id as
            // the name. The word is formatted with price, name and num in that order.
            PLimitGoods goods = GetPLimitgoods(1, goodsId);
            uint price = goods != null ? goods.price * num : 0;
            SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
            string name = itemVo != null ? itemVo.name : goodsId.ToString();
            return string.Format(LanguageManager.GetWord(useBindDiamond ? "MallMode_200" : "MallMode_100"), price, name, num);
        }
        #endregion

        #region 充值
        public void updatePayInfo(PayPayGoodsInfoMsg_45_3 msg)
        {
            payInfo = msg.list;
        }

        /// <summary>info1 holds the money amounts and info2 the store codes, '|'-separated in the same order.</summary>
        public void updateGoodsCode(string info1, string info2)
        {
            // Cleared first, so the codes always come from the last call only.
            goodsCodes.Clear();
            string[] money = info1.Split('|');
            string[] codes = info2.Split('|');
            // Pairs by position up to the shorter list: "6|30" with "a|b" maps 6 to a and 30 to b.
            // An amount that is not a number is skipped, and a repeated amount keeps its last
            // code.
            for (int i = 0; i < money.Length && i < codes.Length; i++)
            {
                int value;
                if (int.TryParse(money[i], out value))
                {
                    goodsCodes[value] = codes[i];
                }
            }
        }

        public string GetGoodsCode(int money)
        {
            string code;
            // An amount with no code gives an empty string.
            return goodsCodes.TryGetValue(money, out code) ? code : string.Empty;
        }

        public int GetDefaultPayMode()
        {
            return 0;
        }

        /// <summary>The server makes the order first (45_6); its reply hands the order to the SDK.</summary>
        public void ApplyPayOrderInfo(SDKPayData data)
        {
            // Kept for the 45_6 reply; a second request before that reply replaces it.
            payData = data;
            AppNet.gameNet.send(Module_45.write_45_6((uint)data.amount));
        }

        public void GetPayOrderInfo(PayGioneePayOrderMsg_45_6 msg)
        {
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            if (payData != null)
            {
                // The server's order id is filled in before the SDK is called; with no payData,
                // the reply goes no further than the code check.
                payData.orderId = msg.order;
                MySDKManager.SDKPay(payData);
            }
        }

        /// <summary>Channels that pay with a server-signed order ask for it (45_33) first.</summary>
        public void UcPayInfo(SDKPayData data)
        {
            payData = data;
            AppNet.gameNet.send(Module_45.write_45_33((uint)data.amount, data.productId));
        }

        public void MeiZuPayInfo(SDKPayData data)
        {
            // Forwards to UcPayInfo, as the four channel methods below do.
            UcPayInfo(data);
        }

        public void HuaWeiPayInfo(SDKPayData data)
        {
            UcPayInfo(data);
        }

        public void JinLiPayInfo(SDKPayData data)
        {
            UcPayInfo(data);
        }

        public void YiBuPayInfo(SDKPayData data)
        {
            UcPayInfo(data);
        }

        public void AiXiuPayInfo(SDKPayData data)
        {
            UcPayInfo(data);
        }

        public void GetUcPayInfo(string orderInfo)
        {
            if (payData != null)
            {
                // The order string from the server goes into extInfo3 of the data kept by
                // UcPayInfo.
                payData.extInfo3 = orderInfo;
                MySDKManager.SDKPay(payData);
            }
        }
        #endregion

        #region 首充
        public void updateFirstPayInfo(byte state, uint level)
        {
            // Replaces the status with the server's, while levels only grow: a level already
            // listed is not added twice.
            firstPayStatus = (FirstPayStatus)state;
            if (!vipGiftLevels.Contains(level))
            {
                vipGiftLevels.Add(level);
            }
            DataUpdate(UPDATE_FIRST_PAY_INFO);
        }

        public void FirstPayRewardSucc()
        {
            // Sets GOT directly; listeners hear UPDATE_FIRST_PAY_REWARD, not
            // UPDATE_FIRST_PAY_INFO.
            firstPayStatus = FirstPayStatus.GOT;
            DataUpdate(UPDATE_FIRST_PAY_REWARD);
        }

        public void UpdateVIPReward(byte type)
        {
            VIPModel vip = Singleton<VIPModel>.Instance;
            // type is 1-based, so 2 sets awardState[1]; 0 or a value past the end changes nothing
            // but still fires the update.
            if (type > 0 && type <= vip.awardState.Count)
            {
                vip.awardState[type - 1] = 1;
            }
            DataUpdate(UPDATE_VIPREWARD);
        }
        #endregion
    }
}
