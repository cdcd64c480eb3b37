/*
 * Drives a reward panel for the ResourceDomain feature: Init wires the close button, and between
 * RegisterUpdateHandler and CancelUpdateHandler the view listens to ResourceDomainMode's
 * dataUpdatedWithParam event. Every member first reads its static XLua DelegateBridge field and,
 * when one is assigned, hands the call to it and skips the C# body; properties return the bridge's
 * value instead. The nested GirdItem wraps one row GameObject: SetInfo stores the object and runs
 * InitItems, which finds the label, get button and Ok sprite and then calls updateBtn to set their
 * visibility. SetItemContainer fills a reward slot with an ItemContainer and keeps it in the row's
 * list.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using Com.Game.Utils;
using Proto;
using UnityEngine;
using XLua;
namespace com.game.module.ResourceDomain
{
	internal class ResourceDomainLvRewardView : BaseView<ResourceDomainLvRewardView>
	{
		private UIGrid grid;

		/// <summary>
		/// Static XLua bridges stay null unless a patch assigns them; each one, when set, fully
		/// replaces the matching member's C# body below.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge __Hotfix0_get_isDestroy;

		private static DelegateBridge __Hotfix0_get_layerType;

		private static DelegateBridge __Hotfix0_get_IsShowMoney;

		private static DelegateBridge __Hotfix0_Init;

		private static DelegateBridge __Hotfix0_HandleAfterOpenView;

		private static DelegateBridge __Hotfix0_RegisterUpdateHandler;

		private static DelegateBridge __Hotfix0_CancelUpdateHandler;

		private static DelegateBridge __Hotfix0_dataUpdatedWithParam;

		public ResourceDomainLvRewardView()
		{
			DelegateBridge _c__Hotfix0_ctor_bridge = _c__Hotfix0_ctor;
			if (_c__Hotfix0_ctor_bridge != null)
			{
				_c__Hotfix0_ctor_bridge.__Gen_Delegate_Imp13(this);
			}
		}

		/// <summary>
		/// With no bridge, the defaults here are false for isDestroy, NoneLayer for the layer and
		/// false for IsShowMoney.
		/// </summary>
		public override bool isDestroy
		{
			get
			{
				DelegateBridge _c__Hotfix0_get_isDestroy = __Hotfix0_get_isDestroy;
				if (_c__Hotfix0_get_isDestroy != null)
				{
					return _c__Hotfix0_get_isDestroy.__Gen_Delegate_Imp38(this);
				}
				return false;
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
				return ViewLayer.NoneLayer;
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
				return false;
			}
		}

		/// <summary>
		/// The close button's handler calls CloseView on this view.
		/// </summary>
		protected override void Init()
		{
			DelegateBridge _c__Hotfix0_Init = __Hotfix0_Init;
			if (_c__Hotfix0_Init != null)
			{
				_c__Hotfix0_Init.__Gen_Delegate_Imp13(this);
				return;
			}
			FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
			{
				CloseView();
			};
		}

		protected override void HandleAfterOpenView()
		{
			DelegateBridge _c__Hotfix0_HandleAfterOpenView = __Hotfix0_HandleAfterOpenView;
			if (_c__Hotfix0_HandleAfterOpenView != null)
			{
				_c__Hotfix0_HandleAfterOpenView.__Gen_Delegate_Imp13(this);
				return;
			}
		}

		/// <summary>
		/// The handler added here stays on the ResourceDomainMode singleton until
		/// CancelUpdateHandler removes it. Without that pairing, the singleton keeps a reference to
		/// this view and keeps calling it after close.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			DelegateBridge _c__Hotfix0_RegisterUpdateHandler = __Hotfix0_RegisterUpdateHandler;
			if (_c__Hotfix0_RegisterUpdateHandler != null)
			{
				_c__Hotfix0_RegisterUpdateHandler.__Gen_Delegate_Imp13(this);
				return;
			}
			Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam +=dataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			DelegateBridge _c__Hotfix0_CancelUpdateHandler = __Hotfix0_CancelUpdateHandler;
			if (_c__Hotfix0_CancelUpdateHandler != null)
			{
				_c__Hotfix0_CancelUpdateHandler.__Gen_Delegate_Imp13(this);
				return;
			}
			Singleton<ResourceDomainMode>.Instance.dataUpdatedWithParam -=dataUpdatedWithParam;
		}

		/// <summary>
		/// Reacts only when the event comes from the ResourceDomainMode singleton itself with code
		/// 8. Events from any other sender or with other codes fall through.
		/// </summary>
		private void dataUpdatedWithParam(object sender ,int code,object param)
		{
			DelegateBridge _c__Hotfix0_dataUpdatedWithParam = __Hotfix0_dataUpdatedWithParam;
			if (_c__Hotfix0_dataUpdatedWithParam != null)
			{
				_c__Hotfix0_dataUpdatedWithParam.__Gen_Delegate_Imp108(this, sender, code, param);
				return;
			}
			if (sender == Singleton<ResourceDomainMode>.Instance && code == 8)
			{
			}
		}

		/// <summary>
		/// One reward row. SetInfo must run before updateBtn or SetItemContainer, because the
		/// label, button and sprite fields stay null until InitItems fills them.
		/// </summary>
		private class GirdItem
		{
			public GameObject gameObject;

			private UILabel desc;

			private Button btn_get;

			private UISprite ok;

			/// <summary>
			/// SetItemContainer adds to this list once per call, so it holds one entry per filled
			/// slot.
			/// </summary>
			private List<ItemContainer> itemContainerList;

			private static DelegateBridge _c__Hotfix0_ctor;

			private static DelegateBridge __Hotfix0_SetInfo;

			private static DelegateBridge __Hotfix0_InitItems;

			private static DelegateBridge __Hotfix0_updateBtn;

			private static DelegateBridge __Hotfix0_SetItemContainer;

			private static DelegateBridge __Hotfix0_GetAward;

			public GirdItem()
			{
				// The list is created before the bridge check, so it exists even when a bridge
				// takes over the constructor.
				itemContainerList = new List<ItemContainer>();
				DelegateBridge _c__Hotfix0_ctor_bridge = _c__Hotfix0_ctor;
				if (_c__Hotfix0_ctor_bridge != null)
				{
					_c__Hotfix0_ctor_bridge.__Gen_Delegate_Imp13(this);
					return;
				}
			}

			/// <summary>
			/// Stores the row object first, because InitItems searches for its children under
			/// gameObject.
			/// </summary>
			public void SetInfo(GameObject go)
			{
				DelegateBridge _c__Hotfix0_SetInfo = __Hotfix0_SetInfo;
				if (_c__Hotfix0_SetInfo != null)
				{
					_c__Hotfix0_SetInfo.__Gen_Delegate_Imp21(this, go);
					return;
				}
				gameObject = go;
				InitItems();
			}

			private void InitItems()
			{
				DelegateBridge _c__Hotfix0_InitItems = __Hotfix0_InitItems;
				if (_c__Hotfix0_InitItems != null)
				{
					_c__Hotfix0_InitItems.__Gen_Delegate_Imp13(this);
					return;
				}
				desc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
				btn_get = NGUITools.FindInChild<Button>(gameObject, "btn_get");
				btn_get.InitView();
				btn_get.onClick = GetAward;
				ok = NGUITools.FindInChild<UISprite>(gameObject, "Ok");
				for (int i = 0; i < 4; i++)
				{
					GameObject item = NGUITools.FindChild(gameObject, "items/" + i);
				}
				updateBtn();
			}

			/// <summary>
			/// isGet selects between two states: when true, the get button and description hide and
			/// the Ok sprite shows. When false, the reverse. Here it is set to false, so the button
			/// and description show and Ok is hidden.
			/// </summary>
			public void updateBtn()
			{
				DelegateBridge _c__Hotfix0_updateBtn = __Hotfix0_updateBtn;
				if (_c__Hotfix0_updateBtn != null)
				{
					_c__Hotfix0_updateBtn.__Gen_Delegate_Imp13(this);
					return;
				}
				bool isGet = false;
				btn_get.SetActive(!isGet);
				NGUITools.SetActive(desc, !isGet);
				NGUITools.SetActive(ok, isGet);
			}

			/// <summary>
			/// AddMissingComponent reuses an ItemContainer already on go and adds one only when
			/// none exists. The container is then given the goods id, the count and its sprite, and
			/// is switched on.
			/// </summary>
			private void SetItemContainer(GameObject go, uint id, uint count)
			{
				DelegateBridge _c__Hotfix0_SetItemContainer = __Hotfix0_SetItemContainer;
				if (_c__Hotfix0_SetItemContainer != null)
				{
					_c__Hotfix0_SetItemContainer.__Gen_Delegate_Imp807(this, go, id, count);
					return;
				}
				go.SetActive(true);
				ItemContainer container = go.AddMissingComponent<ItemContainer>();
				container.initContainer();
				container.setGoods(id, 0u, true);
				container.setItemCount(count, true, false, null);
				container.updateGoodsSprite(true);
				container.SetActive(true);
				itemContainerList.Add(container);
			}

			private void GetAward(GameObject obj)
			{
				DelegateBridge _c__Hotfix0_GetAward = __Hotfix0_GetAward;
				if (_c__Hotfix0_GetAward != null)
				{
					_c__Hotfix0_GetAward.__Gen_Delegate_Imp21(this, obj);
					return;
				}
			}
		}
	}
}
