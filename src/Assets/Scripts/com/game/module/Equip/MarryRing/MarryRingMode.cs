/*
 * Holds client-side ring data: two goods lists fed by goods-info and goods-delete messages, a
 * strengthen count, and a drawn attribute list with its selected position. The setters store
 * message data and then call DataUpdate with a code: 1 for the first list, 0x3ea for the count and
 * 0x3eb for the attributes. Subscribed views redraw from those codes. The string getters read the
 * stored state: getPropDesc and getDrawPropDesc need updateAttr to have run first, since attrList
 * starts null, while getRingAttrs reads the equipped item from the role model instead.
 */
namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    using global::com.game.module.test;
    using global::com.game.utils;
    using global::com.game.vo;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;

    public class MarryRingMode : BaseMode<MarryRingMode>
    {
        /// <summary>
        /// 1-based slot of the drawn attribute in attrList; 0 means nothing is drawn, which
        /// getDrawPropDesc and the strength view treat as having no result.
        /// </summary>
        private byte pos;
        private List<PEquipAppraise> attrList;
        /// <summary>
        /// Set by updateStrengthNum and compared with the player level in getRemainTime.
        /// </summary>
        private uint strengthNum;
        public const int FUNC_MARRY_RING = 0xe5;
        public const int STRENGTH_NUM_UPDATE = 0x3ea;
        public const int PROPERTY_UPDATE = 0x3eb;
        public const int UPDATE_INFO = 1;
        /// <summary>
        /// Goods from messages with repos 10, kept sorted by descending goodsId and announced with
        /// update code 1.
        /// </summary>
        private List<PGoods> _marryRingList;
        /// <summary>
        /// Goods from messages with repos 12; these are merged without sorting and without an
        /// update event.
        /// </summary>
        private List<PGoods> _marryRingListNew;

        public List<PGoods> MarryRingList
        {
            get
            {
                return this._marryRingList;
            }
        }

        public List<PGoods> MarryRingListNew
        {
            get
            {
                return this._marryRingListNew;
            }
            set
            {
                this._marryRingListNew = value;
            }
        }

        public MarryRingMode()
        {
            this._marryRingList = new List<PGoods>();
            this._marryRingListNew = new List<PGoods>();
        }

        /// <summary>
        /// Merges incoming goods into the list picked by msg.repos: goods not found by Contains are
        /// appended, and matched ones are written back in place. Any other repos value changes
        /// nothing.
        /// </summary>
        public void UpdateMarryRingList(GoodsInfoMsg_5_1 msg)
        {
            if (msg.repos == 10)
            {
                foreach (PGoods goods in msg.goodsInfo)
                {
                    if (!this._marryRingList.Contains(goods))
                    {
                        this._marryRingList.Add(goods);
                        continue;
                    }
                    for (int i = 0; i < this._marryRingList.Count; i++)
                    {
                        if (goods == this._marryRingList[i])
                        {
                            this._marryRingList[i] = goods;
                        }
                    }
                }
                // Sorting runs once after the whole batch is merged, so a batch costs one sort and
                // one update event.
                this._marryRingList.Sort(new Comparison<PGoods>(this.sortList));
                base.DataUpdate(1);
            }
            if (msg.repos == 12)
            {
                foreach (PGoods goods in msg.goodsInfo)
                {
                    if (!this._marryRingListNew.Contains(goods))
                    {
                        this._marryRingListNew.Add(goods);
                        continue;
                    }
                    for (int j = 0; j < this._marryRingListNew.Count; j++)
                    {
                        if (goods == this._marryRingListNew[j])
                        {
                            this._marryRingListNew[j] = goods;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every entry whose id appears in msg.id, but only for repos 10; any other repos
        /// value leaves both lists unchanged and raises no event.
        /// </summary>
        public void UpdateMarryRingList(GoodsDeleteMsg_5_2 msg)
        {
            if (msg.repos == 10)
            {
                foreach (uint deletedId in msg.id)
                {
                    // Walking from the end means RemoveAt never shifts an unvisited entry into the
                    // current index, so several entries with the same id are all removed.
                    for (int i = this.MarryRingList.Count - 1; i > -1; i--)
                    {
                        if (this.MarryRingList[i].id == deletedId)
                        {
                            this.MarryRingList.RemoveAt(i);
                        }
                    }
                }
                base.DataUpdate(1);
            }
        }

        /// <summary>
        /// Orders goods by goodsId from high to low: comparing goodsId 3 with 5 returns 1, so 5
        /// comes first.
        /// </summary>
        private int sortList(PGoods a, PGoods b)
        {
            if (a.goodsId > b.goodsId)
            {
                return -1;
            }
            if (a.goodsId < b.goodsId)
            {
                return 1;
            }
            return 0;
        }

        public void updateStrengthNum(uint value)
        {
            this.strengthNum = value;
            // 0x3ea is STRENGTH_NUM_UPDATE, which the strength view maps to a refresh of its count
            // label.
            base.DataUpdate(0x3ea);
        }

        /// <summary>
        /// Replaces the drawn position and the attribute list together before raising
        /// PROPERTY_UPDATE (0x3eb), so listeners see both new values at once.
        /// </summary>
        public void updateAttr(SmeltRingStrenRefreshAttrMsg_14_42 data)
        {
            this.pos = data.pos;
            this.attrList = data.list;
            base.DataUpdate(0x3eb);
        }

        /// <summary>
        /// Builds colored two-line text for attrList[index]: the attribute name, then '+' and the
        /// value, shown as a percent when isPerc is set. index must lie within attrList.
        /// </summary>
        public string getPropDesc(int index)
        {
            PEquipAppraise appraise = this.attrList[index];
            string roleAttr = VoUtils.GetRoleAttr(appraise.type);
            string valueText = appraise.val + string.Empty;
            if (appraise.isPerc)
            {
                valueText = VoUtils.GetAttrPercent(appraise.val);
            }
            string desc = roleAttr + "\n+" + valueText;
            return ColorUtils.GetEquipColor(appraise.color, desc);
        }

        public string getDrawPropDesc()
        {
            // pos is 1-based, so pos 3 reads attrList[2]; pos 0 gives -1 and returns an empty
            // string.
            int index = this.pos - 1;
            if (index < 0)
            {
                return string.Empty;
            }
            PEquipAppraise appraise = this.attrList[index];
            string roleAttr = VoUtils.GetRoleAttr(appraise.type);
            string valueText = appraise.val + string.Empty;
            if (appraise.isPerc)
            {
                valueText = VoUtils.GetAttrPercent(appraise.val);
            }
            string desc = roleAttr + "\n+" + valueText;
            return ColorUtils.GetEquipColor(appraise.color, desc);
        }

        public byte getPos()
        {
            return this.pos;
        }

        /// <summary>
        /// Splits the equipped ring's attributes, sorted by SortUtils, into two text columns that
        /// are filled alternately.
        /// </summary>
        public string[] getRingAttrs()
        {
            string[] columns = new string[2];
            string firstColumn = string.Empty;
            string secondColumn = string.Empty;
            PGoods goods = Singleton<Com.Game.Module.Role.RoleMode>.Instance.getEquipByPos(13, MeVo.instance.EquipSet);
            PEquip equip = goods.equip[0];
            // When equip[0] is null, both columns are returned empty.
            if (equip != null)
            {
                List<PRingAttr> ringAttr = equip.ringAttr;
                SortUtils.sortPRingAttrList(ringAttr);
                bool inFirstColumn = true;
                // Each nonzero percent or fixed value adds its own line and flips the column, and
                // the flag carries across attributes. With A (percent only) and B (both values), A
                // goes left, B's percent goes right, and B's fixed value goes left.
                foreach (PRingAttr attr in ringAttr)
                {
                    string attrName = VoUtils.GetRoleAttr(attr.type) + ":";
                    string labelValue = null;
                    string msg = null;
                    if (attr.percVal != 0)
                    {
                        labelValue = VoUtils.GetAttrPercent(attr.percVal);
                        msg = ColorUtils.SetTextColor(attrName, labelValue, string.Empty, string.Empty) + "\n";
                        if (inFirstColumn)
                        {
                            firstColumn = firstColumn + msg;
                        }
                        else
                        {
                            secondColumn = secondColumn + msg;
                        }
                        inFirstColumn = !inFirstColumn;
                    }
                    // An attribute whose percent and fixed values are both zero adds no line.
                    if (attr.fixedVal != 0)
                    {
                        labelValue = attr.fixedVal.ToString();
                        msg = ColorUtils.SetTextColor(attrName, labelValue, string.Empty, string.Empty) + "\n";
                        if (inFirstColumn)
                        {
                            firstColumn = firstColumn + msg;
                        }
                        else
                        {
                            secondColumn = secondColumn + msg;
                        }
                        inFirstColumn = !inFirstColumn;
                    }
                }
            }
            columns[0] = firstColumn;
            columns[1] = secondColumn;
            return columns;
        }

        /// <summary>
        /// Single-line form: shows the percent when it is nonzero, otherwise the fixed value.
        /// </summary>
        private string getRingAttrString(PRingAttr attr)
        {
            string attrName = VoUtils.GetRoleAttr(attr.type) + ":";
            string labelValue = attr.fixedVal + string.Empty;
            if (attr.percVal != 0)
            {
                labelValue = VoUtils.GetAttrPercent(attr.percVal);
            }
            return ColorUtils.SetTextColor(attrName, labelValue, string.Empty, string.Empty);
        }

        /// <summary>
        /// Returns level minus strengthNum, floored at 0: level 50 with 48 gives 2, and level 50
        /// with 55 gives 0 instead of -5.
        /// </summary>
        public int getRemainTime()
        {
            int remain = MeVo.instance.Level - ((int) this.strengthNum);
            return ((remain >= 0) ? remain : 0);
        }
    }
}
