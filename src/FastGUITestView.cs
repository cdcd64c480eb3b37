/*
 * Opens a test view on the middle layer from its asset bundle and looks up five child controls by
 * name. It wires one button to a handler that logs a message and closes the view's singleton
 * instance.
 */
using com.game.module.test;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class FastGUITestView : BaseView<FastGUITestView>
{
	private Button btn_hc;

	private UISlider sld_ls;

	private UIToggle ckb_nn;

	private UIInput inp_1;

	private Button btn_zlbb;

	public override string url
	{
		get
		{
			return "UI/FastGUITest/FastGUITestView.assetbundle";
		}
	}

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.MiddleLayer;
		}
	}

	public FastGUITestView()
	{
	}

	protected override void Init()
	{
		// initView must run first, since initClick reads btn_hc, which it assigns.
		initView();
		initClick();
		initTextLanguage();
	}

	private void initView()
	{
		btn_hc = this.FindInChild<Button>("btn_hc");
		sld_ls = this.FindInChild<UISlider>("sld_ls");
		ckb_nn = this.FindInChild<UIToggle>("ckb_nn");
		inp_1 = this.FindInChild<UIInput>("inp_1");
		btn_zlbb = this.FindInChild<Button>("btn_zlbb");
	}

	private void initClick()
	{
		// Only this button gets a handler.
		btn_hc.onClick = onzlbbClick;
	}

	private void initTextLanguage()
	{
	}

	private void onzlbbClick(GameObject go)
	{
		Debug.Log("dssssssssssssssssssssssssssssssssssssssssssssssssssssssss");
		Singleton<FastGUITestView>.Instance.CloseView();
	}
}
