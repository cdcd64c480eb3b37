// Stand-in for NGUI: UIWidgetContainer, the project's base of clickable widgets, with its delegates.
// A click (SendMessage "OnClick") tells UICamera, then runs the guide hooks around onClick.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public delegate void BoolDelegate(GameObject go, bool state);

	public delegate void GuideDelegate();

	public delegate void ClickDelegate();

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public BoolDelegate onHover;
	public GuideDelegate guideBeforeClickDelegate;
	public GuideDelegate guideAfterClickDelegate;

	protected virtual void OnClick()
	{
		UICamera.Clicked(gameObject);
		if (guideBeforeClickDelegate != null) guideBeforeClickDelegate();
		if (onClick != null) onClick(gameObject);
		if (guideAfterClickDelegate != null) guideAfterClickDelegate();
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (onPress != null) onPress(gameObject, isPressed);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (onHover != null) onHover(gameObject, isOver);
	}
}
