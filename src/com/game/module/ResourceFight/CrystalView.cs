/*
 * Shows a crystal-mine panel built from the TreasureRob asset bundle, fills in localized and rule
 * text, and moves the player to a map when the go button is pressed. OpenView(uint) stores the
 * target map id and then opens the view, so OnGo uses the id from the latest OpenView call. If the
 * view is opened some other way, OnGo uses the 15001 set in the constructor. As in the other
 * views, each member defers to its XLua DelegateBridge when one is set.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.ResourceDomain;
using com.game.module.test;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game;
using XLua;

namespace com.game.module.ResourceFight
{
	internal class CrystalView : BaseView<CrystalView>
	{	
		private Button btnGo;

		private uint mapId;

		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge __Hotfix0_get_url;

		private static DelegateBridge __Hotfix0_get_isDestroy;

		private static DelegateBridge __Hotfix0_get_layerType;

		private static DelegateBridge __Hotfix0_get_IsShowMoney;

		private static DelegateBridge __Hotfix0_get_panelID;

		private static DelegateBridge __Hotfix0_Init;

		private static DelegateBridge __Hotfix0_OnGo;

		private static DelegateBridge __Hotfix0_OpenView;

		public CrystalView()
		{
			// The default map id is set before the bridge check, so a bridged constructor still
			// starts with a map id.
			this.mapId = 15001u;
			DelegateBridge _c__Hotfix0_ctor_bridge = _c__Hotfix0_ctor;
			if (_c__Hotfix0_ctor_bridge != null)
			{
				_c__Hotfix0_ctor_bridge.__Gen_Delegate_Imp13(this);
				return;
			}
		}

		/// <summary>
		/// Defaults without bridges: this bundle path, isDestroy true, MiddleLayer, IsShowMoney
		/// true and panelID 178.
		/// </summary>
		public override string url
		{
			get
			{
				DelegateBridge _c__Hotfix0_get_url = __Hotfix0_get_url;
				if (_c__Hotfix0_get_url != null)
				{
					return _c__Hotfix0_get_url.__Gen_Delegate_Imp35(this);
				}
				return "UI/ResourceFight/TreasureRobView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				DelegateBridge _c__Hotfix0_get_isDestroy = __Hotfix0_get_isDestroy;
				if (_c__Hotfix0_get_isDestroy != null)
				{
					return _c__Hotfix0_get_isDestroy.__Gen_Delegate_Imp38(this);
				}
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				DelegateBridge _c__Hotfix0_get_layerType = __Hotfix0_get_layerType;
				if (_c__Hotfix0_get_layerType != null)
				{
					return _c__Hotfix0_get_layerType.__Gen_Delegate_Imp37(this);
				}
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				DelegateBridge _c__Hotfix0_get_IsShowMoney = __Hotfix0_get_IsShowMoney;
				if (_c__Hotfix0_get_IsShowMoney != null)
				{
					return _c__Hotfix0_get_IsShowMoney.__Gen_Delegate_Imp38(this);
				}
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				DelegateBridge _c__Hotfix0_get_panelID = __Hotfix0_get_panelID;
				if (_c__Hotfix0_get_panelID != null)
				{
					return _c__Hotfix0_get_panelID.__Gen_Delegate_Imp60(this);
				}
				// The same 178 is the id Init uses to look up the SysGuideLimitVo record for the
				// rule text.
				return 178;
			}
		}

		protected override void Init()
		{
			DelegateBridge _c__Hotfix0_Init = __Hotfix0_Init;
			if (_c__Hotfix0_Init != null)
			{
				_c__Hotfix0_Init.__Gen_Delegate_Imp13(this);
				return;
			}

			this.FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
			{
				this.CloseView();
			};
			// The caption under bgs/Sprite/Label comes from the language table key
			// CrystalView_100.
			FindInChild<UILabel>("bgs/Sprite/Label").text = LanguageManager.GetWord("CrystalView_100");
			this.btnGo = this.FindInChild<Button>("btnGo");
			this.btnGo.onClick = new UIWidgetContainer.VoidDelegate(this.OnGo);

			//加水晶矿规则文本
			SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(178u);
			// The rule label is replaced only when a record exists and its rules field is not the
			// string "0". Otherwise the label keeps the text from the prefab.
			if(vo != null && vo.rules != "0")
			{
				FindInChild<UILabel>("Label").text = ColorConst.Color1Text(vo.rules);
			}
		}

		/// <summary>
		/// Requests a scene change to whatever mapId holds at click time. The other arguments are
		/// fixed values.
		/// </summary>
		private void OnGo(GameObject obj)
		{
			DelegateBridge _c__Hotfix0_OnGo = __Hotfix0_OnGo;
			if (_c__Hotfix0_OnGo != null)
			{
				_c__Hotfix0_OnGo.__Gen_Delegate_Imp21(this, obj);
				return;
			}
			Singleton<MapMode>.Instance.changeScene(this.mapId, true, 0f, 0f, 0u, null);
		}

		/// <summary>
		/// mapId is assigned before base.OpenView, so the field already holds the new target by the
		/// time the panel appears and the go button can be pressed.
		/// </summary>
		public void OpenView(uint mapId)
		{
			DelegateBridge _c__Hotfix0_OpenView = __Hotfix0_OpenView;
			if (_c__Hotfix0_OpenView != null)
			{
				_c__Hotfix0_OpenView.__Gen_Delegate_Imp106(this, mapId);
				return;
			}
			this.mapId = mapId;
			base.OpenView();
		}
	}
}
