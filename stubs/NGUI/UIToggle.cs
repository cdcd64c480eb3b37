// Stand-in for NGUI: UIToggle keeps its state; toggles of one group (group != 0) turn each other off,
// and a change runs onChange and the project's onStateChange with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public delegate void OnStateChange(bool state);

	static List<UIToggle> list = new List<UIToggle>();

	public static UIToggle current;

	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnStateChange onStateChange;
	// The project's: a value the caller keeps with the toggle.
	public object parameter;

	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		if (activeSprite != null) activeSprite.alpha = startsActive ? 1f : 0f;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	protected override void OnClick()
	{
		if (enabled) value = !value;
		base.OnClick();
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;

		if (group != 0 && state)
		{
			for (int i = 0; i < list.Count; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb.group == group) cb.Set(false);
				if (list.Count != 0 && i < list.Count && list[i] == cb) ++i;
			}
		}

		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

		if (current == null)
		{
			UIToggle tog = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
				if (onStateChange != null) onStateChange(state);
			}
			finally
			{
				// a handler that throws leaves the other toggles working
				current = tog;
			}
		}
	}
}
