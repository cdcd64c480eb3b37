/*
 * Drives the state-level panel: on open it asks the server for level info, fills a left panel from
 * the current SysLevelVo and its title, and on the right shows either the dujie panel with a
 * lazily loaded map texture or five reward rows. Init clones one reward-row template four times,
 * so each row can be found by its type number 1 to 5. After that, all updates come from the
 * model's dataUpdated event, which UpdateHandler routes by message code. A reward button either
 * opens a related view, chosen by its current label text, or sends a claim request and shows a
 * waiting view. That waiting view is closed when the model reports the reward result.
 */
using System;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.manager;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using com.game.module.fight;
using com.game.module.hud;
using com.game.module.effect;
using UnityEngine;
using com.game;
using PCustomDataType;
using com.game.utils;
using com.elrinia.bases.display.character;
using Assets.Scripts.com.game.module.StateLevel.Up;
using Assets.Scripts.com.game.module.Alchemy;

namespace Assets.Scripts.com.game.module.StateLevel
{
	public class StateLevelView : BaseView<StateLevelView>
	{
		/// <summary>
		/// Values run 1 to 5 and match both the byte type sent by onGetRewardClicked and the grid
		/// row names set in Init. Server type values are cast straight to this enum.
		/// </summary>
		private enum RewardType
		{
			TYPE_YUANSHEN = 1,
			TYPE_FUWEN,
			TYPE_DANYAO,
			TYPE_FABAO,
			TYPE_EQUIP
		}
		
		public Button btnClose;
		private UIScrollView scrollView;
		private UIGrid gridRewardItems;
		
		// left dujie panel
		private GameObject dujieGo;
		private UITexture copyMap;
		private UILabel lblCopyDesc;
		private UILabel lblCopyTitle;
		private Button btnFight;
		
		// right lingqu panel
		private GameObject lingquGo;
		private UILabel lblLingquDesc;
		private GameObject objRewardYuanShenItem;
		private GameObject objRewardFuWenItem;
		private GameObject objRewardDanYaoItem;
		private GameObject objRewardFaBaoItem;
		private GameObject objRewardEquipItem;
		
		private GameObject curTitleGo;
		private GameObject nextTitleGo;
		private UILabel lblMainTitle;
		private UILabel lblRewardTitle;
		private UILabel lblRewardFightPoint;
		private UILabel lblMaterialName1;
		private UILabel lblMaterialName2;
		private ItemContainer m1Container;
		private ItemContainer m2Container;
		
		private ItemContainer itemYuanShenContainer;
		private ItemContainer itemFuWenContainer;
		private ItemContainer itemDanYaoContainer;
		private ItemContainer itemFaBaoContainer;
		private ItemContainer itemEquipContainer;
		private Button btnGetRewardYuanshen;
		private Button btnGetRewardFuwen;
		private Button btnGetRewardDanyao;
		private Button btnGetRewardFabao;
		private Button btnGetRewardZhuangbei;
		
		private UIInput txtTest;
		
		/// <summary>
		/// Used both as the asset path for the dujie map texture and as the key passed to
		/// CommonEffectControler once the texture arrives.
		/// </summary>
		private String mapFileName = "MapResource/12000/12000.assetbundle";
		/// <summary>
		/// Set while an async map load is pending, so repeated panel refreshes do not start a
		/// second load of the same texture.
		/// </summary>
		private bool isloadingMap;
		
		public StateLevelView()
		{
		}
		
