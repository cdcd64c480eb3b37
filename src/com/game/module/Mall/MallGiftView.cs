using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.Mall
{
	/// <summary>
	/// The give part of the buy window: the goods goes to the player whose role id is typed in
	/// (15_3); the reply is MallControl's Fun_15_3.
	/// </summary>
	public class MallGiftView
	{
		private GameObject gameObject;
		private UILabel labName;
		private UIInput inputRole;
		private PLimitGoods plGoods;
		private byte page;

		public MallGiftView(GameObject go)
		{
			gameObject = go;
			labName = NGUITools.FindInChild<UILabel>(go, "name");
			inputRole = NGUITools.FindInChild<UIInput>(go, "input");
			NGUITools.FindInChild<Button>(go, "btn_give").onClick = onGiveClick;
			NGUITools.FindInChild<Button>(go, "btn_close").onClick = delegate(GameObject obj) { CloseView(); };
			go.SetActive(false);
		}

		public void OpenView(PLimitGoods plGoods, byte page)
		{
			this.plGoods = plGoods;
			this.page = page;
			labName.text = plGoods.name;
			inputRole.value = string.Empty;
			gameObject.SetActive(true);
		}

		public void CloseView()
		{
			gameObject.SetActive(false);
		}

		private void onGiveClick(GameObject go)
		{
			ulong roleId;
			if (!ulong.TryParse(inputRole.value, out roleId))
			{
				return;
			}
			AppNet.gameNet.send(Module_15.write_15_3(page, plGoods.id, 1, roleId));
			CloseView();
		}
	}
}
