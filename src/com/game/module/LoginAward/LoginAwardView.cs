/*
 * Runs the monthly sign-in reward screen: a grid of daily reward slots, four milestone rewards
 * tied to a pet, a progress slider and a rotatable 3D pet model. Init wires the recharge tip,
 * derives the pet item and its trump data from sign config, then finds widgets; initData must run
 * first because initView reads trumpModelVo and sysPetItem. After opening, the view loads the
 * model and asks LoginAwardMode for sign info. The mode's dataUpdated event drives
 * updateSignHandler, which rebuilds the slots and marks them from times and currentState. Clicking
 * a glowing slot sends a claim request, and the claim reply shows the gained goods.
 */
namespace com.game.module.LoginAward
{
	using System.Collections.Generic;
	using UnityEngine;
	using com.game.module.test;
	using Proto;
	using com.game.data;
	using System;
	using com.game.module.effect;
	using com.game.manager;
	using com.game.utils;
	using com.game.vo;
	using com.elrinia.bases.display;
	using com.elrinia.bases.display.character;
	using Com.Game.Module.Trump;
	using Com.Game.Module.Manager;
	using Com.Game.Module.Tips;

	public class LoginAwardView : BaseView<LoginAwardView>
	{
		public override string url
		{
			get
			{
				return "UI/LoginAward/LoginAwardView.assetbundle";
			}
		}

		/// <summary>
		/// Denominator of the progress slider; it equals the last milestone threshold in
		/// setBottomGrid (4 × 7 days).
		/// </summary>
		public const byte signAwardDayMax = 28;

		/// <summary>
		/// 获取该视图的层级
		/// </summary>
		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		/// <summary>
		/// 是否-清除当前窗口
		/// </summary>
		public override bool isDestroy
		{
			get { return true; }
		}

		public override int panelID
		{
			get { return 16; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

		private UILabel currentMonthLabel;

		UILabel petName;

		UIScrollView scrollView;

		UIGrid signItemGrid;

		GameObject signItem;

		UIGrid gunziItemGrid;

		GameObject gunziItem;

		UISprite spriteOutGlow;

		private UISlider slider;

        private UILabel txtSlider;

		private List<ItemContainer> signItemContainerList;

		/// <summary>
		/// Signed-day count copied from LoginAwardMode.SignDay on each UPDATE_SIGN; the slot
		/// setters use it as a one-based day, so slot times-1 is the current day and slot times is
		/// the next.
		/// </summary>
		private byte times;
		/// <summary>
		/// Sign status from the server message; only 1, 2 and 3 change how slots are marked, and 3
		/// is the claimable case.
		/// </summary>
		public int currentState;

		/// <summary>
		/// Slot last clicked for claiming; the claim reply reads its goods, count and vip
		/// requirement to build the reward alert.
		/// </summary>
		private ItemContainer currentSignItem;

		/**关闭按钮*/
		public Button btn_close;

		/** 3d模型拖动 */
		private SpinWithMouse modelSpin;

        private SysItemVo sysPetItem;

		private TrumpVo trumpModelVo;
		private PetDisplay petDisplay;

		public GameObject m_chongzhitip;

		protected override void Init()
		{
			m_chongzhitip = FindChild ("chongzhitip");
			m_chongzhitip.SetActive (false);
			// Closes only the recharge tip, leaving the sign view open.
			NGUITools.FindInChild<Button> (m_chongzhitip, "btn_close").onClick = delegate(GameObject o) {
				m_chongzhitip.SetActive(false);
			};
			// Confirming closes this view and opens the mall in pay-only mode.
			NGUITools.FindInChild<Button> (m_chongzhitip, "btn_queding").onClick = (GameObject o) =>
			{
				CloseView();
				Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView (com.game.module.Mall.MallMainView.OpenType.onlyPay);
			};
			initData();
			initView();
		}

        void initData()
		{
			// Needs signInfo already filled when Init runs. The entry at signInfo.times gives the
			// month block; its day-7 entry sits at (time-1)*30+7, e.g. time 2 → id 37. That id
			// matches setEverySignItemInfo's formula for slot index 6.
			SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)Singleton<LoginAwardMode>.Instance.signInfo.times);
			uint index = (uint)((signVo.time - 1)*30 + 7);
			SysSignVo petSignVo = BaseDataMgr.instance.GetDataById<SysSignVo>(index);
			// The first goods id of that entry is the pet item, and the first integer in the
			// item's other field is the trump id used to build the model data.
			uint sysItemId = (uint)StringUtils.GetStringToInt(petSignVo.goods)[0];
			uint trumpId = (uint)StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysItemVo>(sysItemId).other)[0];
			sysPetItem = BaseDataMgr.instance.GetDataById<SysItemVo>(sysItemId);
			trumpModelVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
		}

