/*
 * Keeps the held pet-equipment list and works out which owned trump could take a better or missing
 * piece. Server goods updates go through UpdateGoodsInfo, which reports gains to GetItemView,
 * reruns CheckHHHD and raises UpdatePetEquip. CheckHHHD calls CheckEquipTips for each owned trump,
 * which compares equipped pieces with PetEquipList and asks GetPetEquipComposite whether an
 * equipped piece can be combined.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.sound;

namespace Com.Game.Module.Trump
{
    class TrumpEquipMode : BaseMode<TrumpEquipMode>
    {
        /// <summary>
        /// Event code passed to DataUpdate after every goods merge.
        /// </summary>
        public const int UpdatePetEquip = 11;

        private bool _isShowHHHD=false;

        /// <summary>
        /// Entries are matched by id on update, while goodsId is the item-table key; several
        /// entries can share one goodsId.
        /// </summary>
        public List<PGoods> PetEquipList;
        public bool ShenshouHHHD;
        public bool NormalHHHD;

        public PTrump currPtrump;

        public TrumpVo needGoToTrump = null;

        public bool isGotoTrumpView = false;

        public TrumpEquipMode()
        {
            PetEquipList = new List<PGoods>();
        }

        public bool IsShowHHHD
        {
            get { return _isShowHHHD; }
            set { _isShowHHHD = value; }
        }

        /// <summary>
        /// Each incoming entry replaces the held one with the same id, or is appended if new. A
        /// count of zero only removes. Example: held count 2, incoming 5, so the entry is swapped
        /// in place and a gain of 3 is shown.
        /// </summary>
        public void UpdateGoodsInfo(List<PGoods> goodsInfo)
        {
            foreach (PGoods goods in goodsInfo)
            {
                int index = PetEquipList.FindIndex(gd => gd.id == goods.id);

                if (index < 0)
                {
                    if (goods.count > 0)
                    {
                        PetEquipList.Add(goods);
                        Singleton<GetItemView>.Instance.SetPGoods(goods);
                    }
                }
                else
                {
                    PGoods g = PetEquipList[index];
                    // Removing and then inserting at the same index keeps the list order stable.
                    PetEquipList.RemoveAt(index);
                    if (goods.count > 0)
                    {
                        PetEquipList.Insert(index, goods);

                        if (goods.count > g.count)
                        {
                            // The removed old object is reused to carry only the gain, so new and
                            // old counts are never mixed in the held list.
                            g.count = (ushort)(goods.count - g.count);
                            Singleton<GetItemView>.Instance.SetPGoods(g);
                        }
                    }
                }
            }
            // Flags are recomputed before listeners are notified, so they read current values.
            Singleton<GetItemView>.Instance.OpenView();
            CheckHHHD();
            this.DataUpdate(UpdatePetEquip);
        }

        /// <summary>
        /// Adds the counts of every entry with this goodsId, not just the first.
        /// </summary>
        public int GetPetEquipCount(uint goodsId)
        {
            int count = 0;

            List<PGoods> goodsList = PetEquipList.FindAll((pe) => { return pe.goodsId == goodsId; });

            foreach (PGoods goods in goodsList)
            {
                count += goods.count;
            }
            return count;
        }

        /// <summary>
        /// Returns the item this piece combines into, or null if there is no relation, no trump, no
        /// item data, too low a level, or too few pieces.
        /// </summary>
        public SysItemVo GetPetEquipComposite(uint goodsId, bool isInPag,TrumpVo trump)
        {
            Dictionary<uint, uint> cpsRel = BaseDataMgr.instance.getCompositeRelations();
            SysItemVo itemVo = null;

            if (!cpsRel.ContainsKey(goodsId))
            {
                return null;
            }

            if (trump == null)
            {
                return null;
            }

            itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cpsRel[goodsId]);
            if (itemVo == null)
            {
                return null;
            }

            // An item level L needs trump level 10×L, so level 3 needs 30.
            if (itemVo.lvl * 10 > trump.Level)
            {
                return null;
            }

            int petEquiopCount = GetPetEquipCount(goodsId);
            // A piece that is not in the bag is equipped, so it is counted as one more.
            if (!isInPag)
                petEquiopCount++;

            // The second number parsed from formula is the required piece count.
            if (petEquiopCount < StringUtils.GetArrayStringToInt(itemVo.formula)[1])
            {
                return null;
            }

            return itemVo;
        }

        /// <summary>
        /// Returns the first equipped item whose subtype equals pos, or null.
        /// </summary>
        public SysItemVo GetPetEquip(PTrump trump, int pos)
        {
            foreach (uint id in trump.equips)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                if (itemVo == null)
                {
                    continue;
                }
                if (itemVo.subtype == pos)
                {
                    return itemVo;
                }
            }
            return null;
        }

        public void CheckHHHD()
        {
            List<SysTrumpVo> trumpVo = BaseDataMgr.instance.GetDataListByType<SysTrumpVo>();
            if (trumpVo == null)
            {
                IsShowHHHD = false;
                return;
            }
            // Flags are cleared before the scan. needGoToTrump is not cleared, and it ends as the
            // last match in table order.
            IsShowHHHD = false;
            ShenshouHHHD = false;
            NormalHHHD = false;
            for (int i = 0; i < trumpVo.Count; i++)
            {

                if (TrumpLogic.IsOwn(trumpVo[i]))
                {
                    TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpVo[i].id);
                    if (vo == null)
                    {
                        continue;
                    }
                    // Title 5 sets ShenshouHHHD. Every other title sets NormalHHHD.
                    if (trumpVo[i].title == 5)
                    {
                        if (CheckEquipTips(vo))
                        {
                            IsShowHHHD = true;
                            ShenshouHHHD = true;
                            needGoToTrump = vo;
                        }
                    }
                    else
                    {
                        if (CheckEquipTips(vo))
                        {
                            IsShowHHHD = true;
                            NormalHHHD = true;
                            needGoToTrump = vo;
                        }
                    }
                }
            }
        }

        public bool CheckEquipTips(TrumpVo trump)
        {
            if (trump == null)
            {
                return false;
            }
            List<uint> thisEquipList = trump.pTrump.equips;
            // Slot comparison runs only for at most four equipped pieces. Otherwise only the
            // combine check below is used.
            if (thisEquipList.Count <= 4)
            {
                SysItemVo[] compareArray = new SysItemVo[4];
                foreach (uint goodId in thisEquipList)
                {
                    SysItemVo itemFData = BaseDataMgr.instance.GetDataById<SysItemVo>(goodId);
                    if (itemFData != null)
                    {
                        // Subtypes 1–4 map to slots 0–3. A later piece with the same subtype
                        // overwrites an earlier one.
                        compareArray[itemFData.subtype - 1] = itemFData;
                    }
                }

                for (int i = 0; i < 4; i++)
                {
                    foreach (PGoods goods in Singleton<TrumpEquipMode>.Instance.PetEquipList)
                    {
                        SysItemVo itemFData = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);

                        if (compareArray[i] != null)
                        {
                            // A filled slot needs a strictly higher-level bag piece that the
                            // trump's level allows. Equipped level 2 with bag level 3 needs trump
                            // level 30 or more.
                            if ((itemFData != null) && (itemFData.subtype - 1 == i) && (trump.Level >= (itemFData.lvl * 10)) && itemFData.lvl > compareArray[i].lvl)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // An empty slot accepts any bag piece of that subtype that is within
                            // the level gate.
                            if ((itemFData != null) && (itemFData.subtype - 1 == i) && (trump.Level >= (itemFData.lvl * 10)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            //幻兽中是否有合成的
            foreach (uint d in thisEquipList)
            {
                // Passes false so the equipped piece counts toward the formula.
                if (Singleton<TrumpEquipMode>.Instance.GetPetEquipComposite(d, false,trump) != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
