// Stand-in for NGUI: UIProgressBar, UISlider and UIScrollBar keep a value in 0..1; a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;

	[SerializeField] UIWidget mBG;
	[SerializeField] float mValue = 1f;

	// Unset, the background is the widget on the bar's own object.
	public UIWidget backgroundWidget
	{
		get { return mBG != null ? mBG : GetComponent<UIWidget>(); }
		set { mBG = value; }
	}

	public float value
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			mValue = val;
			if (current == null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
}
