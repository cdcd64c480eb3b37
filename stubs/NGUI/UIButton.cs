// Stand-in for NGUI: UIButtonColor and UIButton; a click runs the button's onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public Color defaultColor = Color.white;
}

public class UIButton : UIButtonColor
{
	public new List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	protected override void OnClick()
	{
		if (!isEnabled) return;
		EventDelegate.Execute(onClick);
		base.OnClick();
	}
}
