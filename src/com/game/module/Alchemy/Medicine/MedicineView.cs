/*
 * Shows the medicine panel: a left list with one entry per MedicineMode.medicineInfos record, and
 * a right grid of the owned goods for the selected type, merged by goods id. It rebuilds
 * everything whenever MedicineMode or GoodsMode raise a matching update. Both lists are pools of
 * cloned templates that grow when needed and are reused. selectType is shared by the click
 * handlers, the absorb and purification buttons and the right grid, and 0 means none chosen.
 * Update polls the two red-dot sprites at most every 0.3 seconds.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Rules;
using UnityEngine;
using XLua;

namespace com.game.module.Alchemy.Medicine
{
	public class MedicineView : BaseView<MedicineView>
	{
		private System.Collections.Generic.List<MedicineLeftItem> medicineList;
		private System.Collections.Generic.List<MedicineItemInfo> goodList1;
		private byte selectType;
		public Button btn_absorb;
		public Button btn_purification;
		public UILabel lab_absorb;
		private UILabel lab_noneTip;
		private UILabel lab_fightValue;
		private GameObject medicineItemLeft;
		private UIGrid medicineItemGridLeft;
		private UIScrollView medicineItemScrollView;
		private GameObject medicineItem;
		private System.Collections.Generic.List<MedicineRightItem> itemList;
		private UIGrid medicineItemGrid;
		private UIWidgetContainer rules;
		private UISprite hhhd_Pur;
		private UISprite hhhd_lianhua;
		private float nextShowTipsTime;

		public MedicineView() : base()
		{
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			// Both red-dot sprites start hidden, and Update turns them on later.
			this.hhhd_Pur = base.FindInChild<UISprite>("right/btn_purification/hhhd");
			NGUITools.SetActive(this.hhhd_Pur.gameObject, false);
			this.hhhd_lianhua = base.FindInChild<UISprite>("right/btn_absorb/hhhd");
			NGUITools.SetActive(this.hhhd_lianhua.gameObject, false);
			this.rules = base.FindInChild<UIWidgetContainer>("rule");
			this.rules.onClick = delegate(GameObject go)
			{
				RulesView.instance.ShowWindow(221, null);
			};
			// The left and right templates are hidden so they serve only as sources for
			// NGUITools.AddChild clones.
			this.medicineItemLeft = this.FindChild("left/content/grid/icon1");
			this.medicineItemLeft.SetActive(false);
			this.medicineItemScrollView = base.FindInChild<UIScrollView>("left/content");
			this.medicineItemGridLeft = base.FindInChild<UIGrid>("left/content/grid");
			// Each grid reposition resets its scroll view, so a rebuilt list is shown from its
			// start.
			this.medicineItemGridLeft.onReposition += new UIGrid.OnReposition(this.medicineItemScrollView.ResetPosition);
			this.btn_absorb = base.FindInChild<Button>("right/btn_absorb");
			this.btn_purification = base.FindInChild<Button>("right/btn_purification");
			this.lab_absorb = base.FindInChild<UILabel>("right/btn_absorb/label");
			this.lab_noneTip = base.FindInChild<UILabel>("right/noneTip");
			this.lab_fightValue = base.FindInChild<UILabel>("right/txt1");
			this.btn_absorb.onClick = new UIWidgetContainer.VoidDelegate(this.AbsorbOnClick);
			this.medicineItem = NGUITools.FindChild(this.gameObject, "right/content/grid/item1");
			this.medicineItem.SetActive(false);
			UIScrollView rightScrollView = base.FindInChild<UIScrollView>("right/content");
			this.medicineItemGrid = base.FindInChild<UIGrid>("right/content/grid");
			this.medicineItemGrid.onReposition += new UIGrid.OnReposition(rightScrollView.ResetPosition);
			// The purification subview is bound to a child object of this view and closed straight
			// away, so it opens only on request.
			Singleton<MedicinePurificationView>.Instance.gameObject = this.FindChild("MedicinePurificationView");
			Singleton<MedicinePurificationView>.Instance.CloseView();
			this.btn_purification.onClick = delegate(GameObject e)
			{
				Singleton<MedicinePurificationView>.Instance.OpenViewBySelectType(this.selectType);
			};
		}

		public override void Update()
		{
			// Throttles the red-dot checks to one pass per 0.3 seconds instead of one per frame.
			if (UnityEngine.Time.time > this.nextShowTipsTime)
			{
				this.nextShowTipsTime = UnityEngine.Time.time + 0.3f;
				NGUITools.SetActive(this.hhhd_Pur, Singleton<MedicineMode>.Instance.isShowHHHDPur);
				// The absorb dot needs the mode's tip flag and also a label text equal to the
				// MedicineView_700 word, which SetAbsorbItemInfo sets only when goods of the
				// selected type exist.
				NGUITools.SetActive(this.hhhd_lianhua, Singleton<MedicineMode>.Instance._ShowTips && this.lab_absorb.text == LanguageManager.GetWord("MedicineView_700"));
			}
		}

		protected override void HandleBeforeCloseView()
		{
			Singleton<MedicinePurificationView>.Instance.CloseView();
		}

		/// <summary>
		/// Must stay paired with CancelUpdateHandler, which removes the same two handlers.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<MedicineMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateMedicineInfoHander);
			Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateMedicineInfoHander);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MedicineMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateMedicineInfoHander);
			Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateMedicineInfoHander);
		}

		private void UpdateMedicineInfoHander(object sender, int code)
		{
			// GoodsMode updates count only for UPDATE_GOODS, while both list and single-medicine
			// codes from MedicineMode lead to the same full refresh.
			if (sender == Singleton<Com.Game.Module.Role.GoodsMode>.Instance)
			{
				if (code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS)
				{
					this.UpdateAll();
				}
			}
			else if (sender == Singleton<MedicineMode>.Instance)
			{
				if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_LIST)
				{
					this.UpdateAll();
				}
				if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE)
				{
					this.UpdateAll();
				}
			}
		}

		public void setSelectedType(byte selectType)
		{
			this.selectType = selectType;
		}

		private void AddItemLeft()
		{
			MedicineLeftItem medicineLeftItem = new MedicineLeftItem();
			GameObject gameObject = NGUITools.AddChild(this.medicineItemGridLeft.gameObject, this.medicineItemLeft.gameObject);
			Button component = gameObject.GetComponent<Button>();
			component.onClick = new UIWidgetContainer.VoidDelegate(this.LeftItemOnClick);
			medicineLeftItem.Init(gameObject);
			this.medicineList.Add(medicineLeftItem);
		}

		private void UpdateAll()
		{
			this.UpdateFightPoint();
			System.Collections.Generic.List<PCustomDataType.PMedicine> medicineInfos = Singleton<MedicineMode>.Instance.medicineInfos;
			// On the first call one left item is made per record, so oldCount then equals the
			// record count and the growth loop below adds nothing.
			if (this.medicineList == null)
			{
				this.medicineList = new System.Collections.Generic.List<MedicineLeftItem>(medicineInfos.Count);
				for (byte i = 0; i < medicineInfos.Count; i += 1)
				{
					this.AddItemLeft();
				}
			}
			int oldCount = this.medicineList.Count;
			// The pool only grows. If the records shrink, the extra items receive null, for
			// example 5 items and 3 records leave items 3 and 4 with null.
			if (oldCount < medicineInfos.Count)
			{
				for (byte i = 0; i < medicineInfos.Count - oldCount; i += 1)
				{
					this.AddItemLeft();
				}
			}
			int index = 0;
			foreach (MedicineLeftItem item in this.medicineList)
			{
				item.SetMedicineInfo((index < medicineInfos.Count) ? medicineInfos[index] : null);
				index++;
			}
			if (medicineInfos.Count > 0)
			{
				// With no type chosen yet, the first record's type becomes the selection.
				if (this.selectType == 0)
				{
					this.selectType = medicineInfos[0].type;
				}
				this.SetLeftSelectItem();
			}
			this.medicineItemGridLeft.Reposition();
			// A pending updateCallback runs once after the refresh and is then cleared, so it will
			// not run again.
			if (this.updateCallback != null)
			{
				this.updateCallback();
				this.updateCallback = null;
			}
		}

		private void UpdateOne()
		{
			this.UpdateFightPoint();
			PCustomDataType.PMedicine oldMedicine = Singleton<MedicineMode>.Instance.oldMedicine;
			// Reads the mode's previous snapshot and the current record of the same type, then
			// compares their index-1 values.
			PCustomDataType.PMedicine medicineByType = Singleton<MedicineMode>.Instance.GetMedicineByType(oldMedicine.type);
			byte type = oldMedicine.type;
			int medicineValueByIndex = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(oldMedicine.lvl, type, 0);
			int medicineValueByIndex2 = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(oldMedicine.lvl, type, 1);
			int medicineValueByIndex3 = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(medicineByType.lvl, type, 1);
			MedicineLeftItem medicineLeftItem = null;
			int i = 0;
			while (i < this.medicineList.Count)
			{
				// Looks up the left item by type, then reads medicineInfos at that same index,
				// which relies on the two lists being in the order UpdateAll gave them.
				if (this.medicineList[i].GetType() == type)
				{
					medicineLeftItem = this.medicineList[i];
					break;
				}
				i++;
			}
			if (medicineLeftItem != null)
			{
				medicineLeftItem.SetMedicineInfo(Singleton<MedicineMode>.Instance.medicineInfos[i]);
				// Only a gain is shown. For example, 100 before and 130 after shows "+30", while
				// no change shows nothing.
				if (medicineValueByIndex3 - medicineValueByIndex2 > 0)
				{
					medicineLeftItem.showAttrAdd("+" + (medicineValueByIndex3 - medicineValueByIndex2));
				}
			}
			this.SetAbsorbItemInfo();
		}

		private void UpdateFightPoint()
		{
			this.lab_fightValue.text = LanguageManager.GetWord("MedicineView_100") + Singleton<MedicineMode>.Instance.totalFightValue;
		}

		public void AbsorbOnClick(GameObject go)
		{
			// Does nothing until a type is selected. With no goods of that type it opens the
			// get-goods guide instead of upgrading.
			if (this.selectType > 0)
			{
				if (this.goodList1.Count == 0)
				{
					Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(5u, true);
					return;
				}
				this.UpgradeMedicine();
			}
		}

		public void UpgradeMedicine()
		{
			Singleton<MedicineControl>.Instance.medicineOnekeyUpgrade();
			// After the upgrade request is sent, the waiting overlay is opened with a delay and
			// given the absorb button.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[]
			{
				this.btn_absorb
			});
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			this.UpdateAll();
			// isOpenPur is a one-shot request: it is cleared here so the purification subview
			// opens only on this opening.
			if (Singleton<MedicineMode>.Instance.isOpenPur)
			{
				Singleton<MedicineMode>.Instance.isOpenPur = false;
				Singleton<MedicinePurificationView>.Instance.OpenView();
			}
		}

		private void SetLeftSelectItem()
		{
			foreach (MedicineLeftItem item in this.medicineList)
			{
				item.SetItemSelect(this.selectType);
			}
			this.SetAbsorbItemInfo();
		}

		private void LeftItemOnClick(GameObject go)
		{
			foreach (MedicineLeftItem item in this.medicineList)
			{
				// Matches the clicked object to its left item. If none matches, selectType stays
				// unchanged and the selection is only redrawn.
				if (item.leftItemGameObejct == go)
				{
					this.selectType = item.GetType();
					break;
				}
			}
			this.SetLeftSelectItem();
		}

		private void SetAbsorbItemInfo()
		{
			System.Collections.Generic.List<PCustomDataType.PGoods> pGoodsByTypeNew = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByTypeNew(Com.Game.Module.Role.GoodsMode.GoodsType.Medicine, this.selectType);
			this.goodList1 = this.GetMedicineItems(pGoodsByTypeNew);
			// The absorb label text depends on whether goods exist, and the Update red-dot check
			// compares against that same text.
			if (this.goodList1.Count > 0)
			{
				NGUITools.SetActive(this.lab_noneTip, false);
				this.lab_absorb.text = LanguageManager.GetWord("MedicineView_700");
			}
			else
			{
				NGUITools.SetActive(this.lab_noneTip, true);
				this.lab_absorb.text = LanguageManager.GetWord("MedicineView_800");
			}
			int count = this.goodList1.Count;
			if (this.itemList == null)
			{
				this.itemList = new System.Collections.Generic.List<MedicineRightItem>();
			}
			// All pooled right items are hidden first, then the first count items are filled and
			// shown, growing the pool as needed. For example, with 4 pooled items and 2 goods,
			// items 0 and 1 are shown and items 2 and 3 stay hidden.
			for (int i = 0; i < this.itemList.Count; i++)
			{
				this.itemList[i].gameObejct.SetActive(false);
			}
			for (int i = 0; i < count; i++)
			{
				if (i >= this.itemList.Count)
				{
					GameObject gameObject = NGUITools.AddChild(this.medicineItemGrid.gameObject, this.medicineItem.gameObject);
					MedicineRightItem medicineRightItem = new MedicineRightItem();
					medicineRightItem.Init(gameObject);
					this.itemList.Add(medicineRightItem);
				}
				this.itemList[i].SetItemInfo(this.goodList1[i]);
				this.itemList[i].gameObejct.SetActive(true);
			}
			this.medicineItemGrid.Reposition();
		}

		/// <summary>
		/// Returns the left item button for the type, in on-screen order, or null when no item has
		/// that type.
		/// </summary>
		public Button CheckGuideButton(byte type)
		{
			System.Collections.Generic.List<MedicineLeftItem> list = this.SetViewPos(type);
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].GetType() == type)
				{
					return list[i].btnObj;
				}
			}
			return null;
		}

		private System.Collections.Generic.List<MedicineLeftItem> SetViewPos(byte type)
		{
			// With 4 or fewer items the original list is returned and the scroll view is not
			// moved.
			if (this.medicineList.Count <= 4)
			{
				return this.medicineList;
			}
			System.Collections.Generic.List<MedicineLeftItem> list = new System.Collections.Generic.List<MedicineLeftItem>();
			for (int i = 0; i < this.medicineList.Count; i++)
			{
				list.Add(this.medicineList[i]);
			}
			// Sorting a copy by world height puts the items in top-to-bottom screen order without
			// reordering medicineList.
			list.Sort(new Comparison<MedicineLeftItem>(this.CompareByPosYFunc));
			int index = 0;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].GetType() == type)
				{
					index = i;
					break;
				}
			}
			// An item at sorted position 4 or later scrolls the list to the fixed offset, and any
			// other item scrolls it to the top. If the type is not found, index stays 0 and the
			// list scrolls to the top.
			if (index >= 4)
			{
				this.medicineItemScrollView.MoveAbsolute(new UnityEngine.Vector3(0f, 1.36f, 0f));
			}
			else
			{
				this.medicineItemScrollView.MoveAbsolute(new UnityEngine.Vector3(0f, 0f, 0f));
			}
			return list;
		}

		/// <summary>
		/// Sorts higher y first, and items at equal height keep a 0 result.
		/// </summary>
		public int CompareByPosYFunc(MedicineLeftItem left, MedicineLeftItem right)
		{
			if (left.leftItemGameObejct.transform.position.y > right.leftItemGameObejct.transform.position.y)
			{
				return -1;
			}
			if (left.leftItemGameObejct.transform.position.y < right.leftItemGameObejct.transform.position.y)
			{
				return 1;
			}
			return 0;
		}

		public System.Collections.Generic.List<MedicineItemInfo> GetMedicineItems(System.Collections.Generic.List<PCustomDataType.PGoods> goodsList)
		{
			System.Collections.Generic.List<MedicineItemInfo> list = new System.Collections.Generic.List<MedicineItemInfo>();
			// Merges stacks by goods id: two stacks of the same id with counts 3 and 5 give one
			// entry of 8. Name and exp are read from the item config only when an id is first
			// seen.
			foreach (PCustomDataType.PGoods goods in goodsList)
			{
				bool found = false;
				foreach (MedicineItemInfo info in list)
				{
					if (info.goodsId == goods.goodsId)
					{
						info.count += goods.count;
						found = true;
						break;
					}
				}
				if (!found)
				{
					SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
					MedicineItemInfo medicineItemInfo = new MedicineItemInfo();
					medicineItemInfo.count = goods.count;
					medicineItemInfo.goodsId = goods.goodsId;
					medicineItemInfo.name = goodsVo.name;
					medicineItemInfo.exp = goodsVo.other;
					list.Add(medicineItemInfo);
				}
			}
			return list;
		}
	}
}
