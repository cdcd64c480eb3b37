/*
 * Fills a fixed row of six reward slots with the items a player would receive, for either a
 * recharge reward or a VIP gift. Init must run first: it finds the item/Grid node, attaches an
 * ItemContainer to each child named 0 through 5, and keeps them in order in itemList. Each
 * SetItemInfo overload picks the reward list for the current player's job, where job 1 uses index
 * 0. It then shows one slot per reward with its goods id and count, hides the leftover slots and
 * re-lays out the grid. For recharge rewards, equipment also receives fixed appraise attributes
 * chosen by job.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using PCustomDataType;
using System;
using System.Linq;
using UnityEngine;
using com.game.utils;
using com.elrinia.bases.display.character;
using com.game.vo;
using com.game.module.test;

namespace Com.Game.Module.RechangeAdd
{
    public class RechangeAddInfoItem : MonoBehaviour
    {
        private GameObject item;

        private UIGrid grid;

        /// <summary>
        /// Slot containers in grid child order, so index i shows the i-th reward; only Init adds to
        /// this list.
        /// </summary>
        private List<ItemContainer> itemList;

        /// <summary>
        /// The list is created here so Init can append to it; each Init call adds six more entries.
        /// </summary>
        public RechangeAddInfoItem()
        {
            this.itemList = new List<ItemContainer>();
        }

        public void Init()
        {
            GameObject self = base.gameObject;
            this.item = NGUITools.FindChild(self, "item");
            GameObject root = base.gameObject;
            this.grid = NGUITools.FindInChild<UIGrid>(root, "item/Grid");
            int i = 0;
            // Expects children named 0 to 5 under the grid; this bound is what caps both overloads
            // at six visible rewards.
            while (i < 6)
            {
                GameObject child = this.grid.FindChild(i.ToString());
                ItemContainer c = child.AddComponent<ItemContainer>();
                c.initContainer();
                this.itemList.Add(c);
                i++;
            }
            return;
        }

        private uint[][] reward;

        private uint[] reward2;

        public void SetItemInfo(SysRechargeVo info)
        {
            if (info == null)
            {
                return;
            }
            // Index job minus one: a job of 2 selects info.reward[1], and a job of 0 or one past
            // the array size throws IndexOutOfRangeException.
            this.reward = info.reward[MeVo.instance.job - 1];
            int i = 0;
            while (i < this.itemList.Count)
            {
                // With three rewards, slots 0 to 2 are filled and shown, while slots 3 to 5 take
                // the else branch and are hidden.
                if (i < this.reward.Length)
                {
                    // Column 0 of each reward row is the goods id and column 1 the count; the
                    // goods are set before the sprite is refreshed and the count applied.
                    this.itemList[i].setGoods(this.reward[i][0], 0, true);
                    this.itemList[i].updateGoodsSprite(true);
                    this.itemList[i].setItemCount(this.reward[i][1], true, false, null);
                    this.itemList[i].SetActive(true);
                    // Only equipment gets appraise attributes, and only for jobs 1 to 3; any other
                    // job shows the equipment without them.
                    if (this.itemList[i].IsEquip)
                    {
                        int job = MeVo.instance.job;
                        if (job == 1)
                        {
                            // Each row is read by SetEquipAppraiseAttr as type, percent flag,
                            // value, color. The three job tables differ only in the type column of
                            // their first three rows.
                            int[,] attrs = new int[,]{
                                                     {
                                                             4,
                                                             0,
                                                             198,
                                                             4
                                                     },
                                                     {
                                                             18,
                                                             0,
                                                             99,
                                                             4
                                                     },
                                                     {
                                                             27,
                                                             0,
                                                             149,
                                                             4
                                                     },
                                                     {
                                                             13,
                                                             2,
                                                             400,
                                                             5
                                                     },
                                                     {
                                                             11,
                                                             2,
                                                             400,
                                                             5
                                                     }
                                             };
                            // Writes to the first PEquip in the slot's GoodsInfo.equip, so that
                            // list must hold at least one entry for equipment rewards.
                            this.SetEquipAppraiseAttr(this.itemList[i].GoodsInfo.equip[0], attrs);
                        }
                        else if (job == 2)
                        {
                            int[,] attrs = new int[,]{
                                                     {
                                                             6,
                                                             0,
                                                             198,
                                                             4
                                                     },
                                                     {
                                                             19,
                                                             0,
                                                             99,
                                                             4
                                                     },
                                                     {
                                                             28,
                                                             0,
                                                             149,
                                                             4
                                                     },
                                                     {
                                                             13,
                                                             2,
                                                             400,
                                                             5
                                                     },
                                                     {
                                                             11,
                                                             2,
                                                             400,
                                                             5
                                                     }
                                             };
                            this.SetEquipAppraiseAttr(this.itemList[i].GoodsInfo.equip[0], attrs);
                        }
                        else if (job == 3)
                        {
                            int[,] attrs = new int[,]{
                                                     {
                                                             4,
                                                             0,
                                                             198,
                                                             4
                                                     },
                                                     {
                                                             18,
                                                             0,
                                                             99,
                                                             4
                                                     },
                                                     {
                                                             29,
                                                             0,
                                                             149,
                                                             4
                                                     },
                                                     {
                                                             13,
                                                             2,
                                                             400,
                                                             5
                                                     },
                                                     {
                                                             11,
                                                             2,
                                                             400,
                                                             5
                                                     }
                                             };
                            this.SetEquipAppraiseAttr(this.itemList[i].GoodsInfo.equip[0], attrs);
                        }
                    }
                }
                else
                {
                    this.itemList[i].SetActive(false);
                }
                i++;
            }
            // Re-lays out the grid after slots have been shown or hidden.
            this.grid.Reposition();
            return;
        }

        /// <summary>
        /// Appends one PEquipAppraise per table row to equip.appraiseAttr and keeps whatever
        /// entries the list already holds. Example: row {13, 2, 400, 5} becomes type 13, isPerc
        /// true because any non-zero flag counts, val 400, color 5.
        /// </summary>
        private void SetEquipAppraiseAttr(PEquip equip, int[,] attrs)
        {
            int i = 0;
            while (i < attrs.GetLength(0))
            {
                PEquipAppraise appraiseAttr = new PEquipAppraise();
                // Casts are unchecked, so type and color must fit in a byte and the value must be
                // non-negative to keep its meaning.
                appraiseAttr.type = (byte) attrs[i, 0];
                appraiseAttr.isPerc = attrs[i, 1] != 0;
                appraiseAttr.val = (uint) attrs[i, 2];
                appraiseAttr.color = (byte) attrs[i, 3];
                equip.appraiseAttr.Add(appraiseAttr);
                i++;
            }
            return;
        }

        /// <summary>
        /// Unlike the recharge overload, rewards come from the goods record of the gift's first
        /// reward id. Its other text holds one entry per job, and the current job's entry is parsed
        /// into goods id and count pairs. No appraise attributes are added here.
        /// </summary>
        public void SetItemInfo(SysVipGiftVo info)
        {
            if (info == null)
            {
                return;
            }
            SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(info.reward[0]);
            string[] jobValues = StringUtils.GetValueListFromString3(goodsVo.other);
            // Job 1 takes jobValues[0], so the text must hold an entry for every job that can
            // reach this line.
            string jobValue = jobValues[MeVo.instance.job - 1];
            int[][] rewards = StringUtils.GetArrayStringToInt2(jobValue);
            this.reward2 = info.reward;
            int i = 0;
            while (i < this.itemList.Count)
            {
                if (i < rewards.Length)
                {
                    // The parsed values are ints and are cast to uint for the container, with the
                    // same id and count columns as the recharge rewards.
                    this.itemList[i].setGoods((uint) rewards[i][0], 0, true);
                    this.itemList[i].updateGoodsSprite(true);
                    this.itemList[i].setItemCount((uint) rewards[i][1], true, false, null);
                    this.itemList[i].SetActive(true);
                }
                else
                {
                    this.itemList[i].SetActive(false);
                }
                i++;
            }
            // Re-lays out the grid after slots are toggled, as in the recharge overload.
            this.grid.Reposition();
            return;
        }
    }
}
