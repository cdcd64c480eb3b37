/*
 * Shows the magic crystal exchange screen: a left list of exchange types built once from
 * ExchangeMode, and a right scrolling list of exchange rows for the selected type. Picking a type
 * draws cached rows, or clears the list and asks ExchangeControl for data. Later ExchangeMode
 * events redraw the whole list (code 1) or one row (code 2), and RoleMode fortune events refresh
 * the crystal count. The type field carries the selection between these steps, and fromBag lets a
 * close bring back the bag view that was hidden at open.
 */
using System.Collections.Generic;
using Com.Game.Module.Exchange;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.MagicCrystalExchange
{
	internal class ExchangeView : BaseView<ExchangeView>
	{
		public ExchangeView()
		{
			this.type = 1u;
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override string url
		{
			get
			{
				return "UI/MagicCrystalExchange/ExchangeView.assetbundle";
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
			{
				this.CloseView();
			};
			this.grid = this.FindInChild<UIGrid>("right/ScrollView/Grid");
			this.scrollView = this.FindInChild<UIScrollView>("right/ScrollView");
			this.magicCrystalNum = this.FindInChild<UILabel>("right/label");
			this.magicCrystalIcon = this.FindInChild<UISprite>("right/magicCrystal");
			this.magicCrystalIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			// The icon sprite name comes from the item table record's icon field, turned into
			// text.
			string spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(900004u).icon.ToString();
			this.magicCrystalIcon.spriteName = spriteName;
			// The type list is built once, here, and the toggle matching the current type is
			// selected.
			this.UpdateLeft();
		}

		public void OpenViewFromBag(uint type = 1u)
		{
			// The view opens first and then hides the bag's GameObject; fromBag records this so
			// HandleBeforeCloseView can show the bag again.
			this.OpenView(type);
			if (Singleton<GoodsView>.Instance.gameObject != null)
			{
				Singleton<GoodsView>.Instance.gameObject.SetActive(false);
			}
			this.fromBag = true;
		}

		public void OpenView(uint type = 1u)
		{
			// Stored before base.OpenView so the opening code already sees the requested type.
			this.type = type;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			this.UpdateNum();
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
			// The bag is restored only when the view was opened from it, and the flag is reset so
			// a later plain open leaves the bag alone.
			if (this.fromBag)
			{
				this.fromBag = false;
				if (Singleton<GoodsView>.Instance.gameObject != null)
				{
					Singleton<GoodsView>.Instance.gameObject.SetActive(true);
				}
			}
			Singleton<ExchangeMode>.Instance.ClearCache();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<ExchangeMode>.Instance.dataUpdated += this.DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated += this.DataUpdated;
			// CancelUpdateHandler removes these same three subscriptions, so the two lists must
			// stay in step.
			Singleton<ExchangeMode>.Instance.dataUpdatedWithParam += this.DataUpdateWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<ExchangeMode>.Instance.dataUpdated -= this.DataUpdated;
			Singleton<RoleMode>.Instance.dataUpdated -= this.DataUpdated;
			Singleton<ExchangeMode>.Instance.dataUpdatedWithParam -= this.DataUpdateWithParam;
		}

		private void DataUpdateWithParam(object sender, int code, object param)
		{
			// Only code 2 carries a single PDailyExchange as its parameter; any other code is
			// ignored.
			if (code != 2)
			{
				return;
			}
			this.UpdateItem((PDailyExchange)param);
		}

		private void UpdateItem(PDailyExchange data)
		{
			GameObject gridObject = base.FindChild("right/ScrollView/Grid");
			for (int i = 0; i < gridObject.transform.childCount; i++)
			{
				GameObject row = gridObject.transform.GetChild(i).gameObject;
				// UpdateRight keeps used rows at the front and deactivates the rest, so the first
				// inactive row ends the search; each active row whose id matches is redrawn.
				if (!row.activeSelf)
				{
					break;
				}
				ExchangeItem component = row.GetComponent<ExchangeItem>();
				if (component.vo.id == data.id)
				{
					component.SetData(data);
				}
			}
		}

		public override void DataUpdated(object sender, int code)
		{
			if (sender == Singleton<ExchangeMode>.Instance)
			{
				// Code 1 redraws the whole right list for the current type; other ExchangeMode
				// codes are ignored.
				if (code != 1)
				{
					return;
				}
				this.UpdateByType();
			}
			else if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
			{
				this.UpdateNum();
			}
		}

		private void UpdateNum()
		{
			this.magicCrystalNum.text = MeVo.instance.magicCrystal.ToString();
		}

		private void UpdateLeft()
		{
			List<SysExchangeCrystalTypeVo> exchangeTypes = Singleton<ExchangeMode>.Instance.GetExchangeTypes();
			GameObject template = base.FindChild("left/grid/0");
			// The TypeItem added to the template is copied into every row cloned from it.
			template.AddComponent<TypeItem>();
			GameObject gridObject = base.FindChild("left/grid");
			int childCount = gridObject.transform.childCount;
			// Existing children are reused by index and extra rows are cloned, e.g. 5 types over 3
			// children reuse rows 0 to 2 and clone rows named "3" and "4".
			for (int i = 0; i < exchangeTypes.Count; i++)
			{
				GameObject row = null;
				if (i < childCount)
				{
					row = gridObject.transform.GetChild(i).gameObject;
				}
				else
				{
					row = NGUITools.AddChild(gridObject, template);
					row.name = i.ToString();
				}
				NGUITools.FindInChild<UIToggle>(row, null).onStateChange = new UIToggle.OnStateChange(this.OnSelectType);
				row.SetActive(true);
				row.GetComponent<TypeItem>().SetData(exchangeTypes[i]);
				if (this.type == exchangeTypes[i].type)
				{
					NGUITools.FindInChild<UIToggle>(row, null).value = true;
				}
			}
			// Rows past the type count are hidden, not destroyed, so they can be reused.
			for (int j = exchangeTypes.Count; j < childCount; j++)
			{
				gridObject.transform.GetChild(j).gameObject.SetActive(false);
			}
			UIGrid leftGrid = this.FindInChild<UIGrid>("left/grid");
			UIScrollView leftScrollView = this.FindInChild<UIScrollView>("left");
			leftGrid.onReposition = new UIGrid.OnReposition(leftScrollView.ResetPosition);
			leftGrid.Reposition();
		}

		public void OnSelectType(bool state)
		{
			// Only a toggle turning on acts; UIToggle.current identifies which row fired.
			if (state)
			{
				TypeItem component = UIToggle.current.gameObject.GetComponent<TypeItem>();
				this.type = component.vo.type;
				List<PDailyExchange> exchangeInfo = Singleton<ExchangeMode>.Instance.GetExchangeInfo(this.type);
				// With nothing cached, the list is emptied at once and data is requested for the
				// type; a later code 1 update fills it through UpdateByType.
				if (exchangeInfo == null)
				{
					this.UpdateRight(null);
					Singleton<ExchangeControl>.Instance.request1((ushort)this.type);
				}
				else
				{
					this.UpdateRight(exchangeInfo);
				}
			}
		}

		private void UpdateByType()
		{
			List<PDailyExchange> exchangeInfo = Singleton<ExchangeMode>.Instance.GetExchangeInfo(this.type);
			// Does nothing while the cache has no list for the selected type.
			if (exchangeInfo != null)
			{
				this.UpdateRight(exchangeInfo);
			}
		}

		private void UpdateRight(List<PDailyExchange> list)
		{
			GameObject template = base.FindChild("right/ScrollView/Grid/0");
			template.AddComponent<ExchangeItem>();
			GameObject gridObject = base.FindChild("right/ScrollView/Grid");
			int childCount = gridObject.transform.childCount;
			// A null list gives zero rows, so every row is hidden; e.g. 2 items over 4 children
			// fill rows 0 and 1 and hide rows 2 and 3.
			int rowCount = (list != null) ? list.Count : 0;
			for (int i = 0; i < rowCount; i++)
			{
				GameObject row = null;
				if (i < childCount)
				{
					row = gridObject.transform.GetChild(i).gameObject;
				}
				else
				{
					row = NGUITools.AddChild(gridObject, template);
					row.name = i.ToString();
				}
				row.SetActive(true);
				row.GetComponent<ExchangeItem>().SetData(list[i]);
			}
			for (int j = rowCount; j < childCount; j++)
			{
				gridObject.transform.GetChild(j).gameObject.SetActive(false);
			}
			this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
			this.grid.Reposition();
		}

		public override void CloseView()
		{
			base.CloseView();
		}

		private UILabel magicCrystalNum;

		private UIScrollView scrollView;

		private UIGrid grid;

		private UISprite magicCrystalIcon;

		/// <summary>
		/// Selected exchange type, set by OpenView and OnSelectType and read whenever the right
		/// list is fetched or redrawn.
		/// </summary>
		private uint type;

		/// <summary>
		/// True only between OpenViewFromBag and the next close.
		/// </summary>
		private bool fromBag;
	}
}
