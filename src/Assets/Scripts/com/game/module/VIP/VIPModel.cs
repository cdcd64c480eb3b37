/*
 * Caches the player's VIP tier, points, claimed reward tiers and stamina-privilege state, and
 * derives the red-dot and reward hints from them. VIPControl writes these fields from server
 * replies, and UpdateVipInfo and UpdateVipSupInfo broadcast change codes through DataUpdate.
 * HasGetReward, which also backs ShowTips, scans mall limit goods up to the current tier and
 * caches its answer until the tier changes. UpdateVIPRewardHHHD and ShowVip check the VIP reward
 * table against awardState.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.display.character;
using System;
using System.Collections.Generic;
using PCustomDataType;
using Com.Game.Module.SeventDayInvest;
using com.game.module.Mall;
using com.game.Public.LocalVar;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPModel : BaseMode<VIPModel>
    {
        public bool IsOpenVipView = false;

        public const int UPDATE_VIP_INFO = 1;
        public const int UPDATE_VIPSUP_INFO = 2;

        /// <summary>
        /// Reading ShowTips runs HasGetReward, which may recompute its result and reset vipClicked.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return HasGetReward();
            }
        }

        /// <summary>
        /// 玩家的vip等级
        /// </summary>
        private uint _vipLevel;
        public uint vipLevel
        {
            get
            {
                return _vipLevel;
            }
            set
            {
                _vipLevel = value;
            }
        }
        /// <summary>
        /// 经验
        /// </summary>
        private uint _exp;
        public uint exp
        {
            get
            {
                return _exp;
            }
            set
            {
                _exp = value;
            }
        }

        /// <summary>
        /// Holds the tiers whose reward has been claimed; reward levels are cast to byte before
        /// they are compared with it.
        /// </summary>
        public System.Collections.Generic.List<byte> awardState = new System.Collections.Generic.List<byte>();

        private uint _enjoyVipRemainTime;
        /// <summary>
        /// 体力特权的剩余时间
        /// </summary>
        public uint enjoyVipRemainTime;

        /// <summary>
        /// 体力特权的结束时间
        /// </summary>
        private uint _enjoyVipOverTime;
        private uint enjoyVipOverTime
        {
            get
            {
                return _enjoyVipOverTime;
            }
            set
            {
                _enjoyVipOverTime = value;
            }
        }

        //是否显示VIP补足提示
        public bool isShowSup = false;

        //当前显示的VIP等级
        private uint curShowVipLevel = 0;
        /// <summary>
        /// Reset to false whenever HasGetReward sees a new tier; while it is true and the tier is
        /// unchanged, HasGetReward returns false.
        /// </summary>
        public bool vipClicked = false; //等级是否被选中过
        private bool showRedPoint = false; //是否显示红点

        public void UpdateVipInfo()
        {
            DataUpdate(UPDATE_VIP_INFO);
        }

        public void UpdateVipSupInfo()
        {
            DataUpdate(UPDATE_VIPSUP_INFO);
        }

        /// <summary>
        /// 主界面是否提示，小V的红点
        /// </summary>
        /// <returns></returns>
        public bool HasGetReward()
        {
            // Without mall limit list 3 there is no red dot, and the cached state is left
            // untouched.
            if(!MallMode.Instance.limit.ContainsKey(3))
            {
                return false;
            }
            // The result is recomputed only when the tier differs from the one last checked;
            // curShowVipLevel starts at 0, so tier 0 never computes and showRedPoint stays false.
            if(curShowVipLevel!=vipLevel)
            {
                vipClicked = false;
                curShowVipLevel = vipLevel;
                bool noPack = false;
                List<PLimitGoods> awards = MallMode.Instance.getPlimitgoods(3);
                // Only the first tier-many entries are scanned, e.g. tier 3 with five entries
                // checks entries 0 to 2.
                int count = Math.Min(awards.Count, (int)curShowVipLevel);
                for (int i = 0; i < count; i++)
                {
                    PLimitGoods award = awards[i];
                    bool canNotGet = MeVo.instance.vip < award.vipLimit;
                    // An entry counts as claimed when count is 0 and sum is non-zero, e.g. count 0
                    // with sum 1 is claimed, while count 0 with sum 0 is not.
                    bool gotAlready = award.count == 0 && award.sum != 0;
                    if (!canNotGet && !gotAlready)
                    {
                        //有奖没领
                        noPack = true;
                        break;
                    }
                }
                // noPack is true when an entry is reachable at the player's tier and not yet
                // claimed.
                showRedPoint = noPack;
            }
            else if(vipClicked)
            {
                return false;
            }
            return showRedPoint;
        }

        /// <summary>
        /// 为领取奖励时 领取经验按钮是否置灰
        /// </summary>
        /// <returns></returns>
        public bool CanBuy()
        {
            // The button greys when the claimed count equals the tier, e.g. tier 4 with four
            // claimed, or when there are no points.
            if (awardState.Count == MeVo.instance.vip)
                return false;

            if (exp == 0)
                return false;
            return true;
        }

        /// <summary>
        /// 更新vip激活提示
        /// </summary>
        public void UpdateVIPRewardHHHD()
        {
            // Without a first payment the hint is cleared and ShowVip is skipped, so IsShowVIP
            // keeps its previous value.
            if (MallMode.Instance.IsFirstPay == false)
            {
                IsShowVIPRewardHHHD = false;
                return;
            }

            ShowVip();

            List<SysVipReward> awards = BaseDataMgr.instance.GetDataListByType<SysVipReward>();
            IsShowVIPRewardHHHD = false;
            // Finds the first table reward whose level is at or below the tier and is not yet in
            // awardState.
            SysVipReward reward = awards.Find(o => (awardState.Contains((byte)o.level) == false
                && MeVo.instance.vip >= o.level));
            if (reward != null)
            {
                IsShowVIPRewardHHHD = true;
            }
        }

        public bool IsShowVIPRewardHHHD = false;
        public bool IsShowVIP = false;
        /// <summary>
        /// 计算是否有未领取的ＶＩＰ
        /// </summary>
        public void ShowVip()
        {
            // True when any reward level in the table is unclaimed, whatever the player's tier.
            IsShowVIP = false;
            List<SysVipReward> awards = BaseDataMgr.instance.GetDataListByType<SysVipReward>();
            foreach (SysVipReward t in awards)
            {
                if (!awardState.Contains((byte)t.level))
                {
                    IsShowVIP = true;
                    break;
                }
            }
        }
    }
}
