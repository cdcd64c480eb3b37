/*
 * Fills one exchange row from a PDailyExchange: up to two cost items, the reward item, an optional
 * count label and an exchange button that sends the row's id to ExchangeControl. Child widgets are
 * looked up once, on the first SetData or UpdateView, and each SetData replaces vo and redraws the
 * whole row.
 */
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using Com.Game.Module.Exchange;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

internal class ExchangeItem : MonoBehaviour
{
	/// <summary>
	/// ExchangeView reads this to match rows to updated entries by id.
	/// </summary>
	public PDailyExchange vo;

	private ItemContainer item1;

	private ItemContainer item2;

	private ItemContainer targetItem;

	private Button btn;

	private UILabel label;

	private bool isInited;

	private void Init()
	{
		// The guard makes the lookups happen once per row even though both SetData and UpdateView
		// call Init.
		if (this.isInited)
		{
			return;
		}
		this.isInited = true;
		this.item1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "item1")).initContainer();
		this.item2 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "item2")).initContainer();
		this.targetItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "targetItem")).initContainer();
		this.btn = NGUITools.FindInChild<Button>(base.gameObject, "btn");
		this.label = NGUITools.FindInChild<UILabel>(base.gameObject, "label");
		this.btn.onClick = new UIWidgetContainer.VoidDelegate(this.OnExchange);
	}

	private void OnExchange(GameObject go)
	{
		// Sends this row's id, with 1 as the second argument.
		Singleton<ExchangeControl>.Instance.request2(this.vo.id, 1);
	}

	private void UpdateView()
	{
		this.Init();
		// Type 0 has no count text and an enabled button; other types raise the button to make
		// room for a count label, use one word template for type 1 and another for the rest, and
		// disable the button when the count is 0.
		if (this.vo.type == 0)
		{
			this.label.text = string.Empty;
			this.btn.transform.localPosition = new Vector3(192f, 0f, 0f);
			this.btn.isEnabled = true;
		}
		else
		{
			this.btn.transform.localPosition = new Vector3(192f, 8f, 0f);
			this.label.text = ((this.vo.type != 1) ? string.Format(LanguageManager.GetWord("ExchangeView_700"), this.vo.count) : string.Format(LanguageManager.GetWord("ExchangeView_600"), this.vo.count));
			this.btn.isEnabled = (this.vo.count != 0);
		}
		// With two or more costs the first goes in item1 and the second in item2; a single cost
		// hides item1 and uses item2, and costs past the second are not shown.
		if (this.vo.costList.Count > 1)
		{
			this.item1.SetActive(true);
			this.UpdateItem(this.item1, this.vo.costList[0]);
			this.UpdateItem(this.item2, this.vo.costList[1]);
		}
		else
		{
			this.item1.SetActive(false);
			this.UpdateItem(this.item2, this.vo.costList[0]);
		}
		this.UpdateItem(this.targetItem, this.vo.goodsId, this.vo.num, this.vo.bind);
	}

	private void UpdateItem(ItemContainer item, PGoodsSimple goods)
	{
		// Cost items are always drawn with bind 0.
		this.UpdateItem(item, goods.id, goods.count, 0);
	}

	private void UpdateItem(ItemContainer item, uint goodsId, uint num, byte bind = 0)
	{
		item.setItemCount(num, true, false, null);
		item.setGoods(goodsId, 0u, true);
		item.SetBind(bind);
		item.updateGoodsSprite(true);
	}

	public void SetData(PDailyExchange vo)
	{
		this.Init();
		this.vo = vo;
		this.UpdateView();
	}
}