		public override int panelID
		{
			get
			{
				return 5;
			}
		}
		
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}
		
		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Finds every widget by child path. The four cloned rows must exist before their buttons
		/// and containers are looked up, because each lookup searches inside a specific row object.
		/// </summary>
		protected override void Init()
		{
			// Hidden input bound to the model's testAttrRatio. It starts with the current value,
			// and every edit is parsed back as a float.
			txtTest = FindInChild<UIInput>("txt_test");
			txtTest.value = Singleton<StateLevelModel>.Instance.testAttrRatio.ToString();
			txtTest.gameObject.SetActive(false);
			txtTest.onChange.Add(new EventDelegate(() => {
				Singleton<StateLevelModel>.Instance.testAttrRatio = float.Parse(txtTest.value);
			}));
			
			btnClose = FindInChild<Button>("btn_close");
			btnClose.onClick = delegate(GameObject go) {
			};
			
			dujieGo = FindChild("right/dujie");
			lingquGo = FindChild("right/lingqu");
			
			lblLingquDesc = NGUITools.FindInChild<UILabel>(lingquGo, "desc");
			
			copyMap = NGUITools.FindInChild<UITexture>(dujieGo, "map");
			lblCopyDesc = NGUITools.FindInChild<UILabel>(dujieGo, "desc2");
			lblCopyTitle = NGUITools.FindInChild<UILabel>(dujieGo, "title");
			btnFight = NGUITools.FindInChild<Button>(dujieGo, "btn_fight");
			btnFight.onClick = onFightClick;
			
			scrollView = FindInChild<UIScrollView>("right/lingqu/scrollview");
			gridRewardItems = FindInChild<UIGrid>("right/lingqu/scrollview/grid");
			objRewardYuanShenItem = FindInChild<Transform>("right/lingqu/scrollview/grid/1").gameObject;
			
			lblRewardTitle = FindInChild<UILabel>("left/jiangli/lbl_reward_title");
			lblMainTitle = FindInChild<UILabel>("biaoti/label");
			lblRewardFightPoint = FindInChild<UILabel>("left/jiangli/title_desc");
			lblMaterialName1 = FindInChild<UILabel>("left/jiangli/itemNam1");
			lblMaterialName2 = FindInChild<UILabel>("left/jiangli/itemNam2");
			
			// Each clone is a copy of row "1" added under the same grid, so all five rows share
			// one layout: a btn_get_reward button, a reward_item slot, title labels and a
			// yes_state sprite.
			objRewardFuWenItem = NGUITools.AddChild(gridRewardItems.gameObject, objRewardYuanShenItem);
			objRewardDanYaoItem = NGUITools.AddChild(gridRewardItems.gameObject, objRewardYuanShenItem);
			objRewardFaBaoItem = NGUITools.AddChild(gridRewardItems.gameObject, objRewardYuanShenItem);
			objRewardEquipItem = NGUITools.AddChild(gridRewardItems.gameObject, objRewardYuanShenItem);
			
			// ItemContainer is added at runtime and must get initContainer before any setGoods or
			// setItemCount calls made later in the update methods.
			m1Container = FindInChild<Transform>("left/jiangli/item1").gameObject.AddComponent<ItemContainer>();
			m2Container = FindInChild<Transform>("left/jiangli/item2").gameObject.AddComponent<ItemContainer>();
			
			m1Container.initContainer();
			m2Container.initContainer();
			
			btnGetRewardYuanshen = NGUITools.FindInChild<Button>(objRewardYuanShenItem, "btn_get_reward");
			// The label text decides the action. If it equals the localized StateLevelView_100
			// word, the button opens the PrimordialSpirit page, but only after the open-level
			// check passes. Any other label claims reward type 1.
			btnGetRewardYuanshen.onClick = delegate(GameObject go) {
				// 跳转到原神窗口
				if (btnGetRewardYuanshen.label.text == LanguageManager.GetWord("StateLevelView_100"))
				{
					if (!OpenLevelLimitManager.CheckOpenState(6, true))
					{
						return;
					}
					Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.PrimordialSpirit);
				}
				else
				{
					onGetRewardClicked(btnGetRewardYuanshen, 1);
				}
			};
			btnGetRewardFuwen = NGUITools.FindInChild<Button>(objRewardFuWenItem, "btn_get_reward");
			btnGetRewardFuwen.onClick = delegate(GameObject go) {
				onGetRewardClicked(btnGetRewardFuwen, 2);
			};
			btnGetRewardDanyao = NGUITools.FindInChild<Button>(objRewardDanYaoItem, "btn_get_reward");
			btnGetRewardDanyao.onClick = delegate(GameObject go) {
				// A StateLevelView_200 label makes the click do nothing. Any other label claims
				// reward type 3.
				if (btnGetRewardDanyao.label.text == LanguageManager.GetWord("StateLevelView_200"))
				{
					return;
				}
				onGetRewardClicked(btnGetRewardDanyao, 3);
			};
			btnGetRewardFabao = NGUITools.FindInChild<Button>(objRewardFaBaoItem, "btn_get_reward");
			btnGetRewardFabao.onClick = delegate(GameObject go) {
				// A StateLevelView_300 label opens TrumpView instead of claiming. Otherwise the
				// click claims type 4.
				if (btnGetRewardFabao.label.text == LanguageManager.GetWord("StateLevelView_300"))
				{
					// 跳转到法宝
					Singleton<TrumpView>.Instance.OpenView(false, 0);
					return;
				}
				
				onGetRewardClicked(btnGetRewardFabao, 4);
			};
			btnGetRewardZhuangbei = NGUITools.FindInChild<Button>(objRewardEquipItem, "btn_get_reward");
			btnGetRewardZhuangbei.onClick = delegate(GameObject go) {
				if (btnGetRewardZhuangbei.label.text == LanguageManager.GetWord("StateLevelView_400"))
				{
					// The navigation tab is set before OpenView so that AlchemyView opens on the
					// alchemy page.
					Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
					Singleton<AlchemyView>.Instance.OpenView();
					return;
				}
				
				onGetRewardClicked(btnGetRewardZhuangbei, 5);
			};
			
