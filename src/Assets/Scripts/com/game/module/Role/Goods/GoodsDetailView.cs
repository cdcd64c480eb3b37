/*
 * Shows the detail panel for one bag item and carries out the actions offered on it: use, sell or
 * preview, auction, bind, share to chat, and combine into another item. OpenView or OpenTheView
 * stores the item and its SysItemVo row before base.OpenView. HandleAfterOpenView then calls
 * showGoodsDetail, which sets button visibility and texts and works out how many units may be used
 * or combined. The count selector keeps CurrentUseCount, curCanUseMaxCount and the slider in step
 * through onChangeSlid and setCountFormat. The click handlers read that count when they send
 * requests through GoodsControl and other modules. HandleBeforeCloseView resets the shared count
 * and combine state for the next opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Preview;
using Com.Game.Module.Waiting;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.WaBao;
using com.game.module.Guide;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.consts;
using com.elrinia.bases.controller;
using com.game.module.Bag;
using com.game.module.map;
using com.game.module.RoleReborn;
using Com.Game.Module.Chat;
using Com.Game.Module.Exchange;
using Com.Game.Module.OffHook;
using Proto;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsDetailView : BaseView<GoodsDetailView>
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        private Button closeButton;
        /// <summary>
        /// 物品名称
        /// </summary>
        private UILabel lblGoodsName;
        /// <summary>
        /// 物品数量
        /// </summary>
        private UILabel lblGoodsCount;
        /// <summary>
        /// 描述内容
        /// </summary>
        private UILabel lblUseTip;
        /// <summary>
        /// 物品过期时间
        /// </summary>
        private UILabel lblTime;
        /// <summary>
        /// 物品使用按钮文字
        /// </summary>
        public UILabel lblUse;
        /// <summary>
        /// 物品出售按钮文字
        /// </summary>
        private UILabel lblSell;
        /// <summary>
        /// 合成物品，描述所需要的金币
        /// </summary>
        private UILabel lblMergeCost;
        /// <summary>
        /// 物品合成提示
        /// </summary>
        private UILabel lblMerge;
        /// <summary>
        /// 物品数量选择
        /// </summary>
        private UILabel lblSelectCount;
        /// <summary>
        /// 使用按钮
        /// </summary>
        public Button btnUse;
        /// <summary>
        /// 出售按钮
        /// </summary>
        private Button btnSell;
        /// <summary>
        /// 拍卖按钮
        /// </summary>
        private Button btnAuction;
        /// <summary>
        /// 绑定
        /// </summary>
        private Button btnBind;
        /// <summary>
        /// 展示
        /// </summary>
        private Button btnShow;
        /// <summary>
        /// 合成
        /// </summary>
        private Button btncompound;
        /// <summary>
        /// 描述按钮集合父对象
        /// </summary>
        private UIGrid btnparent;
        /// <summary>
        /// 选择物品数量节点
        /// </summary>
        private GameObject selectNumObj;
        /// <summary>
        /// 合成花费游戏币节点
        /// </summary>
        private GameObject mergeCostObj;
        /// <summary>
        /// 减少数量
        /// </summary>
        private Button btnDecrease;
        /// <summary>
        /// 增加数量
        /// </summary>
        private Button btnIncrease;
        /// <summary>
        /// 全部数量
        /// </summary>
        private Button btnAll;
        /// <summary>
        /// 数量
        /// </summary>
        private UILabel lblUseCount;
        /// <summary>
        /// 合成物品的名字
        /// </summary>
        private UILabel lblcompound;
        /// <summary>
        /// 物品图标容器
        /// </summary>
        private ItemContainer iconContainer;
        /// <summary>
        /// 当前使用数量
        /// </summary>
        private int currentUseCount = 1;
        /// <summary>
        /// Public access to the selected count; the setter applies no clamping, so callers must
        /// keep it within 0..curCanUseMaxCount themselves.
        /// </summary>
        public int CurrentUseCount
        {
            get
            {
                return currentUseCount;
            }
            set
            {
                currentUseCount = value;
            }
        }
        /// <summary>
        /// 当前能使用物品最大数量
        /// </summary>
        private int curCanUseMaxCount = 1;
        /// <summary>
        /// 可合成物品ID
        /// </summary>
        private uint combimeGoodId = 0;
	    /// <summary>
	    /// Per-unit combine cost, multiplied by the selected count for lblMergeCost; for example 3
	    /// units at 500 shows 1500.
	    /// </summary>
	    private uint combimeOneCost=0;

		/// <summary>
		/// Model id and display type parsed from sysItemVo.display when the item can be displayed;
		/// read only when isDisPlay is true.
		/// </summary>
		uint disPlayId = 0;
		GoodsDisplayType displayType;
        private bool isShowPreview = false;//是否显示预览按钮
		bool isDisPlay = false;//是否显示展示

        public override string url
        {
            get
            {
                return "UI/Bag/GoodsDetailView.assetbundle";

            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        /// <summary>
        /// Returning true marks this view for destruction on close rather than being kept for
        /// reuse.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        Button btn_showSubTips;
        private UISlider bar;

        /// <summary>
        /// Looks up every child widget by its path under the prefab and wires the click handlers.
        /// It reads sysItemVo, so an item must already have been assigned through OpenView or
        /// OpenTheView. A cost of 0 hides the combine button and 1 shows it; any other value leaves
        /// it as it is. The last step starts the coroutine that registers the global click handler.
        /// </summary>
        protected override void Init ()
        {
            closeButton = FindInChild<Button>("btn_close");
            if (closeButton != null)
            {
                closeButton.clickDelegate += () => { CloseView(); };
            }
            bar = FindInChild<UISlider>("background/numSelect/bar");
            lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
            lblGoodsCount = FindInChild<UILabel>("background/lblGoodsCount");
            lblUseTip = FindInChild<UILabel>("background/text/lblUseTip");
            lblTime = FindInChild<UILabel>("background/lblTime");
            lblcompound = FindInChild<UILabel>("background/Grid/btn_compound/lblcompound");
            lblMergeCost = FindInChild<UILabel>("background/MergeCost/lblPrice");
            lblMerge = FindInChild<UILabel>("background/lblMerge");
            lblSelectCount = FindInChild<UILabel>("background/lblCount");
            lblUse = FindInChild<UILabel>("background/Grid/btn_use/lblUse");
            lblSell = FindInChild<UILabel>("background/Grid/btn_sell/lblSell");
            btnUse = FindInChild<Button>("background/Grid/btn_use");
            btnSell = FindInChild<Button>("background/Grid/btn_sell");
            btnShow = FindInChild<Button>("background/Grid/btn_show");
            btnAuction = FindInChild<Button>("background/Grid/btn_auctiom");
            btnBind = FindInChild<Button>("background/Grid/btn_bind");
            btncompound = FindInChild<Button>("background/Grid/btn_compound");
            btnparent = FindInChild<UIGrid>("background/Grid");
			// sysItemVo.cost acts as the combine flag here and in setCountFormat, showGoodsDetail
			// and CheckIsMerge.
			if(sysItemVo.cost==0)
			{
				btncompound.SetActive(false);
			}else if(sysItemVo.cost==1){
				btncompound.SetActive(true);
			}
			
            btn_showSubTips = FindInChild<Button>("background/sprite_icon");

            iconContainer = FindInChild<Transform>("background/sprite_icon").gameObject.AddMissingComponent<ItemContainer>();
            iconContainer.initContainer();
            mergeCostObj = FindChild("background/MergeCost");
            selectNumObj = FindChild("background/numSelect");
            btnDecrease = FindInChild<Button>("background/numSelect/btn_decrease");
            btnDecrease.onClick = onDecreaseCount;
            btnIncrease = FindInChild<Button>("background/numSelect/btn_increase");
            btnIncrease.onClick = onIncreaseCount;
            btnAll = FindInChild<Button>("background/numSelect/btn_all");
            lblUseCount = FindInChild<UILabel>("background/numSelect/use_count/Label");
            btnAll.onClick = onAllClicked;
            btnUse.onClick = onUseClicked;
            btnSell.onClick = onSellClicked;
            btnShow.onClick = onShowClicked;
            btnAuction.onClick = onAuctionClicked;
            btnBind.onClick = onBindClicked;
            btncompound.onClick = OncompoundClisked;
            btn_showSubTips.onClick = showSubTips;
            
            // Re-lays out the button grid after the compound button may have been hidden.
            btnparent.Reposition();

            CoroutineManager.StartCoroutine(AddGlobalClick(), true);
        }

		///进度条值改变
		private void onChangeSlid()
		{
		    // Slider callback. With a maximum of 1 the bar is pinned full; otherwise its value is
		    // clamped to 0..1 and scaled to a count with midpoint rounding away from zero. For
		    // example, a max of 7 and bar 0.5 give 3.5, which becomes 4 and shows "4/7".
		    if (curCanUseMaxCount != 1)
		    {
		        bar.value = Mathf.Clamp(bar.value, 0, 1);
		    }
		    else
		    {
		        bar.value = 1;
		    }
			CurrentUseCount =(int)System.Math.Round((double)(bar.value*curCanUseMaxCount), MidpointRounding.AwayFromZero);
		    // Snaps the bar to full once the maximum is reached, so slider rounding cannot leave
		    // it just short of 1.
		    if (CurrentUseCount >= curCanUseMaxCount)
		    {
		        bar.value = 1;
		    }
		    if (CurrentUseCount > curCanUseMaxCount)
		    {
		        CurrentUseCount = curCanUseMaxCount;
            }
            // The lower bound is 1 whenever anything is available and 0 only when the maximum is
            // 0, matching the increase, decrease and all buttons.
            if(CurrentUseCount <= 0 && curCanUseMaxCount == 0)
            {
                CurrentUseCount = 0;
            }
            else if (CurrentUseCount <= 0 && curCanUseMaxCount != 0)
            {
                CurrentUseCount = 1;
            }
            lblUseCount.text = String.Format("{0}/{1}", CurrentUseCount, curCanUseMaxCount);
	    }

		///数量增加按钮
		private void onIncreaseCount(GameObject go)
		{
            // No-op when nothing is available, so the count cannot rise above 0 when the maximum
            // is 0.
            if (curCanUseMaxCount <= 0)
            {
                return;
            }
			CurrentUseCount += 1;
            if (CurrentUseCount >= curCanUseMaxCount)
            {
                CurrentUseCount = curCanUseMaxCount;
            }
            setCountFormat(CurrentUseCount, curCanUseMaxCount);
		}

		///数量减少按钮
		private void onDecreaseCount(GameObject go)
		{
			// Decrements first and then floors the count at 1, or at 0 when the maximum is 0, so
			// repeated presses never go negative.
			CurrentUseCount -= 1;
            if (CurrentUseCount <= 0 && curCanUseMaxCount == 0)
            {
                CurrentUseCount = 0;
            }
            else if (CurrentUseCount <= 0 && curCanUseMaxCount != 0)
            {
                CurrentUseCount = 1;
            }
            setCountFormat(CurrentUseCount, curCanUseMaxCount);
		}

		///全部数量按钮
		private void onAllClicked(GameObject go)
		{
            if (curCanUseMaxCount <= 0)
            {
                return;
            }
            CurrentUseCount = curCanUseMaxCount;
            setCountFormat(CurrentUseCount, curCanUseMaxCount);
		}

		///设置数量控制显示
		private void setCountFormat(int current, int total)
		{
		    // The label shows the arguments as passed, while the bar and the clamps below use the
		    // fields. For example, 3 of 6 gives a bar of 0.5. Callers pass CurrentUseCount and
		    // curCanUseMaxCount, so the two match in practice.
		    lblUseCount.text = String.Format("{0}/{1}", current, total);
            if (curCanUseMaxCount != 0)
            {
                bar.value = (float)(CurrentUseCount) / curCanUseMaxCount;
            }
		    else
		    {
		        bar.value = 1;
		    }
		    if (CurrentUseCount >= curCanUseMaxCount)
		    {
		        bar.value = 1;
		    }
			if(CurrentUseCount > curCanUseMaxCount)
			{
				CurrentUseCount = curCanUseMaxCount;
			}
            if (CurrentUseCount <= 0 && curCanUseMaxCount == 0)
            {
                CurrentUseCount = 0;
            }
            else if (CurrentUseCount <= 0 && curCanUseMaxCount != 0)
            {
                CurrentUseCount = 1;
            }

			// In combine mode the combine button text and the total cost follow the count;
			// otherwise only the use button text changes between its single and multiple wording.
			if(_IsMerge){
				lblcompound.text = current > 1 ? LanguageManager.GetWord("GoodsDetailView_100") : LanguageManager.GetWord("GoodsDetailView_200");
				lblMergeCost.text = (current*combimeOneCost).ToString();
			}else{
				lblUse.text = current > 1 ? LanguageManager.GetWord("GoodsDetailView_300") : LanguageManager.GetWord("GoodsDetailView_400");
			}

			// Type 20 items that cannot be combined get a different use button label; onUseClicked
			// routes the same case to an item source view.
			if(sysItemVo.type==20&&!CanMerge){
				lblUse.text=LanguageManager.GetWord("GoodsDetailView_1700");
			}

			if(sysItemVo.cost==0)
			{
				btncompound.SetActive(false);
			}else if(sysItemVo.cost==1){
				btncompound.SetActive(true);
			}

			btnparent.Reposition();
		}
        
        /// <summary>
        /// 判断是否能合成，是否已经在合成了（没有绑定物品的情况下，最大合成数量大小比现有物品数量还多，肯定情况可以合成了）
        /// </summary>
        private bool IsCombine()
        {
            // Divides the bag counts from the two getGoodsCountInBag calls with second argument 0
            // and 1 by needNum separately. Because each result is floored, their sum can be less
            // than the combined maximum. For example, 3 and 3 with needNum 4 give 0 + 0 = 0, while
            // CheckIsMerge allowed 6 / 4 = 1. Any count above that sum returns true, and the
            // caller then asks for confirmation. needNum comes from CheckIsMerge.
            int count_0 = GoodsMode.Instance.getGoodsCountInBag(cureentGoods.goodsId, 0) / needNum;
            int count_1 = GoodsMode.Instance.getGoodsCountInBag(cureentGoods.goodsId, 1) / needNum;
            if (currentUseCount > count_0 + count_1)
            {
				return true;
			}
            return false;
        }

		///合成物品按钮点击
		private void OncompoundClisked(GameObject go)
		{
            // Does nothing unless CheckIsMerge found a combine target. When IsCombine reports that
            // the count cannot be met from the two bag counts separately, a confirmation dialog
            // runs Combine only after the player accepts.
            if (combimeGoodId > 0)
            {
                if (IsCombine())
                {
                    string goodName = sysItemVo.type == 20 ? LanguageManager.GetWord("GoodsDetailView_2200") : LanguageManager.GetWord("GoodsDetailView_2300");
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("GoodsDetailView_2400"), goodName), Com.Game.Module.Confirm.DialogTypeConst.MATERIAL_COMBINE_CONFIRM, Combine);
                }
                else
                {
                    Combine();
                }
            }
        }

		private void Combine()
		{
		    // Guards against sending a combine request for zero units.
		    if (curCanUseMaxCount == 0)
		    {
                MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_2500"));
		        return;
		    }
			// Sends the target id, the selected count and whether the current stack is bound.
			// mergeGoodsId records the source item until HandleBeforeCloseView clears it. A
			// waiting view is then opened from the compound button.
			Singleton<GoodsControl>.Instance.combineGoods(combimeGoodId, (uint)CurrentUseCount, cureentGoods.bind == 1);
			GoodsMode.Instance.mergeGoodsId = cureentGoods.goodsId;

			WaitingView.Instance.DelayOpenView(btncompound);
		}

		///分享按钮点击
		private void onShowClicked(GameObject go)
		{
			// The share message embeds a tag, the item id, the stack count and the coloured
			// "name*count" text. The dialog's two buttons send the same content to the show
			// channel and the guild channel respectively.
			string strColor =ColorUtils.GetEquipColor(sysItemVo.color, sysItemVo.name+"*"+cureentGoods.count);
			string content = string.Format(LanguageManager.GetWord("GoodsDetailView_2100"),"SHOWITEM", cureentGoods.goodsId, cureentGoods.count, strColor);
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"),
                                             LanguageManager.GetWord("TrumpInfoView_1800"), () =>
			{
                ChatMode.Instance.SendPublicMsg((byte)ChatType.CHAT_SHOW, content);
                
            }, LanguageManager.GetWord("TrumpInfoView_1900"), () =>
			{
                ChatMode.Instance.SendPublicMsg((byte)ChatType.CHAT_GUILD, content);
            }, LanguageManager.GetWord("TrumpInfoView_1800"));
		}

		///拍卖按钮点击
		private void onAuctionClicked(GameObject go)
		{
			// Closes this view and the bag view before opening the auction view with the template
			// id and the bag instance id.
			CloseView();
			GoodsView.Instance.CloseView();
			AuctionView.Instance.OpenView(cureentGoods.goodsId, cureentGoods.id);
		}

		///绑定按钮点击
		private void onBindClicked(GameObject go)
		{
            // The bind request is sent only from the dialog's OK callback, with the item's
            // repository, instance id and full stack count. This view closes right after the
            // dialog is shown, without waiting for the player's answer.
            ConfirmMgr.Instance.ShowOkAlertClose(LanguageManager.GetWord("GoodsDetailView_2600"), "OK", () =>
            {
                Singleton<GoodsControl>.Instance.GoodsBind(GoodsConst.GetGoodsRepos(cureentGoods), cureentGoods.id, cureentGoods.count);
            }, LanguageManager.GetWord("GoodsDetailView_2700"));
            CloseView();
		}

		///出售按钮点击
		private void onSellClicked(GameObject go)
		{
            // One button serves three roles, checked in order: gift-bag preview first, then model
            // preview if a display id was parsed, and only then the sell view. showGoodsDetail
            // sets its label to match.
            if (isShowPreview)
            {
                GiftBagPreviewView.Instance.OpenView(cureentGoods.goodsId);
            }else if(isDisPlay){
				if(disPlayId>0){
					ModelPreview.Instance.OpenView(displayType,disPlayId,true);
				}
			} 
		    else
		    {
                GoodsSellView.Instance.OpenView();
		    }
		}
		/// <summary>
		/// True when an item was passed to OpenView or OpenTheView; HandleAfterOpenView then shifts
		/// the panel sideways.
		/// </summary>
		private bool isMoveUI = false;

		///使用按钮点击
		private void onUseClicked(GameObject go)
		{
		    // Item-specific branches are tested in order, and each matching one returns, so their
		    // order decides which action wins. Generic use applies only when none of them match.
		    // isUseing is set on every click, before any branch runs.
		    isUseing = true;
			if(sysItemVo.type==20&&!CanMerge){
				///卡片系统物品，可找到合成路径
				if(sysItemVo.subtype == 2){
					//变身卡
					Singleton<Com.Game.Module.Trump.TrumpSourceView>.Instance.show(uint.Parse(sysItemVo.other));
				}else{
					//1级白灵卡、2级的绿灵卡
					Singleton<global::com.game.module.Bag.GoodsSourceView>.Instance.OpenView((uint)sysItemVo.id);
				}
				return;
			}

            // Blocks use when the item's required level is above the player's level; the message
            // shows the level through the reborn formatter.
            if(sysItemVo.lvl > MeVo.instance.Level)
		    {
                MessageManager.ShowError(string.Format(LanguageManager.GetWord("GoodsDetailView_500"), RoleRebornMode.Instance.GetRebornAndLv(sysItemVo.lvl)));
                return;
		    }

            // For these two items a matching NowAddition value puts up a confirmation, and the
            // item is used only from UseExpGoods1 or UseExpGoods2.
            if (sysItemVo.id == 100314 && MeVo.instance.NowAddition == 50)
            {
                string msg = LanguageManager.GetWord("GoodsDetailView_2800");
                ConfirmMgr.Instance.ShowCommonAlert(msg, Com.Game.Module.Confirm.DialogTypeConst.OK_CANCEL, UseExpGoods1);
                return;
            }
            if (sysItemVo.id == 100313 && MeVo.instance.NowAddition == 100)
            {
                string msg = LanguageManager.GetWord("GoodsDetailView_2900");
                ConfirmMgr.Instance.ShowCommonAlert(msg, Com.Game.Module.Confirm.DialogTypeConst.OK_CANCEL, UseExpGoods2);
                return;
            }
		    if (sysItemVo.id == 610000 && MeVo.instance.guildId == 0)
		    {
                MessageManager.ShowError(LanguageManager.GetWord("GoodsDetailView_600"));
                return;
		    }
		    // When DiggerModle reports a dig position for the shovel item, half-AI is switched off
		    // before automatic digging starts, and the normal use path is skipped.
		    if (sysItemVo.id == 100021 && DiggerModle.Instance.listDiggerPosCountsId(100021))
		    {
                var ai = AppMap.Instance.me.Controller.AiController as MeAiController;
                if(ai.isHalfAi)
                {
                    ai.SetHalfAi(false);
                }
                DiggerModle.Instance.AutoWabao(100021);    //挖宝小铲子 自动使用
                return;
		    }
            if (sysItemVo.id == 100022 && DiggerModle.Instance.listDiggerPosCountsId(100022))
            {
                var ai = AppMap.Instance.me.Controller.AiController as MeAiController; 
                if (ai.isHalfAi)
                {
                    ai.SetHalfAi(false);
                }
                DiggerModle.Instance.AutoWabao(100022);    //挖宝大铲子 自动使用
                return;
            }
			// Gift items of the gift subtype first request their content list for selection
			// instead of being used directly.
			if (sysItemVo.type == GoodsMainType.GIFT && sysItemVo.subtype == GoodsSubType.GIFT)
            {
                SelectGiftView.Instance.RequestGiftContent((uint)sysItemVo.id, cureentGoods.id, sysItemVo.name);
                return;
            }

            // These flags are set only when the automatic digging branches above did not already
            // return.
            if (sysItemVo.id == 100021)
		        DiggerModle.Instance.isFirstRequest_low = true; //点击使用铲子的时候 挖宝的时候 进入第一次不进入cd
		    else
		    if (sysItemVo.id == 100022)
                DiggerModle.Instance.isFirstRequest_high = true; //点击使用铲子的时候 挖宝的时候 进入第一次不进入cd

            if (sysItemVo.id == 100017)
            {
                CloseView();
                if (GoodsView.Instance.IsOpened) GoodsView.Instance.CloseView();
                RoleView.Instance.OpenLucky();
                //使用幸运符打开幸运属性界面
                return;
            }
			// Items of this group open the experience view keyed by the goods id rather than being
			// used.
			if (GoodsConst.isTrumpExpItem(cureentGoods.goodsId))
			{
                Com.Game.Module.Trump.TrumpExpView.Instance.Show(cureentGoods.goodsId,Com.Game.Module.Trump.TrumpExpViewOpenType.BY_GOODSID);
				return;
			}
			if (sysItemVo.can_use)
			{
				if(sysItemVo.direction == 0)
				{
					// A count above 1 is sent as a single multi-use request, with the count
					// narrowed to ushort. Exactly 1 goes through the single-use paths below. A
					// count of 0 sends nothing.
					if (CurrentUseCount > 1)
					{
                        GoodsControl.Instance.UseGoodsMany(cureentGoods.id, (ushort)CurrentUseCount);
						WaitingView.Instance.DelayOpenView(btnUse);
					}
					else if (CurrentUseCount==1) 
					{
				           if(cureentGoods.goodsId==100136){  ///是吃药
				           {
				          	// The current map's is_blood value of 0 disallows this item. The item
				          	// is used only when its cooldown is not running and MeVo.instance.Hp
				          	// is below CurHp. On use, the cooldown is started for this goods id.
				          	// The view closes in either case once the map check passes.
				          	if(MapControl.Instance.CurMapVo.is_blood==0){                  ///没有吃药权限
				          		MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_3000"));
				          		return;
				          		
				          	}
				          	if(!SkillMode.Instance.IsUseEatCDByGoodsID(100136)) 					   ///回血没吃药CD 表示可以吃药
							{	
				          	if(MeVo.instance.Hp < MeVo.instance.CurHp)
				          		{
									GoodsControl.Instance.UseGoods(cureentGoods.id);
									WaitingView.Instance.DelayOpenView(btnUse);
									SkillMode.Instance.SetUseEatCDByGoodsID(100136);
								}
				          	}
				          		CloseView();
				          }
						 }
			
                         else if (GoodsConst.IsAutoEatGoodsId(cureentGoods.goodsId))//自动吃药
                         {
                             if (MapControl.Instance.CurMapVo.is_blood == 0)
                             {
                                 MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_3100"));
                                 return;
                             }
                             // Auto-eat items are used through SkillMode only when they are off
                             // cooldown and GoodsConst.CheckUseAutoEatGoods allows it; otherwise
                             // the view just closes.
                             if (!SkillMode.Instance.IsUseEatCDByGoodsID(cureentGoods.goodsId) && GoodsConst.CheckUseAutoEatGoods(cureentGoods.goodsId))
                             {
                                 SkillMode.Instance.UseRecoverItem(cureentGoods.goodsId);
                             }
                             CloseView();
                         }
                        else
						{
							GoodsControl.Instance.UseGoods(cureentGoods.id);
							WaitingView.Instance.DelayOpenView(btnUse);
						}
            
					}
					else
					{
						// With a count of 0, a message is shown only for this one item and only
						// while its stack is not empty.
						if(cureentGoods.count!=0&&cureentGoods.goodsId == 100242)
						{
							MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_3200"));
						}
					}
            
				}
				else
				{
                    // A nonzero direction is a guide id: every view is closed and the guide is
                    // opened instead of the item being used.
                    ViewManager.CloseAllView();
                    UIGuideConst.openByUIGuideID(sysItemVo.direction);
				}
			}
			else{
				MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_700"));
			}
		}

        /// <summary>
        /// 使用高级经验，返回Confirm回调
        /// </summary>
        private void UseExpGoods2()
        {
            // Confirmation callback that uses the first bag stack of this item found by goods id,
            // not necessarily the stack shown in the panel, and then reports its name. It does
            // nothing if the item is no longer in the bag.
            PCustomDataType.PGoods goods = GoodsMode.Instance.GetPGoodsByGoodsId(100313);
            if (goods != null)
            {
                GoodsControl.Instance.UseGoods(goods.id);
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(100313);
                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsDetailView_3300"), vo.name));
            }
        }

        /// <summary>
        /// 使用初级经验，返回Confirm回调
        /// </summary>
        private void UseExpGoods1()
        {
            PCustomDataType.PGoods goods = GoodsMode.Instance.GetPGoodsByGoodsId(100314);
            if (goods != null)
            {
                GoodsControl.Instance.UseGoods(goods.id);
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(100314);
                MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsDetailView_3400"), vo.name));
            }
        }

        /// <summary>
        /// Yields once before registering, so the handler is not attached during the same step that
        /// opened the view or handled a click.
        /// </summary>
        IEnumerator AddGlobalClick()
        {
            yield return 1;
            UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler, false);
        }

		private void OnGlobalClickHandler(GameObject e)
		{
			// Ignores clicks once the view is closed or when no object was hit.
			if(!IsOpened || e == null)
			{
				return ;
			}
            // Clicks inside this view, or while a guide is shown, only re-register the handler. A
            // click outside closes the view, but only when the displayed stack count has reached
            // 0.
            if (CommonMode.IsChild(gameObject, e) || GuideModel.Instance.IsShowGuide)
            {
                CoroutineManager.StartCoroutine(AddGlobalClick(), true);
            }
            else
            {
                if (cureentGoods.count == 0)
                {
                    CloseView();
                }
            } 
		}

        /// <summary>
        /// With no argument, the bag view's selected item is shown at the default position; a
        /// passed item sets isMoveUI so the panel is offset. Every handler reads cureentGoods and
        /// sysItemVo, so both are assigned before base.OpenView.
        /// </summary>
        public void OpenView(PCustomDataType.PGoods goods = null)
        {
            if (goods == null)
            {
				isMoveUI = false;
                cureentGoods = GoodsView.Instance.currentGoods;
            }
            else
            {
				isMoveUI = true;
                cureentGoods = goods;
            }
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            base.OpenView();
        }

		/// <summary>
		/// Same as OpenView with a non-null item; the item must not be null here.
		/// </summary>
		public void OpenTheView(PCustomDataType.PGoods goods)
		{
			isMoveUI = true;
			cureentGoods = goods;
			sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
			base.OpenView();
		}

        public bool isUseing = false;


        public PCustomDataType.PGoods cureentGoods;
        private SysItemVo sysItemVo;

        protected override void HandleAfterOpenView()
        {
            // When a model preview is open, it is closed and the panel position is left unchanged.
            // Otherwise the panel is placed at x 240 for passed items or at the origin.
            if (ModelPreview.Instance.IsOpened)
            {
                ModelPreview.Instance.CloseView();
            }
            else if (isMoveUI)
            {
                gameObject.transform.localPosition = new Vector3(240, 0);
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(0, 0);
            }
            showGoodsDetail(cureentGoods);
            GetMax();
            // Sets the bar from the count that showGoodsDetail computed, for example 2 of 8 gives
            // 0.25. A maximum of 0 forces the count to 0 and shows a full bar.
            if (curCanUseMaxCount != 0)
            {
                bar.value = (float)(CurrentUseCount)/curCanUseMaxCount;
            }
            else
            {
                CurrentUseCount = 0;
                bar.value = 1;
            }
            
            // Connects the slider to onChangeSlid only after the bar has been set from the
            // computed count.
            bar.onChange.Add(new EventDelegate(onChangeSlid));
        }

        private float beishu = 10f;
        /// <summary>
        /// Picks a power of ten from the maximum: 1 to 10 gives 10, 11 to 100 gives 100, and 101 to
        /// 1000 gives 1000. Any other maximum keeps the previous beishu.
        /// </summary>
        void GetMax()
        {
            if (curCanUseMaxCount > 0 && curCanUseMaxCount <= 10)
            {
                beishu = 10f;
            }
            else if (curCanUseMaxCount > 10 && curCanUseMaxCount <= 100)
            {
                beishu = 100f;
            }
            else if (curCanUseMaxCount > 100 && curCanUseMaxCount <= 1000)
            {
                beishu = 1000f;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Restores the defaults so the next opening does not inherit the previous item's
            // count, maximum, combine target or merge id.
            CurrentUseCount = 1;
            curCanUseMaxCount = 1;
            combimeGoodId = 0;
            isMoveUI = false;
            GoodsMode.Instance.mergeGoodsId = 0;
            if (ModelPreview.Instance.IsOpened)
            {
                ModelPreview.Instance.CloseView();
            }
        }
        
        public override void Update()
        {
            // Refreshes the countdown every frame while the time label is active and the item is
            // temporary or timed.
            if (lblTime.enabled)
            {
                if (sysItemVo.type == GoodsMainType.TEMPORARILY || sysItemVo.time_type > 0)
                {
                    // Uses the first colour tag while more than 86400 seconds remain and the
                    // second otherwise. For example, an expiry 90000 seconds away gives now +
                    // 86400 - expire = -3600, which is below 0, so the first tag is used. The
                    // remaining time is floored at 0 before formatting.
                    string strColor = (ServerTime.Instance.Timestamp + 86400 - cureentGoods.expire) < 0 ? "[1aba00]{0}[-]" : "[ee0001]{0}[-]";
                    int time = Math.Max(0, (int)(cureentGoods.expire - ServerTime.Instance.Timestamp));
                    lblTime.text = string.Format(strColor, (LanguageManager.GetWord("GoodsDetailView_1000") + TimeUtil.GetTimeDdHhmmss(time)));
                }
            }
		}

        public void showGoodsDetail(PCustomDataType.PGoods goods)
        {
			// Rebuilds the whole panel for the item from sysItemVo and the bag entry: icon, name,
			// count, description, expiry label, and which action buttons appear.
			if(sysItemVo.cost==0)
			{
				btncompound.SetActive(false);
			}else if(sysItemVo.cost==1){
				btncompound.SetActive(true);
			}

			btnUse.SetActive(sysItemVo.can_use);
			combimeGoodId = 0;
			iconContainer.setGoods(goods.goodsId, goods.id, true);
			iconContainer.SetBind(goods.bind);
			iconContainer.updateGoodsSprite();
			iconContainer.setExpireIcon(goods.expire);
			lblGoodsName.color = GoodsConst.GetColor(goods.goodsId);
			lblGoodsName.text = sysItemVo.name;
			lblGoodsCount.text = LanguageManager.GetWord("GoodsDetailView_800") + ColorConst.Color9Text(goods.count.ToString()) + LanguageManager.GetWord("GoodsDetailView_900");
			//描述
			bool hadExpire = false;
			string tipText = sysItemVo.desc;
			//是否过期
			if (sysItemVo.type == GoodsMainType.TEMPORARILY || sysItemVo.time_type > 0)
			{
				// A temporary trump item that has already expired keeps the time label hidden and
				// skips the combine check below.
				if (sysItemVo.subtype == GoodsSubType.TRUMP && GoodsConst.isExpire(goods))
				{
					hadExpire = true;
				}else{
					NGUITools.SetActive(lblTime, true);
				}
			}else{
				NGUITools.SetActive(lblTime, false);
			}
			//可展示物品。
			isDisPlay = sysItemVo.display.Length>1;
			if(isDisPlay){
				int[] display = StringUtils.GetStringToInt(sysItemVo.display);
				disPlayId = (uint)display[0];
				displayType = (GoodsDisplayType)display[1];
			}
			isShowPreview = GoodsConst.isShowPreview(goods.goodsId);
			lblUseTip.text = tipText;
            // The sell button appears for sellable, previewable or displayable items. The sell
            // text takes priority over the preview text, in the same order that onSellClicked
            // checks.
            btnSell.SetActive(sysItemVo.can_sell || isShowPreview || isDisPlay);
            if (sysItemVo.can_sell)
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_1900");
            }
            else if (isShowPreview || isDisPlay)
            {
                btnSell.label.text = LanguageManager.GetWord("GoodsDetailView_2000");
            }
			// Auction requires an unbound stack (bind 0) and a non-empty auction_type; binding is
			// offered only for unbound stacks.
			btnAuction.SetActive(goods.bind == 0 && sysItemVo.auction_type.Length > 0);
			btnBind.SetActive(goods.bind == 0);
			btnShow.SetActive(true);
			//长度恢复
			btnShow.transform.localPosition = new Vector3((btnSell.gameObject.activeInHierarchy) ? 0 : btnSell.transform.localPosition.x, btnShow.transform.localPosition.y, btnShow.transform.localPosition.z);
			
			//合成相关的
			selectNumObj.SetActive(false);
			NGUITools.SetActive(lblMerge, false);
			NGUITools.SetActive(lblSelectCount, false);
			mergeCostObj.SetActive(false);
			// These four type-18 item ids hide the use button while the constellation view is
			// open.
			if(sysItemVo.type == 18 &&  (sysItemVo.id >= 100621 && sysItemVo.id <= 100624))//排除掉星座觉醒石
			{
				if(ConstellationMainView.Instance.IsOpened)
				{
					btnUse.SetActive(false);
				}
			}
			
			bool isMergerItem = false;

			// Combinable items return here, showing the cost and the count selector. The limits
			// below are then skipped, and the count comes from CheckIsMerge, which also lays out
			// the grid.
			if (!hadExpire)
			{
				isMergerItem=CheckIsMerge(goods);
				//合成显示
				NGUITools.SetActive(lblMerge, false);
				mergeCostObj.SetActive(isMergerItem);
				selectNumObj.SetActive(isMergerItem);
				if(isMergerItem) return;
			}

			// 可使用物品显示
			if(sysItemVo.can_use)
			{
				lblUse.text = GoodsConst.IsEquip(goods.goodsId)?(LanguageManager.GetWord("GoodsDetailView_1100")):(LanguageManager.GetWord("GoodsDetailView_1200"));
				selectNumObj.SetActive(sysItemVo.direction == 0);
				NGUITools.SetActive(lblSelectCount, sysItemVo.direction == 0);
			}
			btnUse.isEnabled = true;
			//使用数量
			if (sysItemVo.type == GoodsMainType.GIFT && sysItemVo.subtype != GoodsSubType.GIFT) //选择礼包物品时怪物掉落表要读取
			{
				curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, goods.count);
				CurrentUseCount = curCanUseMaxCount;
				if (sysItemVo.need_goods.Length > 2)
				{
					int[] goodsneed = StringUtils.GetStringToInt(sysItemVo.need_goods);
					for (var i = 0; i < goodsneed.Length; i += 2)
					{
						var count = GoodsMode.Instance.getGoodsCountInBag((uint)goodsneed[i])/goodsneed[i+1];
						curCanUseMaxCount = Math.Min(curCanUseMaxCount, count);
						CurrentUseCount = curCanUseMaxCount;
					}
				}
				btnUse.isEnabled = curCanUseMaxCount > 0;
			}
            else if (sysItemVo.type == GoodsMainType.MATERIAL && sysItemVo.subtype == GoodsSubType.MATERIAL)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, goods.count);
                CurrentUseCount = curCanUseMaxCount;
            }
		    else
		    {
                // A max_use of 0 means no per-item cap, so the stack size is the limit.
                curCanUseMaxCount = sysItemVo.max_use != 0 ? Math.Min((int)sysItemVo.max_use, goods.count) : goods.count;
				CurrentUseCount = curCanUseMaxCount;
		    }
			int hourtime = 0;
			int mintime = 0;
			//离线使用次数限制
			if (sysItemVo.id == GoodsConst.OFFHOOK_TIME)
			{
				RoleOffHookInfoMsg_3_57 _info = OffHookMode.Instance.info;
				// Remaining seconds are turned into hours, rounding up any leftover minutes. The
				// maximum is then capped at 20 minus those hours, capped again at 10, and set to 0
				// at 20 hours. For example, 18060 seconds gives 5 hours and 1 minute, so 6 hours,
				// then 14, then 10.
				hourtime = (int)_info.remainTime / 3600;
				mintime = (int)(_info.remainTime - (hourtime * 3600)) / 60;
				if (mintime > 0) hourtime++; //因为可以使用20个  一时间不够用 服务器存的是20小时 意为只能使用到19个小时
				if (curCanUseMaxCount > 20 - hourtime)
				{
					//最大使用次数
					curCanUseMaxCount = 20 - hourtime;
				}
                if (curCanUseMaxCount > 10)
                    curCanUseMaxCount = 10;

                if (hourtime == 20)
                {
                    curCanUseMaxCount = 0;
                }
			}
			if (sysItemVo.id == 100309 || sysItemVo.id == 100310 || sysItemVo.id == 100311)
			{
				// Applies the same hour-based capping to these three items, using each item's own
				// remaining time.
				hourtime = (int)OffHookMode.Instance.GetItemAddRemainTime((uint)sysItemVo.id) / 3600;
				mintime = (int)(OffHookMode.Instance.GetItemAddRemainTime((uint)sysItemVo.id) - (hourtime * 3600)) / 60;
				if (mintime > 0) hourtime++; 
				if (curCanUseMaxCount > 20 - hourtime)
				{
					//最大使用次数
					curCanUseMaxCount = 20 - hourtime;
				}
				if (curCanUseMaxCount > 10)
					curCanUseMaxCount = 10;
				
				if (hourtime == 20)
				{
					curCanUseMaxCount = 0;
				}
			}
			// Pushes the final count and maximum to the label and the bar, and clamps
			// CurrentUseCount.
			setCountFormat(CurrentUseCount, curCanUseMaxCount);
			// 兑换 物品的话  如果已经兑换过了  那就不需要显示按钮了
			if(sysItemVo.type == GoodsMainType.EXCHANGE &&  sysItemVo.subtype == GoodsSubType.EXCHANGE)
			{
				// On this path this call alone decides whether the use button is shown. Exchange
				// items are hidden once their id is in the exchanged set; all other items show it,
				// whatever the earlier can_use and constellation checks set.
				btnUse.SetActive(!ExchangeMode.Instance.ExchangeGoodsIds.Contains((uint)sysItemVo.id));
			}else
			{
				btnUse.SetActive(true);
			} 
			
			//重新排列
			btnparent.Reposition();
		}
        
        /// <summary>
        /// Units of the source item consumed per combine; set by CheckIsMerge and read by
        /// IsCombine.
        /// </summary>
        private int needNum;

		///检查物品是否是合成物品
		private bool CheckIsMerge(PCustomDataType.PGoods goods)
		{
			uint goodId = goods.goodsId;

			_IsMerge=false; 

			//不存在合成信息，不能合成
			if(sysItemVo.cost!=1){
				return false;
			}
			
            int numInBag = GoodsMode.Instance.getGoodsCountInBag(goodId);
            needNum = 0;
            string strColor = string.Empty;

            // For type 20 subtype 1, the item's own formula is used: the first number is an
            // equipment id shown as the result, and the second is the units per combine. The
            // combine id is the item's own id, and the cost is parsed from its other field.
            if (sysItemVo.type == 20 && sysItemVo.subtype == 1)
            {
                int[] formula = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                combimeGoodId = (uint)sysItemVo.id;
                needNum = formula[1];
                var sysEquipVo = BaseDataMgr.instance.getEquipVo((uint)formula[0]);
                strColor = ColorUtils.GetEquipColor(sysEquipVo.color, sysEquipVo.name);
				combimeOneCost = uint.Parse(sysItemVo.other);
            }
            else
            {
                // Otherwise the composite relation map gives the target item for this goods id,
                // and no entry means the item is not combinable. The target's formula gives units
                // per combine, and its other field gives the cost, except for type 20 subtype 3,
                // whose cost is 0.
                var combineRelation = BaseDataMgr.instance.getCompositeRelations();
                combimeGoodId = combineRelation.ContainsKey(goodId) ? combineRelation[goodId] : 0;
                if (combimeGoodId == 0)
                {
                    return false;
                }
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
                int[] formula = StringUtils.GetArrayStringToInt(vo.formula);
                needNum = formula[1];
                strColor = ColorUtils.GetEquipColor(vo.color, vo.name);
                if (sysItemVo.type == 20 && sysItemVo.subtype == 3)
                {
					combimeOneCost = 0;
                }
                else
                {
                    combimeOneCost = uint.Parse(vo.other);
                }
            }
			//合成文本显示

			lblUse.text = LanguageManager.GetWord("GoodsDetailView_1200");

			lblMerge.text =  LanguageManager.GetWord("GoodsDetailView_1400") + (numInBag >= needNum ? "[5e4641]" : "[5e4641]") + needNum + LanguageManager.GetWord("GoodsDetailView_1500") + strColor;
            // Starts at one unit, with the maximum set to bag count / needNum; for example, 7 in
            // the bag with needNum 3 allows 2. CanMerge records whether at least one combine is
            // possible, which changes the use button's role for type 20 items.
            CurrentUseCount = 1;
            curCanUseMaxCount = numInBag / needNum;
            CanMerge = curCanUseMaxCount > 0;
			_IsMerge=true;
            setCountFormat(CurrentUseCount, curCanUseMaxCount);
			return true;
		}
		private bool CanMerge=false;

		private bool _IsMerge=false;

		/// <summary>
		/// Clicking the icon opens a view only for type 20 subtype 1: this view closes and the
		/// equipment tips open for the id in the first formula entry, with no buttons.
		/// </summary>
		private void showSubTips(GameObject go)
		{
			PCustomDataType.PGoods goods = cureentGoods;
			
			uint goodId = 0;
			if(goods != null)
			{
				if(sysItemVo.type == 20 && sysItemVo.subtype == 1)//白灵卡
				{
					int[] formula = StringUtils.GetArrayStringToInt(sysItemVo.formula);
					goodId = (uint)formula[0];
					
					if(goodId > 0)
					{
						CloseView();
						EquiptTipsView.Instance.OpenViewById(goodId, EquiptTipsState.NoBtns, PopupRule.A_AutoRule);
					}
				}
				else if(sysItemVo.type == 20 && sysItemVo.subtype == 2)//绿灵卡
				{
					goodId = uint.Parse(sysItemVo.other);
				}

			}
		}
	}
}
