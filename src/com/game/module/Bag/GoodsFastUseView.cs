/*
 * Queues bag items that qualify for quick use and shows them one at a time in a popup with icon,
 * count and colored name. AddItems filters by player level and item flags. It either refreshes the
 * count of an entry already queued or shown, or appends a new entry and opens the view. Opening
 * the view and GoodsMode's UPDATE_GOODS event pull the next entry into CurUseVo. The use button
 * branches on item id and type: it hands the item to another module, or sends a use request with a
 * clamped count. GoodsMode's ITEM_USE_SUCCESS event then updates the remaining count and advances
 * once it reaches zero.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.OffHook;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.game.module.Bag
{
    public class GoodsFastUseView : BaseView<GoodsFastUseView>
    {
        /// <summary>
        /// Icon widget, attached in Init. UpdateGoods fills it with the current entry's goodsId and
        /// restCount.
        /// </summary>
        private ItemContainer ic;
        private Button btnUse;
        private UILabel txtName;
        /// <summary>
        /// Entry on screen. It has already been taken out of items, so FindItem checks it
        /// separately. Null means nothing is shown, and UpdateGoods then takes the next queued
        /// entry or closes the view.
        /// </summary>
        private GoodsUseVO curUseVo;
        private int itemNum;      

        /// <summary>
        /// Entries waiting behind CurUseVo, first in first out. UpdateGoods removes the head.
        /// </summary>
        private List<GoodsUseVO> items;

        //
        // Properties
        //
        public override string url
        {
            get
            {
                return "UI/Bag/GoodsFastUseView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public GoodsUseVO CurUseVo
        {
            get
            {
                return this.curUseVo;
            }
            set
            {
                this.curUseVo = value;
            }
        }

        //
        // Methods
        //
        public GoodsFastUseView()
        {
            this.items = new List<GoodsUseVO>();
           
        }
        /// <summary>
        /// The close button does not close the view directly. ClearGoods drops the current entry
        /// and shows the next queued one, and the view closes only when the queue is empty.
        /// </summary>
        protected override void Init()
        {
            base.FindInChild<Button>("anchor/btn_close").onClick = delegate (GameObject o)
            {
                this.ClearGoods();
            };
            this.ic = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("anchor/item")).initContainer();
            this.btnUse = base.FindInChild<Button>("anchor/btn_equip");
            this.txtName = base.FindInChild<UILabel>("anchor/name");
            this.btnUse.onClick = new UIWidgetContainer.VoidDelegate(this.OnClick);
        }

        /// <summary>
        /// Nothing is queued while GoodsControl.isFirstUpdateGoodsInfo is true, or for a null item.
        /// </summary>
        public void AddItems(PGoods item)
        {
            bool isFirstUpdateGoodsInfo = Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo;
            if (isFirstUpdateGoodsInfo)
            {
                return;
            }
            if (item == null)
            {
                return;
            }
            // FindItem matches by instance id, so a repeated notice for the same stack only
            // overwrites its restCount with item.count and adds no second entry.
            GoodsUseVO goodsUseVO = this.FindItem(item.id);
            if (goodsUseVO != null)
            {
                goodsUseVO.restCount = item.count;
            }
            else
            {
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(item.goodsId);
                if (dataById != null)
                {
                    // A new entry needs a SysItemVo row and a player level of at least lvl.
                    // Example: lvl 30 rejects a level 29 player and accepts level 30.
                    if (!(MeVo.instance.Level < dataById.lvl))
                    {
                        // Items 100021 and 100022 are taken even without the fast_use flag.
                        // OnClick sends both of them to DiggerModle when it accepts them.
                        if (dataById.fast_use || dataById.id == 100021 || dataById.id == 100022)
                        {
                            goodsUseVO = new GoodsUseVO(item.id, item.count);
                            goodsUseVO.goodsId = item.goodsId;
                            this.items.Add(goodsUseVO);
                            // If the view is already open, the new entry waits in items until the
                            // current one is cleared or used up.
                            if (!base.IsOpened && this.items.Count > 0)
                            {
                                base.OpenView();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up by instance id (PGoods.id), not goodsId. The queue is searched first, then the
        /// entry on screen, and null comes back if neither matches.
        /// </summary>
        private GoodsUseVO FindItem(uint id)
        {
            if (this.items == null)
            {
                return null;
            }
            foreach (GoodsUseVO useVo in this.items)
            {
                if (useVo.id == id)
                {
                    return useVo;
                }
            }
            bool isCurrent = this.CurUseVo != null && this.CurUseVo.id == id;
            GoodsUseVO result;
            if (isCurrent)
            {
                result = this.CurUseVo;
            }
            else
            {
                result = null;
            }
            return result;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateGoods();
        }

        /// <summary>
        /// Resets the ZhufuYouID that UpdateGoods sets for item 100017 and drops every queued
        /// entry.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<GoodsMode>.Instance.ZhufuYouID = 0u;
            this.items.Clear();
        }

        /// <summary>
        /// Both GoodsMode events are subscribed here and removed in CancelUpdateHandler. Removing
        /// with a newly built delegate works because C# delegate equality compares target and
        /// method.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateGoodsInfo);
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdateWithParam);
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateGoodsInfo);
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdateWithParam);
        }

        /// <summary>
        /// Reacts only to UPDATE_GOODS raised by GoodsMode itself. Because UpdateGoods advances
        /// only when CurUseVo is null, this mostly redraws the current entry's count.
        /// </summary>
        private void UpdateGoodsInfo(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                this.UpdateGoods();
            }
        }

        /// <summary>
        /// UpdateHook runs on every ITEM_USE_SUCCESS, before the id comparison, so it reacts to the
        /// entry on screen even when param describes another item.
        /// </summary>
        private void DataUpdateWithParam(object sender, int code, object param)
        {
            if (Singleton<GoodsMode>.Instance.ITEM_USE_SUCCESS == code)
            {
                this.UpdateHook();
                // The param of this event is cast to GoodsUseVO. Only a matching instance id
                // updates the entry on screen. Example: restCount 3, all three used, param
                // restCount 0, so CurUseVo becomes null and UpdateGoods shows the next entry or
                // closes.
                GoodsUseVO goodsUseVO = (GoodsUseVO)param;
                if (this.CurUseVo.id == goodsUseVO.id)
                {
                    this.CurUseVo.restCount = goodsUseVO.restCount;
                    if (this.CurUseVo.restCount == 0)
                    {
                        this.CurUseVo = null;
                    }
                    this.UpdateGoods();
                }
            }
        }

        /// <summary>
        /// Handles four goodsIds: 100242, 100309, 100310 and 100311. Each has its own GoodsMode
        /// auto-use flag and counter. When the flag is set, the message is formatted with that
        /// counter, passed as both arguments, and the counter goes back to 0. Otherwise a plain
        /// message is shown. The flag is cleared either way. Any other goodsId does nothing.
        /// </summary>
        private void UpdateHook()
        {
            if (this.CurUseVo.goodsId == 100242u)
            {
                bool isAutoUseOffHook_Time = Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Time;
                if (isAutoUseOffHook_Time)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsFastUseView_100"), Singleton<GoodsMode>.Instance.ON_HOOK_TIME_Count, Singleton<GoodsMode>.Instance.ON_HOOK_TIME_Count));
                    Singleton<GoodsMode>.Instance.ON_HOOK_TIME_Count = 0;
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_200"));
                }
                Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Time = false;
            }
            else
            {
                if (this.CurUseVo.goodsId == 100309u)
                {
                    bool isAutoUseOffHook_Vip = Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Vip;
                    if (isAutoUseOffHook_Vip)
                    {
                        MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsFastUseView_300"), Singleton<GoodsMode>.Instance.HOOK_VIP_Count, Singleton<GoodsMode>.Instance.HOOK_VIP_Count));
                        Singleton<GoodsMode>.Instance.HOOK_VIP_Count = 0;
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_400"));
                    }
                    Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Vip = false;
                }
                else
                {
                    if (this.CurUseVo.goodsId == 100310u)
                    {
                        bool isAutoUseOffHook_Double = Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Double;
                        if (isAutoUseOffHook_Double)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsFastUseView_500"), Singleton<GoodsMode>.Instance.HOOK_DOUBLE_Count, Singleton<GoodsMode>.Instance.HOOK_DOUBLE_Count));
                            Singleton<GoodsMode>.Instance.HOOK_DOUBLE_Count = 0;
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_600"));
                        }
                        Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Double = false;
                    }
                    else
                    {
                        if (this.CurUseVo.goodsId == 100311u)
                        {
                            bool isAutoUseOffHook_Three = Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Three;
                            if (isAutoUseOffHook_Three)
                            {
                                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsFastUseView_700"), Singleton<GoodsMode>.Instance.HOOK_THREE_Count, Singleton<GoodsMode>.Instance.HOOK_THREE_Count));
                                Singleton<GoodsMode>.Instance.HOOK_THREE_Count = 0;
                            }
                            else
                            {
                                MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_800"));
                            }
                            Singleton<GoodsMode>.Instance.IsAutoUseOffHook_Three = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The queue is touched only when nothing is shown, so repeated calls keep the same entry
        /// and redraw its current restCount.
        /// </summary>
        private void UpdateGoods()
        {
            if (this.CurUseVo == null && this.items.Count > 0)
            {
                this.CurUseVo = this.items[0];
                this.items.RemoveAt(0);
            }
            if (this.CurUseVo == null)
            {
                this.CloseView();
            }
            else
            {
                // While item 100017 is on screen, its instance id is recorded in
                // GoodsMode.ZhufuYouID. HandleBeforeCloseView sets it back to 0.
                if (this.CurUseVo.goodsId == 100017u)
                {
                    Singleton<GoodsMode>.Instance.ZhufuYouID = this.CurUseVo.id;
                }
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.CurUseVo.goodsId);
                this.ic.setGoods(this.CurUseVo.goodsId, 0u, true);
                this.ic.setItemCount(this.CurUseVo.restCount, true, false, null);
                this.ic.updateGoodsSprite(true);
                this.txtName.text = ColorUtils.GetEquipColor(dataById.color, dataById.name);
            }
        }

        /// <summary>
        /// Dropping the current entry makes UpdateGoods move to the next one or close the view. The
        /// queued entries are kept.
        /// </summary>
        private void ClearGoods()
        {
            this.CurUseVo = null;
            this.UpdateGoods();
        }

        /// <summary>
        /// The checks run in order and the first match wins. Item 610000 without a guild, type 1
        /// subtype 9 gift items, and 100021 or 100022 accepted by DiggerModle are cleared without
        /// any request here.
        /// </summary>
        private void OnClick(GameObject go)
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.CurUseVo.goodsId);
            if (dataById.id == 610000u && MeVo.instance.guildId == 0u)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GoodsDetailView_600"));
                this.ClearGoods();
            }
            else
            {
                if (dataById.type == 1u && dataById.subtype == 9u)
                {
                    Singleton<SelectGiftView>.Instance.RequestGiftContent((uint)dataById.id, this.CurUseVo.id, dataById.name);
                    this.ClearGoods();
                }
                else
                {
                    if (dataById.id == 100021L && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100021u))
                    {
                        Singleton<DiggerModle>.Instance.AutoWabao(100021u);
                        this.ClearGoods();
                    }
                    else
                    {
                        if (dataById.id == 100022L && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100022u))
                        {
                            Singleton<DiggerModle>.Instance.AutoWabao(100022u);
                            this.ClearGoods();
                        }
                        else
                        {
                            // For 100136 and for auto-eat ids, a map with is_blood 0 shows a
                            // message and clears the entry. Otherwise the item may also be used
                            // through its own path here, and execution still continues to the
                            // count-based request below.
                            if (dataById.id == 100136L)
                            {
                                if (Singleton<com.game.module.map.MapControl>.Instance.CurMapVo.is_blood == 0u)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_900"));
                                    this.ClearGoods();
                                    return;
                                }
                                if (!Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(this.CurUseVo.goodsId) && MeVo.instance.Hp < MeVo.instance.CurHp)
                                {
                                    Singleton<GoodsControl>.Instance.UseGoods(this.CurUseVo.goodsId, string.Empty);
                                    Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(this.CurUseVo.goodsId);
                                }
                            }
                            else
                            {
                                if (GoodsConst.IsAutoEatGoodsId(this.CurUseVo.goodsId))
                                {
                                    if (Singleton<com.game.module.map.MapControl>.Instance.CurMapVo.is_blood == 0u)
                                    {
                                        MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1000"));
                                        this.ClearGoods();
                                        return;
                                    }
                                    if (!Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(this.CurUseVo.goodsId) && GoodsConst.CheckUseAutoEatGoods(this.CurUseVo.goodsId))
                                    {
                                        Singleton<SkillMode>.Instance.UseRecoverItem(this.CurUseVo.goodsId, false);
                                    }
                                }
                            }
                            // The request count is the smaller of max_use and restCount. Example:
                            // max_use 5 with restCount 3 gives 3, and max_use 1 with restCount 8
                            // gives 1. A max_use of 0 gives 0, so no request is sent.
                            uint useCount = (dataById.max_use > this.CurUseVo.restCount) ? this.CurUseVo.restCount : dataById.max_use;
                            uint heldHours = 0u;
                            uint heldMinutes = 0u;
                            // For 100242, the remaining hang time is rounded up to whole hours.
                            // The count is capped so that held hours plus the count stay within
                            // 20, and at most 10 are used per click. Example: remainTime 7300 s is
                            // 2 h and 1 min, so 3 h. restCount 15 stays under 17, then the cap
                            // lowers it to 10.
                            if (this.CurUseVo.goodsId == 100242u)
                            {
                                RoleOffHookInfoMsg_3_57 hookInfo = Singleton<OffHookMode>.Instance.info;
                                heldHours = hookInfo.remainTime / 3600u;
                                heldMinutes = (hookInfo.remainTime - heldHours * 3600u) / 60u;
                                if (heldMinutes > 0u)
                                {
                                    heldHours += 1u;
                                }
                                if (useCount > 20u - heldHours)
                                {
                                    useCount = 20u - heldHours;
                                }
                                if (useCount > 10u)
                                {
                                    useCount = 10u;
                                }
                                // At 20 held hours, a message is shown and the method returns with
                                // the entry still on screen.
                                if (heldHours == 20u)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1100"));
                                    return;
                                }
                            }
                            if (this.CurUseVo.goodsId == 100309u || this.CurUseVo.goodsId == 100310u || this.CurUseVo.goodsId == 100311u)
                            {
                                RoleOffHookInfoMsg_3_57 hookInfo = Singleton<OffHookMode>.Instance.info;
                                // heldHours is the time this item kind has added, rounded up to hours
                                // like above, and remainHours is the remaining time in hours. The use
                                // count is then trimmed so heldHours plus the use stays within both 20
                                // and remainHours.
                                heldHours = Singleton<OffHookMode>.Instance.GetItemAddRemainTime(this.CurUseVo.goodsId) / 3600u;
                                heldMinutes = (Singleton<OffHookMode>.Instance.GetItemAddRemainTime(this.CurUseVo.goodsId) - heldHours * 3600u) / 60u;
                                int remainHours = (int)hookInfo.remainTime / 3600;
                                int remainMinutes = (int)(hookInfo.remainTime - (uint)remainHours * 3600u) / 60;
                                if (remainMinutes > 0)
                                {
                                    remainHours++;
                                }
                                if (heldMinutes > 0u)
                                {
                                    heldHours += 1u;
                                }
                                if (useCount > 20u - heldHours)
                                {
                                    useCount = 20u - heldHours;
                                }
                                // Example: the item kind has added 3700 s, which rounds up to 2 h.
                                // remainTime is 18000 s, exactly 5 h. A count of 10 passes the
                                // 20-hour cap, but 10 + 2 > 5, so the count becomes 3.
                                if ((useCount + heldHours) > remainHours)
                                {
                                    useCount = (uint)remainHours - heldHours;
                                }
                                // When the rounded hours are equal, nothing more is used, and the
                                // check at 600 shows a message and closes the view.
                                if (remainHours == heldHours)
                                {
                                    useCount = 0u;
                                }
                                // Unlike the 100242 branch, these two stops close the whole view
                                // instead of only returning.
                                if (heldHours == 20u && heldHours == 20u)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1200"));
                                    this.CloseView();
                                    return;
                                }
                                if (useCount == 0u)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1300"));
                                    this.CloseView();
                                    return;
                                }
                            }
                            // The entry stays on screen after the request. DataUpdateWithParam
                            // advances it when the success event brings its restCount to zero.
                            if (useCount > 0u)
                            {
                                // A single item is sent by UseGoods and larger amounts by
                                // UseGoodsMany. The (ushort) cast is exact here, because useCount is at
                                // most max_use and, for the timed items, at most 20.
                                if (useCount == 1u)
                                {
                                    Singleton<GoodsControl>.Instance.UseGoods(this.CurUseVo.id, string.Empty);
                                }
                                else
                                {
                                    Singleton<GoodsControl>.Instance.UseGoodsMany(this.CurUseVo.id, (ushort)useCount, null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
