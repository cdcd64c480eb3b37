/*
 * Keeps the client-side wardrobe state for three categories (god, fashion, wing) and derives
 * red-dot flags, expiry reminders and attribute totals from it. Server messages go through
 * UpdateInfo, UpdateEquiped, UpdateStren, UpdateFumo and UpdateInfuse, which change the
 * per-category lists in closetInfo and raise DataUpdate codes for listeners. InitConfig must run
 * before any lookup that reads SysClosetItemList or SysFumoDebrisList. Expiry reminders move
 * through updateNotice, a vp_Timer chain in closetDelayHandler and a queue that notice drains one
 * confirm dialog at a time, only on map 10000. Red-dot checks compare owned entries with bag
 * counts, gold and config tables.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game;
using SystemData = com.game.module.SystemData;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using com.game.Public.Confirm;

namespace Com.Game.Module.Closet
{
    /// <summary>
    /// 首次进入地图检查衣橱过期
    /// </summary>

    class ClosetMode : BaseMode<ClosetMode>
    {
        /// <summary>最高时装星级</summary>
        public static byte Fashion_Max_Star = 12;

        /// <summary>检查红点</summary>
        public static int CHECK_RED_POINT = 20;

        /// <summary>检查衣橱红点</summary>
        public static int CHECK_RED_TIPS_CLOSET = 21;

        /// <summary>刷新衣橱</summary>
        public readonly int UPDATE_1 = 1;

        /// <summary>刷新身上衣橱</summary>
        public readonly int UPDATE_2 = 2;

        /// <summary>刷新衣橱附魔</summary>
        public readonly int UPDATE_6 = 6;

        /// <summary>刷新衣橱注入各项信息数据(等级注入上模等)</summary>
        public byte UPDATE_INFUSE_COST_INFO = 7;

        /// <summary>衣橱注入信息</summary>
        public byte UPDATE_INFUSE = 8;

        public readonly int UPDATE_TIPS_BY_GOODS = 9;

        public bool isShowRedTips = false;
        public readonly int UPDATE_RED_TIPS = 10;

        public bool isShowCloset = false;
        public bool isShowClosetActive = false;

        /// <summary>
        /// Backing store for ListInfuseCostInfo, replaced whole by UpdateInfuseCostInfo.
        /// </summary>
        private List<PCustomDataType.PWardrobePourCost> ciw;
        /// <summary>
        /// Only these three keys exist. A full refresh in UpdateInfo skips entries of any other
        /// type, and every lookup by category indexes this dictionary directly.
        /// </summary>
        public Dictionary<ClosetDataType, List<PCustomDataType.PWardrobe>> closetInfo = new Dictionary<ClosetDataType, List<PCustomDataType.PWardrobe>> {
            {ClosetDataType.god, new List<PCustomDataType.PWardrobe>()},
            {ClosetDataType.fashion, new List<PCustomDataType.PWardrobe>()},
            {ClosetDataType.wing, new List<PCustomDataType.PWardrobe>()}
        };

        /// <summary>衣橱物品列表</summary>
        public List<SysItemVo> SysClosetItemList;

        /// <summary>
        /// Enchant material items. InitConfig puts items 100580 and 100581 at the front, and
        /// IsFumoHHHD checks bag counts against this list.
        /// </summary>
        public List<SysItemVo> SysFumoDebrisList;

        /// <summary>  所有激活了的衣橱的蓝图id  </summary>
        public List<uint> ClosetDisplayID = new List<uint>();

        /// <summary>
        /// Cached result of checkRedTips, returned by ShowTips until a recheck is requested.
        /// </summary>
        private bool _isShowTips = false;

        /// <summary>
        /// Starts true, so the first read of ShowTips computes the value instead of returning the
        /// default false.
        /// </summary>
        private bool _needReCheckTips = true;

        public ClosetMode()
        {

        }

        /// <summary>根据数据计算激活气泡</summary>
        public void SetClosetActiveRedTips()
        {
            // Below open condition 50 the activation bubble stays off and no update is raised.
            if (!OpenLevelLimitManager.CheckOpenState(50))
            {
                isShowClosetActive = false;
                return;
            }
            // The bubble effect fires only on a false-to-true change, so repeated calls while
            // something is already activatable do not retrigger it.
            bool b = GetCanActiveList();
            if (!isShowClosetActive && b)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowClosetActive = b;
           // Listeners get CHECK_RED_TIPS_CLOSET after every recompute, including one that doesn't
           // change the flag.
           DataUpdate(CHECK_RED_TIPS_CLOSET);
        }

        public void SetRedTips(bool isShow = false)
        {
            // The same open condition 50 gates the general closet red dot.
            if (!OpenLevelLimitManager.CheckOpenState(50))
            {
                isShowCloset = false;
                return;
            }
            // The flag is the OR of the four per-category checks. Each getter recomputes against
            // the bag and gold on every call.
            var a = Singleton<ClosetMode>.Instance.ShowFashionRedTips || Singleton<ClosetMode>.Instance.ShowWingRedTips || Singleton<ClosetMode>.Instance.ShowFashionFumoRedTips || Singleton<ClosetMode>.Instance.ShowWingFumoRedTips;
            // The bubble depends on the caller's isShow argument, not on the computed value a, and
            // fires only while isShowCloset was false.
            if (!isShowCloset && isShow)
            {
                Singleton<GoodsMode>.Instance.ShowBubbleEffect = true;
            }
            isShowCloset = a;
            DataUpdate(CHECK_RED_TIPS_CLOSET);
        }

        /// <summary>
        /// Returns true as soon as any bag item could unlock a wardrobe entry not yet in
        /// ClosetDisplayID. The list is built only so its count can be tested.
        /// </summary>
        private bool GetCanActiveList()
        {
            var a = new List<PCustomDataType.PGoods>();
            foreach (var item in Singleton<GoodsMode>.Instance.GoodsDic.Values)
            {
                var b = BaseDataMgr.instance.GetDataById<SysItemVo>(item.goodsId);
                if (b == null)
                    continue;
                // Only items of type 18 and subtype 8 with a non-empty display field count. The
                // second parsed integer of display is compared against the activated ids.
                if (b.type == 18 && b.subtype == 8 && b.display.Length > 0)
                {
                    int[] c = StringUtils.GetStringToInt(b.display);
                    // A display that parses to fewer than two integers is ignored.
                    if (c.Length > 1 && !ClosetDisplayID.Contains((uint)c[1]))
                        a.Add(item);
                }
            }
            if (a.Count > 0)
                return true;
            return false;
        }

        public List<PCustomDataType.PWardrobePourCost> ListInfuseCostInfo
        {
            get { return ciw; }
            private set { ciw = value; }
        }

        public override bool ShowTips
        {
            get
            {
                // The getter clears the flag through the field, not the property, so reading
                // ShowTips raises no UPDATE_RED_TIPS event.
                if (NeedReCheckTips)
                {
                    _needReCheckTips = false;
                    _isShowTips = checkRedTips();
                }

                return _isShowTips;
            }
        }

        public bool ShowWingRedTips
        {
            get
            {
                return checkWingClosetRedTips();
            }
        }
        public bool ShowFashionRedTips
        {
            get
            {
                return checkFashionNeedRedTips();
            }
        }

        public bool ShowWingFumoRedTips
        {
            get
            {
                return IsFumoHHHD(true);
            }
        }
        public bool ShowFashionFumoRedTips
        {
            get
            {
                return IsFumoHHHD(false);
            }
        }

        /// <summary> 是否显示可激活的红点</summary>
        public bool ShowCanActiveRedTips
        {
            get
            {
                return checkCanActive();
            }
        }

        /// <summary> 是否显示法宝可激活的红点 </summary>
        public bool ShowCanActiveRedTipsWing
        {
            get
            {
                return checkCanActivewing();
            }
        }

        /// <summary>
        /// Setting this, to either value, raises UPDATE_RED_TIPS. Setting it true makes the next
        /// ShowTips read recompute.
        /// </summary>
        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set
            {
                _needReCheckTips = value;

                DataUpdate(UPDATE_RED_TIPS);
            }
        }

        /// <summary>
        /// Rebuilds both lookup lists from the whole SysItemVo table. Calling it again starts from
        /// empty lists, so no duplicates build up.
        /// </summary>
        public void InitConfig()
        {
            SysFumoDebrisList = new List<SysItemVo>();
            SysClosetItemList = new List<SysItemVo>();
            foreach (SysItemVo data in BaseDataMgr.instance.GetDicByType<SysItemVo>().Values)
            {
                // Because of the else-if, an item that is both type 20, subtype 3 and one of the
                // two listed ids is appended instead of moved to the front.
                if (data.type == 20 && data.subtype == 3)
                {
                    SysFumoDebrisList.Add(data);
                }
                else if (data.id == 100580 || data.id == 100581)
                {
                    // Insert at 0 means whichever of 100580 and 100581 is met later ends up first.
                    SysFumoDebrisList.Insert(0, data);
                }
                // This test is independent of the debris branch, so one item can land in both
                // lists.
                if (GoodsConst.isClosetItem((uint)data.id))
                {
                    SysClosetItemList.Add(data);
                }
            }
        }

        /// <summary>
        /// 刷新衣橱信息
        /// </summary>
        internal void UpdateInfo(Proto.WardrobeInfoMsg_72_1 message)
        {
            // Type 0 is a full snapshot: all three lists are cleared and rebuilt. ClosetDisplayID
            // and timePass are added to, never cleared.
            if (message.type == 0)
            {
                foreach (List<PCustomDataType.PWardrobe> list in closetInfo.Values)
                {
                    list.Clear();
                }
                for (int i = 0; i < message.list.Count; i++)
                {
                    ClosetDataType type = (ClosetDataType)message.list[i].type;
                    if (closetInfo.ContainsKey(type))
                    {
                        closetInfo[type].Add(message.list[i]);
                    }
                    else
                    {
                        // Entries of unknown category are skipped entirely, so they get no display
                        // id and no timePass slot.
                        continue;
                    }
                    if (!ClosetDisplayID.Contains(message.list[i].id))
                    {
                        ClosetDisplayID.Add(message.list[i].id);
                    }
                    // Each received id is (re)registered for expiry tracking. updateNotice later
                    // drops permanent and expired ones.
                    timePass[message.list[i].id] = 0;
                }
                foreach (List<PCustomDataType.PWardrobe> list in closetInfo.Values)
                {
                    list.Sort(sort);
                }
            }
            else
            {
                // Any other type is a partial update for that one category. An incoming id that
                // already exists there replaces the old object, so the list holds one entry per
                // id.
                ClosetDataType type = (ClosetDataType)message.type;
                for (int i = 0; i < message.list.Count; i++)
                {
                    PCustomDataType.PWardrobe my = getMyWardrobe(message.list[i].id);
                    if (my == null)
                    {
                        closetInfo[type].Add(message.list[i]);
                    }
                    else
                    {
                        closetInfo[type].Remove(my);
                        closetInfo[type].Add(message.list[i]);
                    }
                    timePass[message.list[i].id] = 0;
                    if (!ClosetDisplayID.Contains(message.list[i].id))
                    {
                        ClosetDisplayID.Add(message.list[i].id);
                    }
                }
                // The list is re-sorted after changes so equipped, then valid, then
                // soonest-expiring entries come first.
                closetInfo[type].Sort(sort);
            }
            // The reminder schedule is rebuilt from the new data before listeners are told through
            // UPDATE_1.
            updateNotice();

            DataUpdate(UPDATE_1);
        }

        /// <summary>
        /// Each call adds another subscription, so it should run once per session.
        /// </summary>
        internal void RegistHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(changeMap);
        }

        private void changeMap(object sender, int code)
        {
            // Only event 40010 from MapMode counts. isFirst is cleared here so the following
            // notice call can actually show a dialog.
            if (sender == Singleton<MapMode>.Instance && code == 40010)
            {
                isFirst = false;
                notice();
            }
        }

        /// <summary>
        /// Shows at most one expiry dialog at a time. Both dialog callbacks call notice again, so
        /// queued ids are shown one after another.
        /// </summary>
        private void notice()
        {
            // The first call made while isFirst is still set only clears the flag and shows
            // nothing. The map-change handler clears it before calling.
            if (isFirst)
            {
                isFirst = false;
                return;
            }
            // Nothing is shown when the queue is empty, the player is not on map 10000, or a
            // dialog is already open. The ids stay queued for a later call.
            if (listNoticeIds.Count <= 0 || MapParser.Instance.MapId != 10000 || isShow)
            {
                return;
            }

            uint id = listNoticeIds[0];
            listNoticeIds.RemoveAt(0);
            // An id already prompted once is discarded, and the method recurses to try the next
            // queued id.
            if (listIdNoticed.Contains(id))
            {
                notice();
                return;
            }
            listIdNoticed.Add(id);
            // isShow blocks other notice calls until the player picks one of the two buttons.
            isShow = true;
            SysWardrobeVo data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            string message = string.Format(LanguageManager.GetWord("ClosetMode_100"), data.name, data.renew);
            ConfirmMgr.Instance.ShowSelectOneAlert(message, "SELECT_ONE",
            () =>
            {
                // Accepting sends request4 for this id before the next queued reminder is tried.
                Singleton<ClosetControl>.Instance.request4(id);
                isShow = false;
                notice();
            },
            LanguageManager.GetWord("ClosetMode_200"),
            () =>
            {
                isShow = false;
                notice();
            }, LanguageManager.GetWord("ClosetMode_300"));
        }

        /// <summary>
        /// Ids already prompted. Nothing in this class removes them, so each id is prompted at most
        /// once per instance.
        /// </summary>
        private List<uint> listIdNoticed = new List<uint>();
        private bool isFirst = true;
        // 到期前1小时的衣橱提醒
        private List<uint> listNoticeIds = new List<uint>();
        /// <summary>
        /// Ids still waiting for a reminder, mapped to delays added up by closetDelayHandler. Only
        /// its keys decide which entries the timer rechecks.
        /// </summary>
        private Dictionary<uint, uint> timePass = new Dictionary<uint, uint>();
        /// <summary>
        /// Holds an absolute expire while scanning, then the delay passed to vp_Timer.
        /// closetDelayHandler reads the delay back when it fires.
        /// </summary>
        private uint expireMin = UInt32.MaxValue;

        /// <summary>
        /// 本次更新附魔位置
        /// </summary>
        public byte m_lastPos = 0;

        /// <summary>
        /// True while an expiry dialog is open.
        /// </summary>
        private bool isShow;

        /// <summary>
        /// Entries are split into due now (within 3600 of the server timestamp) and later. The
        /// earliest later expire sets when the timer fires.
        /// </summary>
        private void updateNotice()
        {
            expireMin = UInt32.MaxValue;
            foreach (var list in closetInfo.Values)
            {
                foreach (var it in list)
                {
                    // Permanent entries (expire 0) and expired ones stop being tracked and never
                    // get a reminder.
                    if (IsOutDate(it) || isForeverCloset(it.id))
                    {
                        timePass.Remove(it.id);
                        continue;
                    }
                    if (it.expire - SystemData.ServerTime.Instance.Timestamp <= 3600)
                    {
                        if (!listNoticeIds.Contains(it.id))
                            listNoticeIds.Add(it.id);
                    }
                    else
                    {
                        var temp = it.expire;
                        if (temp < expireMin)
                            expireMin = temp;
                    }
                }
            }
            // Queued reminders are offered at once when notice's conditions allow, before the
            // timer is rescheduled.
            notice();

            // Cancels any pending closetDelayHandler timer, so only one chain of checks runs after
            // each rebuild.
            vp_Timer.CancelAll("closetDelayHandler");
            if (expireMin != UInt32.MaxValue)
            {
                // The absolute expire becomes a delay that ends one hour before it. For example,
                // expire 10000 with timestamp 5000 gives 10000 - 5000 - 3600 = 1400.
                expireMin = expireMin - (uint)SystemData.ServerTime.Instance.Timestamp - 3600;
                vp_Timer.In(expireMin, closetDelayHandler);
            }
        }

        /// <summary>
        /// 所有开启的衣橱定时
        /// </summary>
        private void closetDelayHandler()
        {
            // Keys are copied first because the loop below removes entries from timePass.
            List<uint> trackedIds = new List<uint>(timePass.Keys);
            foreach (var item in trackedIds)
            {
                // expireMin still holds the delay this timer waited, so each tracked entry adds up
                // total waited time here.
                timePass[item] += expireMin;
            }
            // Reset so the scan below can find the next smallest delay.
            expireMin = UInt32.MaxValue;
            foreach (var wardrobeList in closetInfo.Values)
            {
                foreach (var it in wardrobeList)
                {
                    if (!timePass.ContainsKey(it.id))
                        continue;
                    // The remaining time is measured from the current server time. An item counts as
                    // due once it is within one hour of expiry, and it is then dropped from
                    // tracking so it is queued only once.
                    if (it.expire - SystemData.ServerTime.Instance.Timestamp <= 3600)
                    {
                        if (!listNoticeIds.Contains(it.id))
                            listNoticeIds.Add(it.id);
                        timePass.Remove(it.id);
                    }
                    else
                    {
                        // This is the next delay for an item that is still far from expiry,
                        // measured from the current server time. The smallest delay across
                        // all items schedules the following tick.
                        var temp = it.expire - (uint)SystemData.ServerTime.Instance.Timestamp - 3600;
                        if (temp < expireMin)
                            expireMin = temp;
                    }
                }
            }
            notice();
            // When no tracked entry remains, no new timer is scheduled and the chain ends until
            // updateNotice starts it again.
            if (expireMin != UInt32.MaxValue)
            {
                vp_Timer.In(expireMin, closetDelayHandler);
            }
        }

        /// <summary>
        /// Comparator for List.Sort: equipped entries first, then valid before expired, then
        /// ascending expire.
        /// </summary>
        private int sort(PCustomDataType.PWardrobe a, PCustomDataType.PWardrobe b)
        {
            // When only b is equipped the result is 1 (b first). Otherwise a is the equipped one
            // and the result is -1.
            if (a.isEquip != b.isEquip)
                return b.isEquip ? 1 : -(a.isEquip ? 1 : 0);
            if (IsOutDate(a) != IsOutDate(b))
                return IsOutDate(a) ? 1 : -(IsOutDate(b) ? 1 : 0);
            // The uint difference wraps and the int cast turns it back into a signed value. For
            // example, expire 0 against 500 gives -500, so a permanent entry sorts ahead of timed
            // ones with the same status.
            return (int)(a.expire - b.expire);
        }

        internal void UpdateEquiped(uint id, bool isEquiped)
        {
            PCustomDataType.PWardrobe my = getMyWardrobe(id);
            if (my != null)
            {
                ClosetDataType type = (ClosetDataType)my.type;
                object[] oa = new object[3];
                // Equipping clears every flag in that category first, so at most one entry per
                // category ends up equipped. Unequipping touches only this entry.
                if (isEquiped)
                {
                    foreach (var it in closetInfo[type])
                    {
                        it.isEquip = false;
                    }
                }
                my.isEquip = isEquiped;
                closetInfo[type].Sort(sort);

                oa[0] = id;
                oa[1] = my.type;
                oa[2] = isEquiped;
                // UPDATE_2 is raised twice: once with [id, type, isEquiped] for listeners that
                // need details, once without parameters.
                DataUpdateWithParam(UPDATE_2, oa);
                DataUpdate(UPDATE_2);
            }
        }

        internal void UpdateExpire(uint id, uint expire)
        {
            PCustomDataType.PWardrobe my = getMyWardrobe(id);
            if (my != null)
            {
                // Only the expire field changes. The list order and reminder timer stay as they
                // are until the next UpdateInfo.
                my.expire = expire;
                DataUpdate(UPDATE_1);
            }
        }

        internal void UpdateStren(Proto.WardrobeStrenMsg_72_5 message)
        {
            PCustomDataType.PWardrobe my = getMyWardrobe(message.id);
            if (my != null)
            {
                bool isMax = false;
                // isMax marks the step that reaches level 7 from below, so the message shows once,
                // on that crossing only.
                if (message.strenLvl == 7 && my.strenLvl < 7)
                {
                    isMax = true;
                }
                my.expire = message.expire;
                my.strenExp = message.strenExp;
                my.strenLvl = message.strenLvl;
                if (isMax)
                {
                    var dataById = BaseDataMgr.instance.GetDataById<SysWardrobeVo >(my.id);
                    MessageManager.Show(dataById.name + LanguageManager.GetWord("ClosetMode_400"));
                    // Re-sorted only in that case, after expire has been updated from the message.
                    closetInfo[(ClosetDataType)my.type].Sort(sort);
                }
                DataUpdate(UPDATE_1);
            }
        }

        internal void UpdateFumo(uint id, List<PCustomDataType.PWardrobeEnchant> enchantAttr, byte pos)
        {
            PCustomDataType.PWardrobe my = getMyWardrobe(id);
            if (my != null)
            {
                // m_lastPos is set before UPDATE_6 so listeners can tell which enchant slot
                // changed.
                m_lastPos = pos;
                my.enchantAttr = enchantAttr;
                DataUpdate(UPDATE_6);
            }
        }

        /// <summary>能否激活</summary>
        public bool CanActive(uint id)
        {
            // An owned entry never counts as activatable. Otherwise at least one of the needed
            // items must be in the bag.
            if (IsOwn(id))
                return false;
            var goodsId = GetActiveNeedGoodsId(id);
            if (goodsId > 0)
            {
                return Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0;
            }
            return false;
        }

        /// <summary>能否激活需要物品 0不能</summary>
        public uint GetActiveNeedGoodsId(uint id)
        {
            // Returns the first matching item that is in the bag. Failing that, it returns the
            // last matching item id (to show what is needed), or 0 when no item maps to this id.
            uint goodsId = 0;
            foreach (var it in SysClosetItemList)
            {
                uint cid = getClosetIdFromItemOhter(it);
                if (cid == id)
                {
                    goodsId = (uint)it.id;
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)it.id) > 0)
                    {
                        return (uint)it.id;
                    }
                }
            }
            return goodsId;
        }

        public uint getClosetIdFromItemOhter(SysItemVo i)
        {
            // The wardrobe id is the first comma field of other after leading '[' characters are
            // removed, so "[1004,1]" gives 1004. A non-numeric field makes uint.Parse throw.
            return uint.Parse(i.other.TrimStart('[').Split(',')[0]);
        }

        /// <summary>是否已拥有 通过物品id</summary>
        public bool IsOwnById(uint goodsId)
        {
            // Non-closet items return false before any table lookup or parsing.
            if (!GoodsConst.isClosetItem(goodsId))
                return false;
            var item = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            var ss = item.other.TrimStart('[').Split(',');
            if (ss != null && ss.Length > 0)
            {
                var id = uint.Parse(ss[0]);
                return IsOwn(id);
            }
            return false;
        }

        /// <summary>是否已拥有</summary>
        public bool IsOwn(uint id)
        {
            return getMyWardrobe(id) != null;
        }

        /// <summary>获取衣橱的数据</summary>
        public PCustomDataType.PWardrobe getMyWardrobe(uint id)
        {
            // Linear search across all three categories, returning the first entry with this id.
            foreach (var list in closetInfo.Values)
            {
                foreach (var it in list)
                {
                    if (it.id == id)
                        return it;
                }
            }
            return null;
        }

        /// <summary>是否是永久衣橱</summary>
        public bool isForeverCloset(uint id)
        {
            var w = getMyWardrobe(id);
            // An expire of 0 marks a permanent entry. An id that isn't owned returns false.
            return w != null && w.expire == 0;
        }

        /// <summary>
        /// Backs the cached ShowTips value. Enchant checks aren't part of it.
        /// </summary>
        bool checkRedTips()
        {
            return checkFashionNeedRedTips() ||
                checkWingClosetRedTips();
        }
        /// <summary>
        /// 判断时装是否能显示红点
        /// </summary>
        public bool checkFashionNeedRedTips()
        {
            // Expired entries are skipped. The upgrade cost row is looked up by the entry's
            // current star level.
            foreach (var it in closetInfo[ClosetDataType.fashion])
            {
                if (IsOutDate(it))
                    continue;
                // The row keyed by strenLvl holds the cost of the next upgrade, paid from
                // goods_re2 and gold.
                var info = BaseDataMgr.instance.GetDataById<SysWardrobeStr>((uint)it.strenLvl);
                if (checkFGoodsInBag(info) && checkGoldInBag(info))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// 衣橱升星金币够不够
        /// </summary>
        public bool checkGoldInBag(SysWardrobeStr info)
        {
            // Gold must be at least gold_re. Equal counts as enough.
            if (MeVo.instance.gold >= info.gold_re)
                return true;
            return false;
        }

        /// <summary>
        /// 衣橱升星物品够不够
        /// </summary>
        public bool checkFGoodsInBag(SysWardrobeStr info)
        {
            // goods_re2 is read as [item id, required count]. An array shorter than two means this
            // check never passes.
            if (info.goods_re2.Length >= 2 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.goods_re2[0]) >= info.goods_re2[1])
                return true;
            return false;
        }

        /// <summary>
        /// 衣橱升星物品够不够
        /// </summary>
        public bool checkFGoodsInBag2(SysWardrobeStr info)
        {
            // Same test as checkWGoodsInBag, against goods_re3.
            if (info.goods_re3.Length >= 2 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.goods_re3[0]) >= info.goods_re3[1])
                return true;
            return false;
        }

        /// <summary>
        /// 是否有可激活的时装
        /// </summary>
        public bool checkCanActive()
        {
            // Scans the full config for the player's job. Type 2 is matched against owned fashion
            // entries, and display-closed ids are skipped.
            foreach (SysWardrobeVo it in BaseDataMgr.instance.GetDicByType<SysWardrobeVo>().Values)
            {
                if (it.job != MeVo.instance.job || it.type != 2 || closetInfo[ClosetDataType.fashion].Find(y => y.id == it.id) != null || GameConfig.IsDisplayClose(it.id, DisplayCloseType.Fashion))
                    continue;
                if (CanActive(it.id))
                    return true;
            }
            return false;
        }

        /// <summary>法宝</summary>
        public bool checkCanActivewing()
        {
            // Same scan for type 3 against owned wing entries.
            foreach (SysWardrobeVo it in BaseDataMgr.instance.GetDicByType<SysWardrobeVo>().Values)
            {
                if (it.job != MeVo.instance.job || it.type != 3 || closetInfo[ClosetDataType.wing].Find(y => y.id == it.id) != null || GameConfig.IsDisplayClose(it.id, DisplayCloseType.Fashion))
                    continue;
                if (CanActive(it.id))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 判断法宝是否能显示红点
        /// </summary>
        public bool checkWingClosetRedTips()
        {
            foreach (var it in closetInfo[ClosetDataType.wing])
            {
                if (IsOutDate(it))
                    continue;
                // Wings use goods_re3 for the item cost, while fashion uses goods_re2.
                var info = BaseDataMgr.instance.GetDataById<SysWardrobeStr>((uint)it.strenLvl);
                if (checkWGoodsInBag(info) && checkGoldInBag(info))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// 法宝升星物品够不够
        /// </summary>
        private bool checkWGoodsInBag(SysWardrobeStr info)
        {
            if (info.goods_re3.Length >= 2 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(info.goods_re3[0]) >= info.goods_re3[1])
                return true;
            return false;
        }

        /// <summary>获取剩余时间描述</summary>
        public string GetClosetTimeDesc(uint id)
        {
            // The order matters: permanent is tested before IsOutDate, and an id that isn't owned
            // gets its own text.
            var data = getMyWardrobe(id);
            if (data != null)
            {
                if (data.expire == 0)
                {
                    return LanguageManager.GetWord("ClosetMode_500");
                }
                else if (IsOutDate(data))
                {
                    return LanguageManager.GetWord("ClosetMode_600");
                }
                else
                {
                    // The remaining time is expire minus the current server timestamp, formatted
                    // by TimeUtil.
                    return TimeUtil.GetTimeDdHhmmss2((int)(data.expire - SystemData.ServerTime.Instance.Timestamp));
                }
            }
            return LanguageManager.GetWord("ClosetMode_700");
        }

        /// <summary>是否过期</summary>
        public bool IsOutDate(PCustomDataType.PWardrobe data)
        {
            // An expire of 0 is never treated as out of date.
            return data.expire > 0 && data.expire - SystemData.ServerTime.Instance.Timestamp < 0;
        }

        public string GetClosetName(string name)
        {
            // Wraps the name in color markup, closed by [-].
            return string.Format("[5e4641]{0}[-]", name);
        }

        /// <summary>
        /// Base value is att[1] plus the first strenLv per-level increments. For example, att[1] =
        /// 100 and str = {10, 20, 30} at level 2 give 100 + 10 + 20 = 130. A level past the end of
        /// str throws.
        /// </summary>
        public uint GetClosetBaseAttr(uint id, byte strenLv)
        {
            var data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            uint baseAtt = data.att[1];
            for (int i = 0; i < strenLv; i++)
            {
                baseAtt += data.str[i];
            }
            return baseAtt;
        }

        /// <summary>
        /// 通过id获取基础属性值
        /// </summary>
        public uint GetClosetBaseAttr(uint id)
        {
            var m = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            // An id that isn't owned uses level 0, so only att[1] is returned.
            return GetClosetBaseAttr(id, m == null ? (byte)0 : m.strenLvl);
        }


        /// <summary>附魔</summary>
        public string GetFumoAttrDesc(PCustomDataType.PWardrobeEnchant i)
        {
            // Percent values are stored times 100, so 250 shows as "2.5%".
            string val = i.isPerc ? i.val / 100f + "%" : i.val.ToString();
            return string.Format(ColorUtils.GetEquipColor(i.color, VoUtils.RoleAttrFormat1(i.type, val)));
        }

        /// <summary>获取套装效果描述</summary>
        public string GetSuitEffectDesc(SysWardrobeSuit i)
        {
            // effect[1] == 1 marks a percent value, shown as effect[2] divided by 100 with a "%"
            // suffix.
            var val = i.effect[1] == 1 ? i.effect[2] / 100 + "%" : i.effect[2].ToString();
            return VoUtils.RoleAttrFormat1((int)i.effect[0], val);
        }

        /// <summary>获取激活的套装</summary>
        public List<SysWardrobeSuit> GetActiveSuit()
        {
            // A suit is active for the current job only when every id in its form is owned and not
            // expired.
            var list = new List<SysWardrobeSuit>();
            foreach (SysWardrobeSuit it in BaseDataMgr.instance.GetDicByType<SysWardrobeSuit>().Values)
            {
                if (it.job != MeVo.instance.job)
                    continue;
                bool suit = true;
                foreach (var i in it.form)
                {
                    var j = Singleton<ClosetMode>.Instance.getMyWardrobe(i);
                    if (j == null || Singleton<ClosetMode>.Instance.IsOutDate(j))
                    {
                        suit = false;
                        break;
                    }
                }
                if (suit)
                    list.Add(it);
            }
            return list;
        }


        /// <summary>
        /// 所有衣橱的属性汇总
        /// </summary>
        public Dictionary<PropertyConst, int> GetTotalAttrDic()
        {
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            // Expired entries add nothing. Every other entry adds its base and enchant values.
            foreach (var list in closetInfo.Values)
            {
                foreach (var it in list)
                {
                    if (IsOutDate(it))
                        continue;
                    GetAttrDic(attrDic, it);
                }
            }
            //套装属性
            var lsts = GetActiveSuit();
            foreach (var item in lsts)
            {
                // Suit bonuses add effect[2] under attribute effect[0] as stored, whatever its
                // percent flag says.
                DicAddValue(attrDic, (PropertyConst)item.effect[0], (int)item.effect[2]);
            }
            return attrDic;
        }

        /// <summary>
        /// Adds to an existing key or creates it, so equal attribute types from many sources are
        /// summed.
        /// </summary>
        private static void DicAddValue(Dictionary<PropertyConst, int> dic, PropertyConst key, int value)
        {
            if (dic.ContainsKey(key))
            {
                dic[key] += value;
            }
            else
            {
                dic.Add(key, value);
            }
        }

        private Dictionary<PropertyConst, int> GetAttrDic(Dictionary<PropertyConst, int> dic, PCustomDataType.PWardrobe j)
        {
            // A null dic starts a new dictionary, which lets GetFightPoint score one entry alone.
            dic = dic ?? new Dictionary<PropertyConst, int>();
            var data = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(j.id);
            DicAddValue(dic, (PropertyConst)data.att[0], (int)GetClosetBaseAttr(j.id));
            for (int i = 0; i < j.enchantAttr.Count; i++)
            {
                var e = j.enchantAttr[i];
                // Infusion boosts the enchant at the same index by pourList[i] / 10000, rounded
                // up. For example, val 200 with pour 1500 gives 200 + ceil(30) = 230. Enchants
                // without a pour entry add only their val.
                float per = i < j.pourList.Count ? j.pourList[i] / 10000f : 0;
                DicAddValue(dic, (PropertyConst)e.type, (int)(e.val + Math.Ceiling(e.val * per)));
            }
            return dic;
        }

        /// <summary>
        /// 战力
        /// </summary>
        public uint GetFightPoint(PCustomDataType.PWardrobe j)
        {
            // The power is computed from this entry's own attributes only. Suit bonuses aren't
            // part of it.
            return GoodsConst.CalcFightPoint(GetAttrDic(null, j));
        }

        public uint GetMarryFashionID(int job)
        {
            // Jobs 1 to 3 map to wardrobe ids 1004 to 1006. Any other job returns 0.
            if (job == 1)
                return 1004;
            else if (job == 2)
                return 1005;
            else if (job == 3)
                return 1006;
            return 0;
        }

        /// <summary> 更新衣橱注入 </summary>
        public void UpdateInfuse(uint id, List<UInt16> list)
        {
            // id is expected to be an owned entry, since data is used without a null check.
            var data = getMyWardrobe(id);
            for (int i = 0; i < list.Count; i++)
            {
                // Incoming values are increments. Existing slots are added to and extra slots
                // appended, so [100] plus [50, 30] gives [150, 30].
                if (i >= data.pourList.Count)
                {
                    data.pourList.Add(list[i]);
                }
                else
                    data.pourList[i] += list[i];
            }

            // Listeners get the id together with the raw increments, not the new totals.
            DataUpdateWithParam(UPDATE_INFUSE, new com.game.Public.core.Tuple<uint, List<UInt16>> { item1 = id, item2 = list });
        }

        internal void UpdateInfuseCostInfo(List<PCustomDataType.PWardrobePourCost> list)
        {
            // The list is stored as given, replacing any earlier one.
            ListInfuseCostInfo = list;

            DataUpdate(UPDATE_INFUSE_COST_INFO);
        }

        /// <summary>
        /// True when enchanting is possible for wings (fabao) or fashion. That needs the feature
        /// gate, at least 10000 gold, an enchant material in the bag, and one eligible entry.
        /// </summary>
        public bool IsFumoHHHD(bool fabao, bool isTips = false)
        {
            if (fabao)
            {
                // The gate returns false only when the feature is locked and the category has
                // entries. An empty category falls through to the checks below.
                if (OpenLevelLimitManager.CheckOpenState(360, isTips) == false && closetInfo[ClosetDataType.wing].Count > 0)
                {
                    return false;
                }
            }
            else
            {
                if (OpenLevelLimitManager.CheckOpenState(359, isTips) == false && closetInfo[ClosetDataType.fashion].Count > 0)
                {
                    return false;
                }
            }

            if (MeVo.instance.gold < 10000)
            {
                return false;
            }

            var goodsID = 0U;

            if (fabao)
            {
                // 100581 serves wings and 100580 fashion. Both are also in SysFumoDebrisList.
                goodsID = 100581;
            }
            else
            {
                goodsID = 100580;
            }

            bool has = false;

            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsID);
            if (count >= 1)
            {
                has = true;
            }

            var lhs = Singleton<ClosetMode>.Instance.SysFumoDebrisList;
            // Any other listed material in the bag also qualifies. The category's own id is
            // skipped because it was counted above.
            for (int i = 0; i < lhs.Count; i++)
            {
                if (goodsID == lhs[i].id)
                {
                    continue;
                }

                count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)lhs[i].id);
                if (count >= 1)
                {
                    has = true;
                    break;
                }
            }

            if (!has)
            {
                return false;
            }

            if (fabao)
            {
                foreach (var item in Singleton<ClosetMode>.Instance.closetInfo[ClosetDataType.wing])
                {
                    if (IsNotFumo(item.id))
                        continue;
                    // An entry is eligible while not expired and holding fewer than 4 enchants.
                    // Ids 1040 to 1042 are excluded.
                    if (!IsOutDate(item) && item.enchantAttr.Count < 4)
                        return true;
                }
            }
            else
            {
                foreach (var item in Singleton<ClosetMode>.Instance.closetInfo[ClosetDataType.fashion])
                {
                    if (IsNotFumo(item.id))
                        continue;
                    if (!IsOutDate(item) && item.enchantAttr.Count < 4)
                        return true;
                }
            }

            return false;
        }

        public bool IsFumoEquip(PCustomDataType.PWardrobe item)
        {
            // The same per-entry rule as IsFumoHHHD, for one entry. A null entry returns false.
            if (item != null && !IsOutDate(item) && item.enchantAttr.Count < 4 && !IsNotFumo(item.id))
                return true;
            return false;
        }

        public static bool IsNotFumo(uint id)
        {
            // These three wardrobe ids never take enchants.
            return id == 1040 || id == 1041 || id == 1042;
        }
    }
}