		void initView()
		{
			btn_close = this.FindInChild<Button>("btn_close");
			btn_close.onClick = (GameObject obj) =>
			{
				CloseView();
			};
			currentMonthLabel = this.FindInChild<UILabel>("currentMonthLabel");
			scrollView = this.FindInChild<UIScrollView>("content");
			signItemGrid = this.FindInChild<UIGrid>("content/grid");
			gunziItemGrid = this.FindInChild<UIGrid>("content/gunziGrid");
			signItemContainerList = new List<ItemContainer>();
			signItem = this.FindChild("content/grid/item_0");
			gunziItem = this.FindChild("content/gunziGrid/item_0");

            //模型部分
			modelSpin = this.FindInChild<SpinWithMouse>("right/modebg");

			slider = this.FindInChild<UISlider>("bottom/slider");
            slider.value = 0;
			txtSlider = NGUITools.FindInChild<UILabel>(slider.gameObject, "label");
			txtSlider.text = string.Empty;
			// The template gets an ItemContainer before it is hidden. Clones made from it in
			// setEverySignItemInfo then carry the component, and AddMissingComponent reuses it.
			var itemContainer = signItem.AddComponent<ItemContainer>();
			signItem.SetActive(false);
			gunziItem.SetActive(true);

			initBottomGrid ();

			this.FindInChild<UILabel>("right/petName").text = string.Format("[FED600]{0}[-]",trumpModelVo.Name);
		}

		/**初始化底部4个奖励 */
		void initBottomGrid()
		{
			// Four milestone cells numbered 1 to 4, matching the child names under bottom/Grid.
			for (int i = 1; i <= 4; i++)
			{
				UISprite petIcon = this.FindInChild<UISprite>("bottom/Grid/"+i+"/icon");
				UISprite petSprite = this.FindInChild<UISprite>("bottom/Grid/"+i+"/pzk");
				UILabel label = this.FindInChild<UILabel>("bottom/Grid/"+i+"/txt");
				UISprite effectObject = this.FindInChild<UISprite>("bottom/Grid/"+i+"/effectObj");
                petIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                petIcon.spriteName = sysPetItem.icon.ToString();
				if (i == 1)
				{
					// Only the first cell's text is formatted with the pet name; the others use
					// plain keys bottom2 to bottom4.
					label.text = LanguageManager.GetWord("SingView.bottom1",trumpModelVo.Name);
				}
				else
				{
					label.text = LanguageManager.GetWord("SingView.bottom"+i);
				}
                // Each cell gets its own ShallowCopy before SetPTrumpInfo writes the level and
                // index for that cell's tip.
                var ptrump = trumpModelVo.pTrump.ShallowCopy();
                effectObject.spriteName = "frame_item_O1";
                petSprite.spriteName = "frame_item_O";
				// Level is 1 for cell 1 and 10 × i for the rest, giving 20, 30 and 40.
				int level=-1;
				if (i != 1)
				{
					level = 10*i;
				}else{
					level = i;
				}
                TrumpMode.SetPTrumpInfo(ptrump, level, i);
                Singleton<TipsManager>.Instance.regisetTipsByTrump(ptrump, this.FindInChild<Button>("bottom/Grid/" + i), PopupRule.A_AutoRule);

			}
		}

