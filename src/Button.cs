using UnityEngine;

/// <summary>
/// The game's clickable: a click runs the guide hooks and onClick (UIWidgetContainer), then
/// clickDelegate. Its look is the child sprites "background" and "highlight" and the child label
/// "label", where the layout has them.
/// </summary>
public class Button : UIWidgetContainer
{
	public enum ButtonType
	{
		None,
		Normal,
		Dragable,
		DragScrollView,
	}

	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public ClickDelegate clickDelegate;
	public VectorDelegate onDrag;
	public ButtonType buttonType = ButtonType.Normal;
	/// <summary>
	/// Clicks of this button are left out of the click statistics.
	/// </summary>
	public bool NotNotifyClickStatic;

	private bool _isEnabled = true;
	private UILabel _label;
	private UISprite _background;
	private UISprite _highLight;

	public UILabel label
	{
		get
		{
			if (_label == null)
			{
				_label = NGUITools.FindInChild<UILabel>(gameObject, "label");
			}
			return _label;
		}
	}

	public UISprite background
	{
		get
		{
			if (_background == null)
			{
				_background = NGUITools.FindInChild<UISprite>(gameObject, "background");
			}
			return _background;
		}
	}

	public UISprite highLight
	{
		get
		{
			if (_highLight == null)
			{
				_highLight = NGUITools.FindInChild<UISprite>(gameObject, "highlight");
			}
			return _highLight;
		}
	}

	/// <summary>
	/// A disabled button ignores clicks.
	/// </summary>
	public bool isEnabled
	{
		get { return _isEnabled; }
		set { _isEnabled = value; }
	}

	protected override void OnClick()
	{
		if (!_isEnabled)
		{
			return;
		}
		base.OnClick();
		if (clickDelegate != null)
		{
			clickDelegate();
		}
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (onDrag != null)
		{
			onDrag(gameObject, delta);
		}
	}

	/// <summary>
	/// Shows the highlight sprite instead of the background, or back.
	/// </summary>
	public void SetHighLightState(bool highLightOn)
	{
		if (background != null)
		{
			background.gameObject.SetActive(!highLightOn);
		}
		if (highLight != null)
		{
			highLight.gameObject.SetActive(highLightOn);
		}
	}

	public void setHighlightColor(Color color)
	{
		if (highLight != null)
		{
			highLight.color = color;
		}
	}
}
