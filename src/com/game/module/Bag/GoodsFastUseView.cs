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
    /// <summary>
    /// Pop-up for quick use of gained consumables. Items wait in items; CurUseVo is the one shown
    /// and is not in the list.
    /// </summary>
    public class GoodsFastUseView : BaseView<GoodsFastUseView>
    {
        private ItemContainer ic;
        private Button btnUse;
        private UILabel txtName;
        private GoodsUseVO curUseVo;
        private int itemNum;      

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
        /// Ignored during the first goods info update, so items already owned at that point raise
        /// no pop-up.
        /// </summary>
        public void AddItems(PGoods item)
        {
            bool isFirstUpdateGoodsInfo = Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo;
            if (isFirstUpdateGoodsInfo)
            {
                return;
            }
            bool flag = item == null;
            if (flag)
            {
                return;
            }
            // An item already queued or showing only has its count refreshed; it is not queued
            // again.
            GoodsUseVO goodsUseVO = this.FindItem(item.id);
            bool flag2 = goodsUseVO != null;
            if (flag2)
            {
                goodsUseVO.restCount = item.count;
            }
            else
            {
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(item.goodsId);
                bool flag3 = dataById == null;
                if (!flag3)
                {
                    // Items above the player's level are skipped and never queued.
                    bool flag4 = MeVo.instance.Level < (int)dataById.lvl;
                    if (!flag4)
                    {
                        // Only items flagged fast_use qualify, plus 100021 and 100022, which are
                        // admitted whatever their flag.
                        bool flag5 = dataById.fast_use || dataById.id == 100021 || dataById.id == 100022;
                        if (flag5)
                        {
                            goodsUseVO = new GoodsUseVO(item.id, item.count);
                            goodsUseVO.goodsId = item.goodsId;
                            this.items.Add(goodsUseVO);
                            bool flag6 = !base.IsOpened && this.items.Count > 0;
                            if (flag6)
                            {
                                base.OpenView();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches by instance id, the queue first and then the shown item, since that one has
        /// been taken out of the queue.
        /// </summary>
        private GoodsUseVO FindItem(uint id)
        {
            if (this.items == null)
            {
                return null;
            }
            foreach (GoodsUseVO current in this.items)
            {
                bool flag = current.id == id;
                if (flag)
                {
                    return current;
                }
            }
            bool flag2 = this.CurUseVo != null && this.CurUseVo.id == id;
            GoodsUseVO result;
            if (flag2)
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

        protected override void HandleBeforeCloseView()
        {
            // Resets ZhufuYouID, which UpdateGoods sets while item 100017 is showing.
            Singleton<GoodsMode>.Instance.ZhufuYouID = 0u;
            this.items.Clear();
        }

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
        /// UPDATE_GOODS only repaints; UpdateGoods pulls the next item only when CurUseVo is null.
        /// </summary>
        private void UpdateGoodsInfo(object sender, int code)
        {
            bool flag = sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS;
            if (flag)
            {
                this.UpdateGoods();
            }
        }

        private void DataUpdateWithParam(object sender, int code, object param)
        {
            // UpdateHook runs before the match test and reads CurUseVo.goodsId, so a success for
            // another item still gets the message chosen by the shown item.
            bool flag = Singleton<GoodsMode>.Instance.ITEM_USE_SUCCESS == code;
            if (flag)
            {
                this.UpdateHook();
                GoodsUseVO goodsUseVO = (GoodsUseVO)param;
                bool flag2 = this.CurUseVo.id == goodsUseVO.id;
                if (flag2)
                {
                    this.CurUseVo.restCount = goodsUseVO.restCount;
                    // A used-up item is dropped so UpdateGoods moves on to the next in the queue
                    // or closes the panel.
                    bool flag3 = this.CurUseVo.restCount == 0;
                    if (flag3)
                    {
                        this.CurUseVo = null;
                    }
                    this.UpdateGoods();
                }
            }
        }

        /// <summary>
        /// For the four offline-training items, reports the auto-use result and then clears the
        /// matching auto-use flag. The tally is reset only when an auto-use happened.
        /// </summary>
        private void UpdateHook()
        {
            bool flag = this.CurUseVo.goodsId == 100242u;
            if (flag)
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
                bool flag2 = this.CurUseVo.goodsId == 100309u;
                if (flag2)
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
                    bool flag3 = this.CurUseVo.goodsId == 100310u;
                    if (flag3)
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
                        bool flag4 = this.CurUseVo.goodsId == 100311u;
                        if (flag4)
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

        private void UpdateGoods()
        {
            // Advances only when nothing is showing, so a refresh leaves the current item in
            // place.
            bool flag = this.CurUseVo == null && this.items.Count > 0;
            if (flag)
            {
                this.CurUseVo = this.items[0];
                this.items.RemoveAt(0);
            }
            bool flag2 = this.CurUseVo == null;
            if (flag2)
            {
                this.CloseView();
            }
            else
            {
                bool flag3 = this.CurUseVo.goodsId == 100017u;
                if (flag3)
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
        /// Skips the current item without using it. UpdateGoods then shows the next one or closes.
        /// </summary>
        private void ClearGoods()
        {
            this.CurUseVo = null;
            this.UpdateGoods();
        }

        private void OnClick(GameObject go)
        {
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this.CurUseVo.goodsId);
            // Item 610000 needs a guild. Without one, an error is shown and the item is skipped.
            bool flag = dataById.id == 610000u && MeVo.instance.guildId == 0u;
            if (flag)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GoodsDetailView_600"));
                this.ClearGoods();
            }
            else
            {
                // Gift packs of type 1, subtype 9 are not used here but handed to SelectGiftView
                // for the player to choose contents.
                bool flag2 = dataById.type == 1u && dataById.subtype == 9u;
                if (flag2)
                {
                    Singleton<SelectGiftView>.Instance.RequestGiftContent((uint)dataById.id, this.CurUseVo.id, dataById.name);
                    this.ClearGoods();
                }
                else
                {
                    // Items 100021 and 100022 go to auto digging only when listDiggerPosCountsId
                    // allows it; otherwise they fall through to the normal use path below.
                    bool flag3 = dataById.id == 100021L && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100021u);
                    if (flag3)
                    {
                        Singleton<DiggerModle>.Instance.AutoWabao(100021u);
                        this.ClearGoods();
                    }
                    else
                    {
                        bool flag4 = dataById.id == 100022L && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100022u);
                        if (flag4)
                        {
                            Singleton<DiggerModle>.Instance.AutoWabao(100022u);
                            this.ClearGoods();
                        }
                        else
                        {
                            bool flag5 = dataById.id == 100136L;
                            if (flag5)
                            {
                                // 100136 and the auto-eat items are refused on maps whose is_blood
                                // is 0.
                                bool flag6 = Singleton<com.game.module.map.MapControl>.Instance.CurMapVo.is_blood == 0u;
                                if (flag6)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_900"));
                                    this.ClearGoods();
                                    return;
                                }
                                // Used only when its cooldown is clear and Hp is below CurHp; it
                                // is then put on cooldown.
                                bool flag7 = !Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(this.CurUseVo.goodsId) && MeVo.instance.Hp < MeVo.instance.CurHp;
                                if (flag7)
                                {
                                    Singleton<GoodsControl>.Instance.UseGoods((uint)this.CurUseVo.goodsId, string.Empty);
                                    Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(this.CurUseVo.goodsId);
                                }
                            }
                            else
                            {
                                bool flag8 = GoodsConst.IsAutoEatGoodsId(this.CurUseVo.goodsId);
                                if (flag8)
                                {
                                    bool flag9 = Singleton<com.game.module.map.MapControl>.Instance.CurMapVo.is_blood == 0u;
                                    if (flag9)
                                    {
                                        MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1000"));
                                        this.ClearGoods();
                                        return;
                                    }
                                    bool flag10 = !Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(this.CurUseVo.goodsId) && GoodsConst.CheckUseAutoEatGoods(this.CurUseVo.goodsId);
                                    if (flag10)
                                    {
                                        Singleton<SkillMode>.Instance.UseRecoverItem((uint)this.CurUseVo.goodsId, false);
                                    }
                                }
                            }
                            // Amount to use: the rest count, capped at the table's max_use.
                            // Example: restCount 7, max_use 5 gives 5.
                            uint useCount = (dataById.max_use > this.CurUseVo.restCount) ? this.CurUseVo.restCount : dataById.max_use;
                            uint heldHours = 0u;
                            uint heldMinutes = 0u;
                            bool flag11 = this.CurUseVo.goodsId == 100242u;
                            if (flag11)
                            {
                                RoleOffHookInfoMsg_3_57 hookInfo = Singleton<OffHookMode>.Instance.info;
                                // Remaining offline time in whole hours, a part hour counting as
                                // one. Example: 5400 s is 1 h 30 min, counted as 2.
                                heldHours = hookInfo.remainTime / 3600u;
                                heldMinutes = (hookInfo.remainTime - heldHours * 3600u) / 60u;
                                bool flag12 = heldMinutes > 0u;
                                if (flag12)
                                {
                                    heldHours += 1u;
                                }
                                // Keeps the total time within 20 hours and a single use to at most
                                // 10 items. Example: 17 h held allows 3 more.
                                bool flag13 = useCount > 20u - heldHours;
                                if (flag13)
                                {
                                    useCount = 20u - heldHours;
                                }
                                bool flag14 = useCount > 10u;
                                if (flag14)
                                {
                                    useCount = 10u;
                                }
                                // This test runs after the caps: when 20 hours are already held, a
                                // notice is shown and nothing is used.
                                bool flag15 = heldHours == 20u;
                                if (flag15)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1100"));
                                    return;
                                }
                            }
                            bool flag16 = this.CurUseVo.goodsId == 100309u || this.CurUseVo.goodsId == 100310u || this.CurUseVo.goodsId == 100311u;
                            if (flag16)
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
                                bool flag17 = remainMinutes > 0;
                                if (flag17)
                                {
                                    remainHours++;
                                }
                                bool flag18 = heldMinutes > 0u;
                                if (flag18)
                                {
                                    heldHours += 1u;
                                }
                                bool flag19 = useCount > 20u - heldHours;
                                if (flag19)
                                {
                                    useCount = 20u - heldHours;
                                }
                                bool flag20 = (long)(useCount + heldHours) > remainHours;
                                if (flag20)
                                {
                                    useCount = (uint)remainHours - heldHours;
                                }
                                bool flag21 = remainHours == (long)heldHours;
                                if (flag21)
                                {
                                    useCount = 0u;
                                }
                                bool flag22 = heldHours == 20u && heldHours == 20u;
                                if (flag22)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1200"));
                                    this.CloseView();
                                    return;
                                }
                                // A use count brought to 0 shows a notice and closes the panel
                                // instead of sending an empty request.
                                bool flag23 = useCount == 0u;
                                if (flag23)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsFastUseView_1300"));
                                    this.CloseView();
                                    return;
                                }
                            }
                            bool flag24 = useCount > 0u;
                            if (flag24)
                            {
                                // A single item is sent by UseGoods and larger amounts by
                                // UseGoodsMany. The (ushort) cast is exact here, because useCount is at
                                // most max_use and, for the timed items, at most 20.
                                bool flag25 = useCount == 1u;
                                if (flag25)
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
