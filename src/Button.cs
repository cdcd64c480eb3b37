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

	/// <summary>
	/// Whatever the user of the button keeps with it.
	/// </summary>
	public object parameter;

	private bool _isEnabled = true;
	// The parts are kept as a prefab keeps them, so a clone of a button has its own copies.
	[SerializeField] private bool partsFound;
	[SerializeField] private UILabel _label;
	[SerializeField] private UISprite _background;
	[SerializeField] private UISprite _highLight;
	[SerializeField] private GameObject _disable;

	public UILabel label
	{
		get
		{
			FindParts();
			return _label;
		}
	}

	public UISprite background
	{
		get
		{
			FindParts();
			return _background;
		}
	}

	public UISprite highLight
	{
		get
		{
			FindParts();
			return _highLight;
		}
		set
		{
			FindParts();
			_highLight = value;
		}
	}

	/// <summary>
	/// The child shown while the button is disabled ("disable").
	/// </summary>
	public GameObject disable
	{
		get
		{
			FindParts();
			return _disable;
		}
	}

	/// <summary>
	/// Looks up the button's parts again, after its children changed.
	/// </summary>
	public void InitView()
	{
		_label = NGUITools.FindInChild<UILabel>(gameObject, "label");
		_background = NGUITools.FindInChild<UISprite>(gameObject, "background");
		_highLight = NGUITools.FindInChild<UISprite>(gameObject, "highlight");
		_disable = NGUITools.FindChild(gameObject, "disable");
		partsFound = true;
	}

	private void FindParts()
	{
		if (!partsFound)
		{
			InitView();
		}
	}

	/// <summary>
	/// A disabled button shows grey and ignores clicks, as one whose collider NGUITools turned off;
	/// one whose component the code turned off (enabled = false) ignores clicks too. Setting it turns
	/// the component with the collider.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return enabled && _isEnabled && (col == null || col.enabled);
		}
		set
		{
			_isEnabled = value;
			enabled = value;
			NGUITools.SetButtonEnabled(this, value);
		}
	}

	protected override void OnClick()
	{
		if (!isEnabled)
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