		private void updateGunzi()
		{
			int needItemCount = 7;
			needItemCount = 6;

			// Runs to the larger of the existing child count and needItemCount. Missing children
			// are cloned from gunziItem, and extra ones are hidden. For example, 8 children with a
			// count of 6 hides children 6 and 7.
			for (int m = 0; m < gunziItemGrid.transform.childCount || m < needItemCount; ++m)
			{
				GameObject item = null;
				if (m < gunziItemGrid.transform.childCount)
				{
					item = gunziItemGrid.transform.GetChild(m).gameObject;
					item.SetActive(true);
				}
				else
				{
					item = GameObject.Instantiate(gunziItem);
					item.transform.parent = gunziItemGrid.transform;
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
				}
					
				if (m < needItemCount)
				{
				}
				else
				{
					item.SetActive(false);
				}
			}

			// Reposition lays out the active children, and ResetPosition returns the scroll view
			// to its start.
			gunziItemGrid.Reposition();
			scrollView.ResetPosition();
		}

		protected override void HandleAfterOpenView()
		{
			loadTrumpModel();

			// The sign data arrives later through updateSignHandler with UPDATE_SIGN.
			Singleton<LoginAwardMode>.Instance.ApplySignInfo();
		}

		protected override void HandleBeforeCloseView()
		{
			destoryMode();
		}

