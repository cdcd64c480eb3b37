/*
 * Decides whether bag equipment can be appraised or re-rolled, and holds pending appraisal results
 * for the interface. Extension methods on PGoods classify a single item from its equip attributes
 * and its SysEquipVo config row. IdentifyMode combines these checks with the player's gold and bag
 * item counts to drive two red-point flags. Incoming results enter through onIdentify,
 * UpdateAppraiseInfo and UpdateAppraiseSave, which store or drop entries in NewAppraiseAttrs by id
 * and raise the UPDATE_* notifications for listeners.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;




/// <summary>
/// Extension checks on a single PGoods; each returns false for null input or for a goods id that
/// GoodsConst does not treat as equipment.
/// </summary>
static class IdentifyPGoods
{
    const byte POTENTIAL = 22;
    const byte POTENTIAL_2 = 26;
    public static bool IsIdentify(this PCustomDataType.PGoods pGoods)
    {
        if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
        {
            return false;
        }

        bool isIsIdentify = false;
        // Only the first entry of equip is inspected; the item counts as appraised once it holds
        // at least one appraise attribute, and one with no entry counts as not appraised.
        if (pGoods != null && pGoods.equip.Count > 0 && pGoods.equip[0].appraiseAttr.Count > 0)
        {
            isIsIdentify = true;
        }
        return isIsIdentify;
    }

    //是否可以鉴定 点绿勾颜色
    public static bool CanIdentify(this PCustomDataType.PGoods pGoods)
    {
        if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
            return false;
        // Looks up the item's config row by goods id. Appraisal is allowed only when color is 4 or
        // above and the appraise field parses to at least one integer; for example, color 5 with
        // an empty appraise list still returns false.
        var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
        if (equipVo.color >= 4)
        {
            var appraiseList = StringUtils.GetArrayStringToInt(equipVo.appraise);
            return appraiseList != null && appraiseList.Length > 0;
        }

        return false;
    }
    //是否可以洗练更多属性
    public static bool CanIdentifyMore(this PCustomDataType.PGoods pGoods)
    {
        if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
            return false;
        var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
        // True when the config goods_price is at least POTENTIAL_2, so 25 fails and 26 passes.
        return equipVo.goods_price>= POTENTIAL_2;
    }
    //可鉴定又未鉴定
    public static bool CanAndNotIdentify(this PCustomDataType.PGoods pGoods)
    {
        // True for items eligible for a first appraisal that have no appraise attribute yet on
        // equip[0].
        return CanIdentify(pGoods)&& !IsIdentify(pGoods);
    }
}

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyMode : BaseMode<IdentifyMode>
    {
        public const byte UPDATE_IDENTIFY_SUCC = 24;
        public const byte UPDATE_APPRAISE_INFO = 25;
        public const byte UPDATE_APPRAISE_INFO_SAVE = 26;

        #region data

        public bool AutoBuyTips = true;
        public bool AutoBuyItem;//一键购买
        public Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>> NewAppraiseAttrs = new Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>>();
        public bool isCanIdentify;
        /// <summary>
        /// Delegates to ShowRedPoint on every read, so the flag follows the current bag and gold
        /// with no cached state.
        /// </summary>
        public override bool ShowTips
        {
            get
            {

                return ShowRedPoint();                
                
            }
        }

        /// <summary>
        /// Same pattern as ShowTips, but for the second red point.
        /// </summary>
        public bool ShowTips2
        {
            get
            {

                return ShowRedPoint2();
                
            }
        }
        #endregion

        #region Method
        //一键购买消费
        public uint GetItemCost(PCustomDataType.PGoods pGoods)
        {            
            // Fixed at one item, whatever pGoods is.
            return 1;
        }
        //鉴定消费
        public uint GetGoldCost(PCustomDataType.PGoods pGoods,IdentifyView.IdentifyViewType type=IdentifyView.IdentifyViewType.first)
        {
            uint id;
            // The first view type reads price row 4603 and any other type reads 4607; the cost is
            // the first entry of that row's gold array.
            if (type == IdentifyView.IdentifyViewType.first)
                id = 4603;
            else
                id = 4607;
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(id);
            return priceVo.gold[0];
        }

        public void onIdentify(uint equipId)
        {
            DataUpdateWithParam(UPDATE_IDENTIFY_SUCC, equipId);
        }

        public void UpdateAppraiseInfo(List<PCustomDataType.PEquipAppraiseList> list)
        {
            // Recreates the map if it was set to null, then upserts, so an id already present has
            // its list replaced and a later entry with the same id in the batch wins.
            if (NewAppraiseAttrs == null)
                NewAppraiseAttrs = new Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>>();
            for (int i = 0; i < list.Count; i++)
            {
                if (NewAppraiseAttrs.ContainsKey(list[i].id))
                    NewAppraiseAttrs[list[i].id] = list[i].attr;
                else
                    NewAppraiseAttrs.Add(list[i].id, list[i].attr);
            }

            // One notification follows the whole batch, not one per entry.
            DataUpdate(UPDATE_APPRAISE_INFO);
        }

        public void UpdateAppraiseSave(uint id)
        {
            // Saving discards the pending result for this id; the success notification carrying
            // the id goes out before the generic save notification.
            if (NewAppraiseAttrs.ContainsKey(id))
                NewAppraiseAttrs.Remove(id);
            DataUpdateWithParam(UPDATE_IDENTIFY_SUCC, id);
            DataUpdate(UPDATE_APPRAISE_INFO_SAVE);
        }
        public static int CHECK_IDENTIFY_ALL_RED_POINT = 50;
        public bool ShowRedPoint()
        {
            // Returns at the first bag item that still awaits appraisal and whose cost the player
            // can pay.
            List<PCustomDataType.PGoods> list = Singleton<GoodsMode>.Instance.GetEquipListInBag();
           
            foreach (var vo in list)
            {
                if (vo.CanAndNotIdentify() && isEnoughUseItem(vo))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ShowRedPoint2()
        {
            List<PCustomDataType.PGoods> list = Singleton<GoodsMode>.Instance.GetEquipListInBag();

            foreach (var vo in list)
            {
                // Items still awaiting a first appraisal are excluded, so one item never lights
                // both red points.
                if (vo.CanIdentifyMore() && isEnoughUseItem2(vo) && !vo.CanAndNotIdentify())
                {
                    return true;
                }
            }
            return false;
        }

        public bool isEnoughUseItem(PCustomDataType.PGoods item)
        {
            // Needs gold at least equal to GetGoldCost with its default first type, plus at least
            // one goods 100019 in the bag.
            if (MeVo.instance.gold >= GetGoldCost(item) && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100019) >= 1)
            {
                return true;
            }
            return false;
        }

        public bool isEnoughUseItem2(PCustomDataType.PGoods item)
        {
            // Same gold check, but requires at least one goods 100020 instead.
            if (MeVo.instance.gold >= GetGoldCost(item) && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100020) >= 1)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
