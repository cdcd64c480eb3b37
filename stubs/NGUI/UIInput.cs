// Stand-in for NGUI: UIInput keeps the typed value (shown on its label); Submit() runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] UILabel mLabel;
	string mValue = "";
	[SerializeField] string mDefaultText = "";
	bool mSelected;

	// Unset, the label is the first one under the input.
	public UILabel label
	{
		get
		{
			if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
			return mLabel;
		}
		set { mLabel = value; }
	}

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	public bool isSelected
	{
		get { return mSelected; }
		set
		{
			mSelected = value;
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string val = value ?? "";
			if (characterLimit > 0 && val.Length > characterLimit) val = val.Substring(0, characterLimit);
			if (mValue == val) return;
			mValue = val;
			UpdateLabel();
			UIInput prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	/// <summary>
	/// Runs onSubmit even while the object is inactive here; NGUI's Submit acts only on an active
	/// input.
	/// </summary>
	public void Submit()
	{
		UIInput prev = current;
		current = this;
		EventDelegate.Execute(onSubmit);
		current = prev;
	}

	void UpdateLabel()
	{
		UILabel lbl = label;
		if (lbl == null) return;
		lbl.text = mValue.Length == 0 && !mSelected ? mDefaultText : mValue;
	}
}

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			// No current popup is set during onChange here, unlike NGUI's UIPopupList.current.
			EventDelegate.Execute(onChange);
		}
	}
}
