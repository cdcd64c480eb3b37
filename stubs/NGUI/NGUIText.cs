// Stand-in for NGUI: NGUIText, text measuring by a plain estimate (one font size per character).
using UnityEngine;

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	internal static int fontSize = 16;
	public static float fontScale = 1f;

	/// <summary>
	/// Width is the longest line's length times fontSize and fontScale, and any bracketed text is
	/// dropped; NGUI measures the font's glyphs.
	/// </summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		string[] lines = StripSymbols(text).Split('\n');
		int longest = 0;
		foreach (string line in lines)
			longest = Mathf.Max(longest, line.Length);
		return new Vector2(longest * fontSize * fontScale, lines.Length * fontSize * fontScale);
	}

	public static string EscapeEmoji(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			if (char.IsSurrogate(text[i])) continue;
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	static string StripSymbols(string text)
	{
		if (text == null) return null;
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			if (text[i] == '[')
			{
				int end = text.IndexOf(']', i);
				if (end > i)
				{
					i = end;
					continue;
				}
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}
}
