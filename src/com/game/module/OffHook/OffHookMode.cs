/*
 * Holds the off-hook state the server sends in RoleOffHookInfoMsg_3_57 and derives display values
 * from it. UpdateInfo stores a whole message, and UpdateHook patches single entries: key 0 is the
 * remaining time, and other keys are timed bonus entries in info.expAdd. GetHookRate and
 * GetHookRateDesc turn those entries into output per minute, where each bonus is counted in units
 * of 1/10000 of expBase. Views learn about changes through DataUpdate with the UPDATE_* and
 * CHECK_RED_TIPS_OFFHOOK codes. OpenTipsViewOrNewView then starts the delayed popups, and each
 * popup is shown only once because its flag is cleared.
 */
using System.Collections.Generic;
using Proto;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.map;
using Com.Game.Module.Role;

namespace Com.Game.Module.OffHook
{
    /**
     * @brief: 挂机数据model
     */
    public class OffHookMode : BaseMode<OffHookMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_GOODS = 2;
        public const int UPDATE_OPENADDEXPVIEW = 3;
		public static int CHECK_RED_TIPS_OFFHOOK = 10;
        /**最大使用隔离剂时间 */
        public const uint MAX_TIME = 72000u; //20小时
        /**是否已领取过离线挂机奖励. */
        public bool isGet = false;

        /// <summary>
        /// Inside this class it is assigned only through UpdateInfo; all readers must handle null
        /// before the first message arrives.
        /// </summary>
        private RoleOffHookInfoMsg_3_57 info_;

        public RoleOffHookInfoMsg_3_57 info
        {
            get { return info_; }
            private set { info_ = value; }
        }

        private bool _showTips;

        /// <summary>
        /// The flag set in UpdateInfo; assigning here changes what is read back.
        /// </summary>
        public override bool ShowTips
        {
            get { return _showTips; }
            set { _showTips = value; }
        }

        /**是否开启时间增加面板. */
        private bool isOpenExpAdd = false;

        /// <summary>
        /// Gets a value indicating whether this
        /// <see cref="Com.Game.Module.OffHook.OffHookMode"/> is open exp add.
        /// </summary>
        /// <value><c>true</c> if is open exp add; otherwise, <c>false</c>.</value>
        public bool IsOpenExpAdd
        {
            get { return isOpenExpAdd; }
            set { isOpenExpAdd = value; }
        }

        /// <summary>
        /// showTip and showTip1 start true and OpenTipsViewOrNewView clears them, so each popup
        /// opens at most once while they stay false.
        /// </summary>
        public bool isGuideBuy = false;

        public bool showTip = true;
        public bool showTip1 = true;
        public bool isShowHook = false;
        public bool HasOpen = false;
		public bool TipsViewOrNewView = false;

        /// <summary>
        /// 打开铃铛窗口
        /// </summary>
        public void OpenExpAddWin()
        {
            DataUpdate(UPDATE_OPENADDEXPVIEW);
        }

        /// <summary>
        /// 获取隔离剂最大使用数
        /// </summary>
        /// <returns></returns>
        public uint GetMaxUseCount()
        {
            // The count in the bag caps the result, so it can't go above what the player owns. For
            // example, with 3 owned and 10 allowed by time, the result is 3.
            uint haveCount = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242u, -1);

            uint canCount = GetCanMaxUseCount();

