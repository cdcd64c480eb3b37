/*
 * Shows one crystal exchange type entry: SetData stores the record, then fills an icon and two
 * labels, finding those child widgets only on first use.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;

internal class TypeItem : MonoBehaviour
{
	public com.game.data.SysExchangeCrystalTypeVo vo;
	private UISprite icon;
	private UILabel label1;
	private UILabel label2;

	private bool isInited = false;

	public TypeItem()
	{
	}

	private void Init()
	{
		if (isInited)
			return;
		isInited = true;
		icon = NGUITools.FindInChild<UISprite>(gameObject,"item/icon");
		label1 = NGUITools.FindInChild<UILabel>(gameObject,"select/label");
		label2 = NGUITools.FindInChild<UILabel>(gameObject,"bg/label");
		icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
	}

	private void UpdateView()
	{
		Init();
		// The icon value is turned into text to name a sprite in the shared atlas.
		icon.spriteName = vo.icon+"";
		// Both labels always show the same name.
		label1.text = label2.text = vo.name;
	}

	public void SetData(com.game.data.SysExchangeCrystalTypeVo vo)
	{
		this.vo=vo;
		UpdateView();
	}
}
