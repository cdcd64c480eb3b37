// Stand-in for NGUI: UILabel keeps its text, font size, effect and layout values; nothing is drawn.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;

	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public int spacingX;
	public int maxLineCount;
	public bool supportEncoding = true;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public UIFont bitmapFont;
	public Object trueTypeFont;
	public Object ambigiousFont;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (overflowMethod == Overflow.ResizeFreely || overflowMethod == Overflow.ResizeHeight)
			{
				Vector2 size = printedSize;
				if (overflowMethod == Overflow.ResizeFreely) mWidth = Mathf.Max(2, Mathf.RoundToInt(size.x));
				mHeight = Mathf.Max(2, Mathf.RoundToInt(size.y));
			}
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	/// <summary>
	/// This gives the raw text; NGUI's processedText is the text after wrapping and any shrinking
	/// to fit.
	/// </summary>
	public string processedText { get { return mText; } }

	public Vector2 printedSize
	{
		get
		{
			NGUIText.fontSize = mFontSize;
			return NGUIText.CalculatePrintedSize(mText);
		}
	}

	// No glyph positions are kept: the first [url=...] of the text is the one under the point.
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		int start = mText.IndexOf("[url=");
		if (start < 0) return null;
		start += 5;
		int end = mText.IndexOf(']', start);
		return end < 0 ? null : mText.Substring(start, end - start);
	}
}