            return System.Math.Min(haveCount, canCount);
        }

        /// <summary>
        /// 获取隔离剂最大使用数(取得时间能使用的数量)
        /// </summary>
        /// <returns></returns>
        public uint GetCanMaxUseCount()
        {
            SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(100242u);

            // The item's value field is parsed as the seconds one item adds; it is also the
            // divisor below.
            uint itemAddExp = uint.Parse(data.value);

            uint remainTime = 0;

            if (info != null)
            {
                remainTime = info.remainTime;
            }

            // Integer division rounds down to whole items. For example, with remainTime 36000 and
            // value 3600, (72000 − 36000) / 3600 = 10.
            uint canCount = (MAX_TIME - remainTime)/itemAddExp;

            return canCount;
        }

        /// <summary>
        /// 获取能增加的最大时间(换算使用数量)
        /// </summary>
        /// <param name="id">ID.</param>
        public uint GetMaxAddUseCount(uint id)
        {
            if (info == null)
            {
                return 0;
            }

            SysItemVo data = BaseDataMgr.instance.GetDataById<SysItemVo>(id);

            int itemAddExp = int.Parse(data.value);

            uint keyId = id;

            // Item 100309 is stored in expAdd under key 1, the same key GetHookRate prices with
            // GetVipAdd. GetItemAddRemainTime applies the same mapping.
            if (id == 100309u)
            {
                keyId = 1;
            }
            PKeyValue keyValue = FindExpAddItem(keyId);

            uint addedTime = (keyValue == null ? 0 : keyValue.val);

            // This counts how many of this item the remaining time not added by this item equals.
            // For example, with remainTime 10800, addedTime 3600 and value 1800, the result is 4.
            uint currCount = (uint)((info.remainTime - addedTime) / itemAddExp);

            return currCount;
        }

        /// <summary>
        /// 获取由itemID增加的时间.
        /// </summary>
        /// <returns>The item add remain time.</returns>
        /// <param name="id">ID.</param>
        public uint GetItemAddRemainTime(uint id)
        {
            if (info == null)
            {
                return 0;
            }
            uint keyId = id;

            if (id == 100309u)
            {
                keyId = 1;
            }
            PKeyValue keyValue = FindExpAddItem(keyId);

            return (keyValue == null ? 0 : keyValue.val);
        }

        /// <summary>
        /// 获取奖励展示的id
        /// </summary>
        /// <returns></returns>
        public uint[] GetAwardDisplay()
        {
            List<SysOffHookVo> list = BaseDataMgr.instance.GetDataListByType<SysOffHookVo>();

            // The scan goes from the last entry backward, so it returns the last entry in list
            // order whose lvl the player has reached.
            for (int i = (list.Count - 1); i >= 0; i--)
            {
                if (MeVo.instance.Level >= list[i].lvl )
                {
                    // The display arrays are indexed by job − 1, so job is read as 1-based. The
                    // method returns null when the player is below every lvl.
                    return list[i].display[MeVo.instance.job - 1];
                }
            }

            return null;
        }

        /// <summary>
        /// This is a linear lookup by key that returns the first match, or null when there is no
        /// message or no expAdd list.
        /// </summary>
        private PKeyValue FindExpAddItem(uint id)
        {
            if (info == null) return null;

            if (info.expAdd == null) return null;

            foreach (PKeyValue keyValue in info.expAdd)
            {
                if (keyValue.key == id)
                {
                    return keyValue;
                }
            }
            return null;
        }

        public void UpdateHook(PKeyValue kv)
        {
            if (info == null) return;
            // Key 0 is not a bonus entry; its value replaces the total remaining time.
            if(kv.key == 0)
            {
                info.remainTime = kv.val;
            }else
            {
                if(info.expAdd == null)
                {
                    info.expAdd = new List<PKeyValue>();
                }
                bool _isIn = false;

                // Every entry with the same key is overwritten. The incoming object is appended
                // only when no key matched, so the list does not gain duplicates from here.
                foreach (PKeyValue keyValue in info.expAdd)
                {
                    if (keyValue.key == kv.key)
                    {
                        keyValue.val = kv.val;

                        _isIn = true;
                    }
                }

                if (!_isIn)
                {
                    info.expAdd.Add(kv);
                }
            }

            DataUpdate(UPDATE_INFO);
        }

        public bool OpenTipsViewOrNewView()
        {
            bool result = false;

            // Both checks read info.goods and info.remainTime directly, so this is meant to run
            // after UpdateInfo has stored a message. The return value reports only the goods tip.
            if (info.goods.Count > 0 && OpenLevelLimitManager.CheckOpenState(289, false) && showTip1)
            {
                CoroutineManager.StartCoroutine(HookTip(), true);

                result = true;

				showTip1 = false;
            }

            // This check is separate from the goods tip, so both popups can be scheduled by the
            // same call when 10800 or fewer seconds remain.
            if (info.remainTime <= 10800 && OpenLevelLimitManager.CheckOpenState(289, false) && showTip)
            {
                CoroutineManager.StartCoroutine(HookTipnew(), true);
                showTip = false;
            }

			TipsViewOrNewView = false;
 
            return result;
        }

        public void UpdateInfo(RoleOffHookInfoMsg_3_57 msg)
        {
            info = msg;
            // ShowTips and isShowHook become true only when the message carries at least one goods
            // entry.
            _showTips = info.goods == null ? false : info.goods.Count > 0;
            isShowHook = _showTips;

			// UPDATE_INFO is raised before the red-tip check, so listeners to the second code see
			// the new info already stored.
			DataUpdate(UPDATE_INFO);

			DataUpdate(CHECK_RED_TIPS_OFFHOOK);

			// This stays true until OpenTipsViewOrNewView resets it, and marks that fresh info is
			// waiting for the tip check.
			TipsViewOrNewView = true;
        }

        private System.Collections.IEnumerator HookTipnew()
        {
            // This polls once per frame until the first scene entry finishes, then waits 3
            // seconds. That is one second later than HookTip, so the goods tip opens first.
            while(Singleton<MapMode>.Instance.IsFirstInToScene)
                yield return 0;

            yield return new WaitForSeconds(3);

            Singleton<offhookTipsNewView>.Instance.OpenView();
        }

        private System.Collections.IEnumerator HookTip()
        {
            while(Singleton<MapMode>.Instance.IsFirstInToScene)
                yield return 0;

            yield return new WaitForSeconds(2);

            Singleton<OffHookTip>.Instance.OpenView();
        }

        public uint GetVipAdd()
        {
            var vipAdd = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 41u);
            // The VIP row's value field is a bonus in 1/10000 units, the same scale GetItemAdd
            // returns.
            return uint.Parse(vipAdd.value);
        }


        public void DeleteGoods()
        {
            if (info != null)
            {
                // The list is cleared in place rather than replaced, and listeners get
                // UPDATE_GOODS. Nothing happens when no message has arrived.
                info.goods.Clear();
                DataUpdate(UPDATE_GOODS);
            }
        }

        /// <summary>
        /// 获取指定的itemId的时间加成
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public uint GetItemAdd(uint itemId)
        {
            var param = BaseDataMgr.instance.GetDataById<SysItemVo> (itemId);

			// The item's other field holds its output bonus in 1/10000 units. It is different from
			// the value field, which GetCanMaxUseCount reads as seconds.
			return uint.Parse(param.other);
        }

        /// <summary>
        /// 获取挂机产出
        /// </summary>
        /// <returns></returns>
        public uint GetHookRate()
        {
            if (info == null) return 0;
            uint result = info.expBase;

            List<PKeyValue> add = info.expAdd;

            if (add == null || add.Count == 0) return result;

            uint result2 = result;
            uint addRate = 0;

            foreach (PKeyValue kv in add)
            {
                // An entry whose timer has run out adds nothing; every other entry adds its bonus
                // regardless of time.
                if (kv.val <= 0) continue;
                if (kv.key == 1)
                {
                    addRate += GetVipAdd();
                }
                else
                {
                    uint itemId = kv.key;
                    addRate += GetItemAdd(itemId);
                }

               
            }

            // For example, with expBase 100 and addRate 2500, the result is 100 × (1 + 0.25) =
            // 125. The float result is truncated to uint.
            result2 = (uint)(result * (1+(float)addRate / 10000));

            return result2;
        }

        /// <summary>
        /// 获取挂机产出，返回挂机产出的文本提示
        /// </summary>
        /// <returns></returns>
        public string GetHookRateDesc()
        {
            string result = string.Empty;

            if (info == null) return result;

            // The method walks the time line one segment at a time. Each call starts at the
            // previous segment's end and returns [start, end, rate] in seconds.
            uint[] rateInfo = GetHookRate(0);

			uint lastTime = 0;

			while (rateInfo != null)
			{
				var currTime = rateInfo[1];
				// This stops when a segment ends where the previous one did. For example, with
				// expAdd {(1, 3600), (item, 7200)} and remainTime 10800, the segments are 0–3600
				// with both bonuses, 3600–7200 with the item only, and 7200–10800 at base rate.
				// The next call returns end 10800 again and ends the loop.
				if(currTime == lastTime)
					break;
				result +=
					ColorConst.Color4Text(rateInfo[0]/60 + "-" + currTime/60+ LanguageManager.GetWord("OffHookMode_100")) +
					ColorConst.Color1Text(rateInfo[2] + "/min\n");

				lastTime = rateInfo[1];

				rateInfo = GetHookRate(rateInfo[1]);
			}

            // This is reached only when the first segment already ended at 0, which happens with
            // no remaining time and no later bonus. In that case only the bare rate is shown.
            if (result == string.Empty && rateInfo != null)
            {
                result = ColorConst.Color1Text(rateInfo[2] + "/min");
            }

            return result;
        }

        /// <summary>
        /// 获取挂机产出
        /// </summary>
        /// <returns>
        /// [0]:using time
        /// [1]:can use time
        /// [2]:product
        /// </returns>
        public uint[] GetHookRate(uint time)
        {
            if (info == null) return null;
            uint result = info.expBase;

            List<PKeyValue> add = info.expAdd;

            if (add == null || add.Count == 0) return new[] { time, info.remainTime, result };

            uint addRate = 0;
            uint toTime = 0;

            // Only entries still running past the given time count. The earliest of their end
            // times becomes the end of this segment, because a bonus drops out there.
            foreach (PKeyValue kv in add)
            {
                if (kv.val > time)
                {

                    if (toTime == 0)
                    {
                        toTime = kv.val;
                    }
                    else
                    {
                        if (kv.val < toTime)
                        {
                            toTime = kv.val;
                        }
                    }


                    if (kv.key == 1)
                    {
                        addRate += GetVipAdd();
                    }
                    else
                    {
                        uint itemId = kv.key;
                        addRate += GetItemAdd(itemId);
                    }
                }


            }

            // When no bonus runs past the given time, the segment runs to the end of the total
            // remaining time at base rate.
            if (toTime == 0)
            {
                toTime = info.remainTime;
            }

            result = (uint)(result * (1 + (float)addRate / 10000));

            return new[] { time, toTime, result };
        }
    }
}