			// Names match RewardType values, so the grid's children read "1" to "5" in type order.
			objRewardFuWenItem.name = "2";
			objRewardDanYaoItem.name = "3";
			objRewardFaBaoItem.name = "4";
			objRewardEquipItem.name = "5";
			itemYuanShenContainer = NGUITools.FindInChild<Transform>(objRewardYuanShenItem, "reward_item").gameObject.AddComponent<ItemContainer>();
			itemFuWenContainer = NGUITools.FindInChild<Transform>(objRewardFuWenItem, "reward_item").gameObject.AddComponent<ItemContainer>();
			itemDanYaoContainer = NGUITools.FindInChild<Transform>(objRewardDanYaoItem, "reward_item").gameObject.AddComponent<ItemContainer>();
			itemFaBaoContainer = NGUITools.FindInChild<Transform>(objRewardFaBaoItem, "reward_item").gameObject.AddComponent<ItemContainer>();
			itemEquipContainer = NGUITools.FindInChild<Transform>(objRewardEquipItem, "reward_item").gameObject.AddComponent<ItemContainer>();
			
			itemYuanShenContainer.initContainer();
			itemFuWenContainer.initContainer();
			itemDanYaoContainer.initContainer();
			itemFaBaoContainer.initContainer();
			itemEquipContainer.initContainer();
				
		}
		
		/// <summary>
		/// Sends the info request and refreshes at once from the model's current data. When the
		/// reply arrives, UpdateHandler refreshes again with bDataUpdate set to true.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			Singleton<StateLevelControl>.Instance.requestLevelInfo();
			updateAll();
			
			if (Singleton<StateLevelModel>.Instance.needOpenUpView)
			{
				Singleton<StateLevelUpView>.Instance.OpenView();
			}
		}
		
		/// <summary>
		/// Must be paired with CancelUpdateHandler. Otherwise the model keeps a reference to this
		/// view's handler.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<StateLevelModel>.Instance.dataUpdated += UpdateHandler;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<StateLevelModel>.Instance.dataUpdated -= UpdateHandler;
		}
		
		/// <summary>
		/// The waiting view receives the clicked button. It is closed again only when UpdateHandler
		/// gets MSG_GET_LEVEL_REWARD.
		/// </summary>
		private void onGetRewardClicked(Button btn, byte type)
		{
			Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn });
			Singleton<StateLevelControl>.Instance.requestGetReward(type);
		}
		
		/// <summary>
		/// Routes model notifications by code. Full info redraws both panels, closes the waiting
		/// view and may open StateLevelUpView. A single level-type update redraws only one reward
		/// row. A reward result updates the claimed state and closes the waiting view.
		/// </summary>
		private void UpdateHandler(object sender, int code)
		{
			if (code == Singleton<StateLevelModel>.Instance.MSG_GET_LEVEL_INFO)
			{
				updateAll(true);
				Singleton<WaitingView>.Instance.CloseView();
				if (Singleton<StateLevelModel>.Instance.needOpenUpView)
				{
					Singleton<StateLevelUpView>.Instance.OpenView();
				}
			}
			else if (code == Singleton<StateLevelModel>.Instance.MSG_UPDATE_LEVEL_INFO)
			{
				// currentLevelTypeInfo holds the one reward row the model just changed. Only that
				// row is redrawn.
				updateOneStateUpCondition(Singleton<StateLevelModel>.Instance.currentLevelTypeInfo);
			}
			else if (code == Singleton<StateLevelModel>.Instance.MSG_GET_LEVEL_REWARD)
			{
				onGetRewardHandler();
				Singleton<WaitingView>.Instance.CloseView();
			}
		}
		
		/// <summary>
		/// Does nothing when the row object is null. Otherwise it writes to the row's
		/// lbl_reward_title child.
		/// </summary>
		private void setRewardMainTitle(GameObject rewardItem, string text)
		{
			if (rewardItem == null)
			{
				return;
			}
			NGUITools.FindInChild<UILabel>(rewardItem, "lbl_reward_title").text = text;
		}
		
		private void setRewardSubTitle(GameObject rewardItem, string text)
		{
			if (rewardItem == null)
			{
				return;
			}
			NGUITools.FindInChild<UILabel>(rewardItem, "lbl_reward_subtitle").text = text;
		}
		
		public static bool checkIsCanGet(PLevelType typeInfo)
		{
			if (typeInfo.state == 1)
			{
				return false;
			}
			uint curLevelId = Singleton<StateLevelModel>.Instance.stateLevelId;
			
			return false;
		}
		
		/// <summary>
		/// Redraws one reward row from the server's PLevelType and the current level's config. If
		/// no config exists for stateLevelId, nothing changes.
		/// </summary>
		private void updateOneStateUpCondition(PLevelType typeInfo)
		{
			uint curLevelId = Singleton<StateLevelModel>.Instance.stateLevelId;
			SysLevelVo curLevelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>(curLevelId);
			if (curLevelVo == null)
			{
				return;
			}
			
			// A state of 0 means not yet claimed, so the button shows and yes_state hides. Any
			// nonzero state hides the button and shows the yes_state sprite.
			updateRewardState((RewardType)typeInfo.type, typeInfo.state == 0 ? false : true);
			
			switch ((RewardType)typeInfo.type)
			{
			case RewardType.TYPE_YUANSHEN:
				objRewardYuanShenItem.SetActive(true);
				// The requirement comes from config (curLevelVo.spirit), and the player's current
				// value comes from typeInfo.value. The title shows both step names.
				SysSpiritVo requireSpiritVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)curLevelVo.spirit);
				SysSpiritVo nowSpiritVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>(typeInfo.value);
				setRewardMainTitle(objRewardYuanShenItem, string.Format(LanguageManager.GetWord("StateLevelView_500"),
					requireSpiritVo.step_name, nowSpiritVo.step_name));
				// The award string is parsed into ints. Element 0 is the goods id and element 1 is
				// the item count.
				int[] itArray = StringUtils.GetStringToInt(curLevelVo.spirit_award);
				if (itArray.Length > 0)
				{
					itemYuanShenContainer.setGoods(Convert.ToUInt32(itArray[0]));
					itemYuanShenContainer.setItemCount(Convert.ToUInt32(itArray[1]), true);
					itemYuanShenContainer.updateGoodsSprite(true);
				}
				// The label depends on whether the requirement is still above the current value.
				// For example, spirit 5 with a value of 3 shows StateLevelView_600, while 5 with a
				// value of 5 shows StateLevelView_700.
				btnGetRewardYuanshen.label.text = curLevelVo.spirit > typeInfo.value ?
					LanguageManager.GetWord("StateLevelView_600") : LanguageManager.GetWord("StateLevelView_700");
				break;
			case RewardType.TYPE_FUWEN:
				objRewardFuWenItem.SetActive(true);
				// curLevelVo.equipment is passed twice, so the format string can use it in two
				// placeholders around the current value.
				setRewardMainTitle(objRewardFuWenItem, string.Format(LanguageManager.GetWord("StateLevelView_800"),
					curLevelVo.equipment, typeInfo.value, curLevelVo.equipment));
				int[] fwArray = StringUtils.GetStringToInt(curLevelVo.equipment_award);
				if (fwArray.Length > 0)
				{
					itemFuWenContainer.setGoods(Convert.ToUInt32(fwArray[0]));
					itemFuWenContainer.setItemCount(Convert.ToUInt32(fwArray[1]), true);
					itemFuWenContainer.updateGoodsSprite(true);
				}
				btnGetRewardFuwen.label.text = curLevelVo.equipment > typeInfo.value ?
					LanguageManager.GetWord("StateLevelView_900") : LanguageManager.GetWord("StateLevelView_1000");
				break;
			case RewardType.TYPE_DANYAO:
				objRewardDanYaoItem.SetActive(true);
				setRewardMainTitle(objRewardDanYaoItem, string.Format(LanguageManager.GetWord("StateLevelView_1100"),
					curLevelVo.medicine, typeInfo.value));
				int[] dyArray = StringUtils.GetStringToInt(curLevelVo.medicine_award);
				if (dyArray.Length > 0)
				{
					itemDanYaoContainer.setGoods(Convert.ToUInt32(dyArray[0]));
					itemDanYaoContainer.setItemCount(Convert.ToUInt32(dyArray[1]), true);
					itemDanYaoContainer.updateGoodsSprite(true);
				}
				btnGetRewardDanyao.label.text = curLevelVo.medicine > typeInfo.value ?
					LanguageManager.GetWord("StateLevelView_1200") : LanguageManager.GetWord("StateLevelView_1300");
				break;
			case RewardType.TYPE_FABAO:
				objRewardFaBaoItem.SetActive(true);
				setRewardMainTitle(objRewardFaBaoItem, string.Format(LanguageManager.GetWord("StateLevelView_1400"),
					curLevelVo.trump, typeInfo.value));
				int[] fbArray = StringUtils.GetStringToInt(curLevelVo.trump_award);
				if (fbArray.Length > 0)
				{
					itemFaBaoContainer.setGoods(Convert.ToUInt32(fbArray[0]));
					itemFaBaoContainer.setItemCount(Convert.ToUInt32(fbArray[1]), true);
					itemFaBaoContainer.updateGoodsSprite(true);
				}
				btnGetRewardFabao.label.text = curLevelVo.trump > typeInfo.value ?
					LanguageManager.GetWord("StateLevelView_1500") : LanguageManager.GetWord("StateLevelView_1600");
				break;
			case RewardType.TYPE_EQUIP:
				objRewardEquipItem.SetActive(true);
				setRewardMainTitle(objRewardEquipItem, string.Format(LanguageManager.GetWord("StateLevelView_1700"),
					curLevelVo.equip, typeInfo.value));
				int[] zbArray = StringUtils.GetStringToInt(curLevelVo.equip_award);
				if (zbArray.Length > 0)
				{
					itemEquipContainer.setGoods(Convert.ToUInt32(zbArray[0]));
					itemEquipContainer.setItemCount(Convert.ToUInt32(zbArray[1]), true);
					itemEquipContainer.updateGoodsSprite(true);
				}
				btnGetRewardZhuangbei.label.text = curLevelVo.equip > typeInfo.value ?
					LanguageManager.GetWord("StateLevelView_1800") : LanguageManager.GetWord("StateLevelView_1900");
				break;
			}
		}
		
		/// <summary>
		/// Left panel first, then right panel. bDataUpdate is only passed on to the right side.
		/// </summary>
		private void updateAll(bool bDataUpdate = false)
		{
			updateLeftPanel();
			updateRightPanel(bDataUpdate);
		}
		
		/// <summary>
		/// Shows the title rewarded by the current level. Its attributes come in pairs, and one
		/// name line and one value line are appended per pair.
		/// </summary>
		private void updateLeftPanel()
		{
			uint curLevelId = Singleton<StateLevelModel>.Instance.stateLevelId;
			SysLevelVo curLevelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>(curLevelId);
			if (curLevelVo == null)
			{
				return;
			}
			
			// update now level
			int i = 0;
			int[] title_attr = new int[0];
			SysTitleVo sysTitleVoByID = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)curLevelVo.reward_title);
			UILabel lblCurAttrName = FindInChild<UILabel>("left/tisheng/jingjie1/attrName");
			UILabel lblCurAttrValue = FindInChild<UILabel>("left/tisheng/jingjie1/attrValue");
			UILabel lblCurDefultValue = FindInChild<UILabel>("left/tisheng/jingjie1/defult");
			lblCurAttrName.text = string.Empty;
			lblCurAttrValue.text = string.Empty;
			if (sysTitleVoByID != null)
			{
				// The title UI is created once under jingjie1, then reused and toggled on later
				// refreshes.
				if (curTitleGo == null)
				{
					curTitleGo = HudView.Instance.AddTitleUI(FindInChild<Transform>("left/tisheng/jingjie1").gameObject);
					curTitleGo.transform.localPosition = new Vector3(4f, -15f, 0f);
				}
				
				curTitleGo.SetActive(true);
				
				PlayerDisplay.SetTitleInfo(curTitleGo, (uint)sysTitleVoByID.id, 0, false, 0u);
				NGUITools.SetActive(lblCurDefultValue, false);
				
				// The array is read in pairs of attribute id and value. For example, [1,100,3,50]
				// gives two name lines and the values "100\n50\n".
				title_attr = StringUtils.GetArrayStringToInt(sysTitleVoByID.attr);
				for (i = 0; i < title_attr.Length; i += 2)
				{
					lblCurAttrName.text = lblCurAttrName.text + VoUtils.GetRoleAttr(title_attr[i]) + "\n";
					lblCurAttrValue.text = lblCurAttrValue.text + title_attr[i + 1] + "\n";
				}
			}
			else
			{
				if (curTitleGo != null)
				{
					curTitleGo.SetActive(false);
				}
				NGUITools.SetActive(lblCurDefultValue, true);
			}
			
			// update next level
			lblCurAttrName = FindInChild<UILabel>("left/tisheng/jingjie2/attrName");
			lblCurAttrValue = FindInChild<UILabel>("left/tisheng/jingjie2/attrValue");
			UILabel lblCurAttrValueAdd = FindInChild<UILabel>("left/tisheng/jingjie2/attrValueAdd");
			lblCurDefultValue = FindInChild<UILabel>("left/tisheng/jingjie2/defult");
			lblCurAttrName.text = string.Empty;
			lblCurAttrValue.text = string.Empty;
			lblCurAttrValueAdd.text = string.Empty;
		}
		
		/// <summary>
		/// isDujieStatu chooses which right-side panel is built. Only the award branch receives
		/// bDataUpdate.
		/// </summary>
		private void updateRightPanel(bool bDataUpdate = false)
		{
			if (Singleton<StateLevelModel>.Instance.isDujieStatu())
			{
				updateDujiePanel();
			}
			else
			{
				updateAwardPanel(bDataUpdate);
			}
		}
		
		private void updateDujiePanel()
		{
			lingquGo.SetActive(false);
			dujieGo.SetActive(true);
			uint curLevelId = Singleton<StateLevelModel>.Instance.stateLevelId;
			
			// The load starts only when no texture is set and none is pending. Once the callback
			// assigns the texture, later refreshes skip loading.
			if (!isloadingMap && copyMap.mainTexture == null)
			{
				isloadingMap = true;
				AssetManager.Instance.LoadAsset<Texture2D>(mapFileName, loadMapTextureCallBack);
			}
		}
		
		/// <summary>
		/// Runs when the async load finishes. It assigns the texture, applies the effect keyed by
		/// mapFileName, and clears the pending flag so a future load can start.
		/// </summary>
		private void loadMapTextureCallBack(Texture2D go)
		{
			copyMap.mainTexture = go;
			
			CommonEffectControler.DoGameObject(copyMap.gameObject, mapFileName);
			
			isloadingMap = false;
		}
		
		private void updateAwardPanel(bool bDataUpdate)
		{
		}
		
		private void onFightClick(GameObject go)
		{
		}
		
		/// <summary>
		/// Reads the type and state of the reward just claimed from the model, then toggles only
		/// that row. If the model is now in dujie status, the right panel is rebuilt.
		/// </summary>
		private void onGetRewardHandler()
		{
			// 设置按钮信息
			byte curRewardState = Singleton<StateLevelModel>.Instance.currentRewardState;
			byte rewardType = Singleton<StateLevelModel>.Instance.currentRewardType;
			
			updateRewardState((RewardType)rewardType, curRewardState == 0 ? false : true);
			
			if (Singleton<StateLevelModel>.Instance.isDujieStatu())
			{
				updateRightPanel(false);
			}
		}
		
		/// <summary>
		/// Shows exactly one of the row's claim button or its yes_state sprite, depending on state.
		/// Type values outside 1 to 5 match no case and leave every row unchanged.
		/// </summary>
		private void updateRewardState(RewardType rewardType, bool state)
		{
			switch (rewardType)
			{
			case RewardType.TYPE_YUANSHEN:
				NGUITools.FindInChild<Button>(objRewardYuanShenItem, "btn_get_reward").SetActive(!state);
				NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objRewardYuanShenItem, "yes_state"), state);
				break;
			case RewardType.TYPE_FUWEN:
				NGUITools.FindInChild<Button>(objRewardFuWenItem, "btn_get_reward").SetActive(!state);
				NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objRewardFuWenItem, "yes_state"), state);
				break;
			case RewardType.TYPE_DANYAO:
				NGUITools.FindInChild<Button>(objRewardDanYaoItem, "btn_get_reward").SetActive(!state);
				NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objRewardDanYaoItem, "yes_state"), state);
				break;
			case RewardType.TYPE_FABAO:
				NGUITools.FindInChild<Button>(objRewardFaBaoItem, "btn_get_reward").SetActive(!state);
				NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objRewardFaBaoItem, "yes_state"), state);
				break;
			case RewardType.TYPE_EQUIP:
				// 防止object为空报错
				if(objRewardEquipItem != null){
					Button btn = NGUITools.FindInChild<Button>(objRewardEquipItem, "btn_get_reward");
					if(btn != null){ 
						btn.SetActive(!state);
					}
					NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objRewardEquipItem, "yes_state"), state);
				}
				break;
			}
		}
		
		/// <summary>
		/// 获取当前界面中可以领取的引导奖励
		/// 如果没有返回null
		/// </summary>
		/// <returns></returns>
		public Button GetGuideReward()
		{
			// Walks the grid rows in child order and returns the first active row whose visible
			// button shows the StateLevelView_2400 word.
			var lstObj = NGUITools.GetChildren(gridRewardItems.gameObject);
			for (int i = 0; i < lstObj.Count; i++)
			{
				// 已解锁的阶段
				if (NGUITools.GetActive(lstObj[i]))
				{
					//找其中的按钮
					var btn = NGUITools.FindInChild<Button>(lstObj[i], "btn_get_reward");
					// activeInHierarchy is checked because updateRewardState hides the button
					// itself once a reward is claimed.
					if (btn.gameObject.activeInHierarchy)
					{
						if (btn.label.text == LanguageManager.GetWord("StateLevelView_2400"))
							return btn;
					}
				}
			
			}
			return null;
		}
		
	}
}