		void setTips () {
			// For state 3, opens the tip for the first goods of the config entry at
			// signInfo.times, anchored on slot times-1. This needs times of at least 1.
			if(currentState == 3)//可领取
			{
				SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)Singleton<LoginAwardMode>.Instance.signInfo.times);
				string[] item = StringUtils.GetValueListFromString(signVo.goods,',');
				uint goodsId = uint.Parse(item[0]);
				Singleton<TipsManager>.Instance.openTipsByGoodsId(goodsId,signItemContainerList[times - 1], PopupRule.A_AutoRule, null);
			}
			else if(currentState == 1)
			{
				// States 1 and 2 clear the press handler on the current slot and the next slot
				// respectively; state 2 needs times below the slot count.
				signItemContainerList[times - 1].onPress = null;
			}
			else if(currentState == 2)
			{
				signItemContainerList[times].onPress = null;
			}
		}
		void setBottomGrid(){
			byte signDay = Singleton<LoginAwardMode>.Instance.SignDay;
			bool grayed = false;
			for (int i = 1; i <= 4; i++)
			{
				// A cell counts as reached once signDay reaches its multiple of 7. For example,
				// signDay 15 grays and marks cells 1 (7) and 2 (14) but not 3 (21) or 4 (28).
				grayed = (signDay >= i*7);
				UISprite icon = this.FindInChild<UISprite>("bottom/Grid/"+i+"/icon");
				UISprite get = this.FindInChild<UISprite>("bottom/Grid/"+i+"/get");
				icon.IsGray = grayed;
				NGUITools.SetActive(get,grayed);
			}
		}

		private void setCurrentMonthDay()
		{

		}

		private void setEverySignItemInfo()
		{
			// The 30 slots are created only on the first update; later updates reuse and refill
			// them.
			if (signItemContainerList.Count <= 0)//生成30个容器
			{
				for (int i = 0; i < 30; i++)
				{
					var itemObj = 	NGUITools.AddChild(signItemGrid.gameObject,signItem.gameObject);
					var itemContainer = itemObj.AddMissingComponent<ItemContainer>();
					signItemContainerList.Add(itemContainer);
					//名称后面添加描边 
					itemContainer.SetNumStroke(UILabel.Effect.Outline,Color.black);
				}
			}

			// Month block number from config, used as the offset for every slot's config id.
			byte signInfoTime = (byte)BaseDataMgr.instance.GetDataById<SysSignVo>((uint)(Singleton<LoginAwardMode>.Instance.signInfo.times)).time;

			for (int i = 0; i < signItemContainerList.Count; i++)
			{
				var itemContainer = signItemContainerList[i];
				itemContainer.SetActive(true);
				// Two-digit zero-based index ("00" to "29"); OnClickSignItme and GetVipValue parse
				// it back with int.Parse.
				itemContainer.name = string.Format("{0:D2}",i);			//编号 当做index
				
				// Config id = day + (block-1) × 30. For example, block 3 and slot 0 give id 61. A
				// missing entry hides the slot, so blocks with fewer days show fewer slots.
				SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)(i + 1) + (signInfoTime - 1u) * 30u);
                if (signVo != null)
                {
                    setEveryItemInfo(itemContainer, signVo);
                }
                else 
                {
                    itemContainer.SetActive(false);
                }
			}

			// Laid out after the slots are filled, so it always runs on each UPDATE_SIGN refresh.
			updateGunzi();
		}

		private void setEveryItemInfo(ItemContainer signItemContainer, SysSignVo signVo)
		{
			//物品部分
			string valueString = StringUtils.GetValueString(signVo.goods);
			// Goods text is split as "id,count"; both parts are parsed directly, so a string
			// without two numeric parts throws here.
			string[] itemGoods = StringUtils.GetValueListFromString(valueString,',');
			uint goodsId = uint.Parse(itemGoods[0]);
			int count = int.Parse(itemGoods[1]);
		
			signItemContainer.initContainer();
			signItemContainer.setGoods(goodsId,0,true);
			signItemContainer.setItemCount((uint)count,true,false);
			signItemContainer.spriteLevelTag.transform.localPosition = new Vector3(-17.1f,18.4f,0);
			signItemContainer.updateGoodsSprite(true);
			setEveryItemTag(signItemContainer,signVo,count);
            signItemContainer.onClick = OnClickSignItme;
			var spriteOutGlow = NGUITools.FindInChild<UISprite>(signItemContainer.gameObject,"outGlow");
			var spriteGetTag = NGUITools.FindInChild<UISprite>(signItemContainer.gameObject,"getTag");
			var spriteMask = NGUITools.FindInChild<UISprite>(signItemContainer.gameObject,"maskTag");
			// Turns off glow, mask and the got-mark so that the state setters called after this in
			// updateSignHandler decide which ones show.
			NGUITools.SetActive(spriteOutGlow,false);
			NGUITools.SetActive(spriteMask,false);
			NGUITools.SetActive(spriteGetTag,false);
		}

		/// <summary>
		/// 设置每个签到条目 的附加信息
		/// </summary>
		/// <param name="itemContainer">Item container.</param>
		/// <param name="signVo">Sign vo.</param>
		/// <param name="count">Count.</param>
		private void setEveryItemTag(ItemContainer itemContainer,SysSignVo signVo,int count)
		{

            var tagVipTrans = NGUITools.FindInChild<Transform>(itemContainer.gameObject, "vipTag");
            var tagVipNum = NGUITools.FindInChild<UILabel>(itemContainer.gameObject, "vipTag/vipNum");
            // Vip tag starts hidden; setItemDoubleTag turns it back on for the state-1 slot.
            tagVipTrans.gameObject.SetActive(false);
        }

        private void setItemDoubleTag(ItemContainer itemContainer)
        {
            var tagVipTrans = NGUITools.FindInChild<Transform>(itemContainer.gameObject, "vipTag");
            tagVipTrans.gameObject.SetActive(true);
        }

        void OnClickSignItme( GameObject go )
		{
			ItemContainer item = go.GetComponent<ItemContainer>();
			uint goodsId = item.GoodsId;
			// Zero-based slot index, so signTime + 1 is the one-based day compared with times.
			int signTime = int.Parse(item.name);
			GameObject goObj = item.gameObject;
			UISprite spriteGlow = NGUITools.FindInChild<UISprite>(goObj, "outGlow");
			int vipV = GetVipValue(item);
            // On the current day in state 1 with isPay 0, the recharge tip is shown instead of
            // claiming or showing a tip.
            if (times == (signTime + 1) && currentState == 1 && Singleton<LoginAwardMode>.Instance.isPay == 0)
            {
                m_chongzhitip.SetActive(true);
                return;
            }
			// Glow marks a claimable slot: the claim request is sent and the slot is remembered
			// for the reply. Any other slot just shows its goods tip.
			if(spriteGlow.gameObject.activeSelf == true)
			{
				getOnClick();
				currentSignItem = item;
			}
			else//默认弹出，点击强制弹出
			{
				item.ShowGoodsTipsNowManual();
			}
		}

        private int GetVipValue(ItemContainer item)
        {
            // Reads the vip field of the entry whose id is the slot index plus one, e.g. slot "04"
            // → id 5.
            SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>(uint.Parse(item.name) + 1);
            return signVo.vip;
        }

		//领取按钮
		void getOnClick()
		{
			Singleton<LoginAwardMode>.Instance.ApplyGetSignAward();
		}

		//过期+已领取
		private void setOverDueItem()
		{
			// Every slot before the current day, and the current day itself (index times-1), is
			// shown masked with the got-mark and no glow.
			for (int i = 0; i < times; i++)
			{
				var signItemContainer = signItemContainerList[i];
				bool state = false ;
				setTagState(signItemContainer,state,true);
			}

            if (currentState == 3)
            {
                var signItemContainer = signItemContainerList[times - 1];
                bool state = false;
                setTagState(signItemContainer, state, true);
            }
		}

		//下一天待领取
		private void setCurrentNextItem()
		{
			// In state 2 the next day's slot (index times) glows, which makes it clickable for
			// claiming.
			if (currentState == 2)
			{
				var signItemContainer = signItemContainerList[times];
				bool state = true;
				setTagState(signItemContainer,state, true);
			}
		}

		//充值档次改变领取
		private void setPayGetItem()
		{
			// Runs after setOverDueItem, so in state 1 it re-glows the current day that was just
			// masked and shows its vip tag.
			if (currentState == 1)
			{
				var signItemContainer = signItemContainerList[times - 1];
				bool state = true;
				setTagState(signItemContainer,state);

                setItemDoubleTag(signItemContainer);
            }
		}

		//设置状态
		private void setTagState(ItemContainer signItemContainer,bool state, bool addTips = true)
		{
			var go = signItemContainer.gameObject;
			var spriteOutGlow = NGUITools.FindInChild<UISprite>(go,"outGlow");
			var spriteGetTag = NGUITools.FindInChild<UISprite>(go,"getTag");
			var spriteMask = NGUITools.FindInChild<UISprite>(go,"maskTag");
			// Glow and the got-mark or mask are always opposites, so a slot shows either claimable
			// or done.
			NGUITools.SetActive(spriteOutGlow,state);
			NGUITools.SetActive(spriteGetTag,!state);
			NGUITools.SetActive(spriteMask,!state);

			//可领取状态：描边
			if (spriteOutGlow && spriteOutGlow.transform.childCount == 0)
			{
				var effObj = NGUITools.AddChild(spriteOutGlow.gameObject);
				string url = UrlUtils.GetUIEffectUrl("30039");
				AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
					{
                        // The asset loads asynchronously, so the result is dropped if the view has
                        // closed or the prefab failed to load.
                        if (IsOpened && prefab != null) {
                            GameObject effectObject = GameObject.Instantiate(prefab);
                            CommonEffectControler.DoGameObject(effectObject, url);
                            // Kept inactive while it is parented and scaled to 0.75, then
                            // activated in place.
                            effectObject.SetActive(false);
                            Vector3 localScale = effectObject.transform.localScale;
                            effectObject.transform.parent = effObj.transform;
                            effectObject.transform.localPosition = Vector3.zero;
                            effectObject.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                            effectObject.transform.localEulerAngles = Vector3.zero;
                            effectObject.SetActive(true);
                        }	
					});
			}
		}
		#region 模块UI数据响应
		public override void RegisterUpdateHandler ()
		{
            // Must be paired with CancelUpdateHandler, or the mode would keep calling into this
            // view after it closes.
            Singleton<LoginAwardMode>.Instance.dataUpdated += updateSignHandler;
		}

		public override void CancelUpdateHandler ()
		{
            Singleton<LoginAwardMode>.Instance.dataUpdated -= updateSignHandler;
		}

		void updateSignHandler (object sender, int code)
		{
			if (code == Singleton<LoginAwardMode>.Instance.UPDATE_SIGN) {
				GiftSignInfoMsg_29_3 info = Singleton<LoginAwardMode>.Instance.signInfo;
				setCurrentMonthDay();
				setEverySignItemInfo();
				// times and currentState are set before the slot setters and setTips, which index
				// slots by them.
				times = Singleton<LoginAwardMode>.Instance.SignDay;
				currentState = info.status;
				setOverDueItem();
				setCurrentNextItem();
				setPayGetItem();
				setTips();
				setBottomGrid();
				signItemGrid.Reposition();
				scrollView.ResetPosition();

				// Text is clamped at 28 while the value is not. For example, 14 days gives "14/28"
				// and 0.5, and 30 days gives "28/28".
				txtSlider.text = string.Format("{0}/{1}", Math.Min(times, signAwardDayMax), signAwardDayMax);
                slider.value = (float)times / signAwardDayMax;
            }
            else if (code == Singleton<LoginAwardMode>.Instance.UPDATE_GETSIGNREAWARD)
            {
                if (currentSignItem != null)
                {
                    int vipAdd = GetVipValue(currentSignItem);
                    uint count = currentSignItem.itemCount();
                    uint itemID = currentSignItem.GoodsId;
                    // The reward count is doubled only when the slot has a vip requirement, the
                    // player's vip meets it, and the state is 2. For example, count 5, requirement
                    // 3 and player vip 4 give 10.
                    if (vipAdd > 0 && MeVo.instance.vip >= vipAdd && currentState == 2)
                    {
                        count *= 2;
                    }

                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(itemID,count,0);
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                }
                // After a claim, only the milestones and tips are refreshed here; slot tags change
                // on the next UPDATE_SIGN.
                setBottomGrid();
                setTips();
            }
		}
		#endregion

		private void SetScrollViewPos()
		{
			// Rows needed to reach the next day are ceil((SignDay+1) / maxPerLine). For example,
			// SignDay 20 with 5 per line gives 5 rows.
			int totalRow = Mathf.CeilToInt((Singleton<LoginAwardMode>.Instance.SignDay + 1) / (signItemGrid.maxPerLine *1f));
			if (totalRow > 3)
			{
				// Beyond 3 rows it scrolls by (rows-2) cell heights, e.g. 5 rows → 3 × cellHeight.
				// Moving the transform up and the clip offset down by the same amount keeps the
				// visible window in place while the content scrolls.
				int needOffset = (int)((totalRow - 3 + 1) * signItemGrid.cellHeight);
				Vector2 offset = scrollView.panel.clipOffset;
				Vector3 pos = scrollView.transform.localPosition;
				pos.y += needOffset;
				offset.y -= needOffset;
				scrollView.panel.clipOffset = offset;
				scrollView.transform.localPosition = pos;
			}
		}

		public override void Clear ()
		{
			// The model is disposed before base.Clear so the display is released along with the
			// view.
			destoryMode();
			base.Clear();
		}

		void destoryMode()
		{
			if(petDisplay != null)
			{
				petDisplay.Dispose();
				// Nulling lets onTrumpModelLoadBack accept the next loaded model.
				petDisplay = null;
			}
		}

		void loadTrumpModel()
		{
			destoryMode();
			// The callback is attached before CreatePet so a load that finishes during the call is
			// still caught.
			trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
		}

		void onTrumpModelLoadBack( BaseDisplay go )
		{
			// A model that finishes loading after the view has closed is disposed instead of
			// shown.
			if(!IsOpened)
			{
				go.Dispose();
				return;
			}
			trumpModelVo.ModelLoadCallBack -= onTrumpModelLoadBack;

			// Only the first display is kept; if petDisplay is already set, the new one is not
			// attached.
			if(petDisplay == null)
			{
				petDisplay = (PetDisplay)(object)go;
				setModel();
			}
		}

		void setModel()
		{
			PetDisplay pet = petDisplay ;
			// Dragging rotates the model's first child at speed 3.
			modelSpin.target = pet.GoBase.transform.GetChild(0);
			modelSpin.speed = 3;
			pet.GoBase.transform.parent = FindChild("right/modeContianer").transform;
			pet.GoBase.transform.localPosition = new Vector3(0,0,0);
			// Y rotation comes from the trump's show_angle, and the scale is model_radio2 on all
			// three axes.
			pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x,trumpModelVo.SysTrump.show_angle,pet.GoBase.transform.localRotation.z);
			pet.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio2,trumpModelVo.SysTrump.model_radio2,trumpModelVo.SysTrump.model_radio2);

			// The Mode layer and the disabled collider keep the model drawn by its own layer, so
			// its collider does not take UI clicks.
			NGUITools.SetLayer(pet.GoBase,LayerMask.NameToLayer("Mode"));
			pet.BoxCollider.enabled = false;
		}
	}
}
