// Stand-in for NGUI: UIGrid and UITable lay out their active children in order (by name when sorted)
// and then call onReposition; NGUIMath measures widgets.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool sorted;
	public OnReposition onReposition;

	bool mReposition;

	public bool repositionNow { set { if (value) mReposition = true; } }

	void Start() { Reposition(); }

	void Update() { if (mReposition) Reposition(); }

	/// <summary>
	/// Children always fill rows first here; NGUI's grid can also fill columns first through its
	/// arrangement setting.
	/// </summary>
	public void Reposition()
	{
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in NGUIMath.ActiveChildren(transform, sorted))
		{
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (onReposition != null) onReposition();
	}
}

/// <summary>
/// Rows always stack downwards here; NGUI's table can also stack them upwards through its direction
/// setting.
/// </summary>
public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public OnReposition onReposition;

	bool mReposition;

	public bool repositionNow { set { if (value) mReposition = true; } }

	void Start() { Reposition(); }

	void Update() { if (mReposition) Reposition(); }

	// Children go left to right, a new row every `columns` (0: one row), each sized by its widgets.
	public void Reposition()
	{
		mReposition = false;
		float xOffset = 0f, yOffset = 0f, rowHeight = 0f;
		int x = 0;
		foreach (Transform t in NGUIMath.ActiveChildren(transform, sorted))
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
			Vector3 pos = t.localPosition;
			pos.x = xOffset - b.min.x + padding.x;
			pos.y = -yOffset - b.max.y - padding.y;
			t.localPosition = pos;
			xOffset += b.size.x + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, b.size.y + padding.y * 2f);
			if (++x >= columns && columns > 0)
			{
				x = 0;
				xOffset = 0f;
				yOffset += rowHeight;
				rowHeight = 0f;
			}
		}
		if (onReposition != null) onReposition();
	}
}

public static class NGUIMath
{
	// Bounds of the active widgets under content, in relativeTo's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			Vector2 po = PivotOffset(w.pivot);
			float x0 = -po.x * w.width, y0 = -po.y * w.height;
			Transform wt = w.transform;
			Vector3 a = relativeTo.InverseTransformPoint(wt.TransformPoint(x0, y0, 0f));
			Vector3 c = relativeTo.InverseTransformPoint(wt.TransformPoint(x0 + w.width, y0 + w.height, 0f));
			if (!any)
			{
				b = new Bounds(a, Vector3.zero);
				any = true;
			}
			else b.Encapsulate(a);
			b.Encapsulate(c);
		}
		return b;
	}

	static Vector2 PivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	internal static List<Transform> ActiveChildren(Transform t, bool byName)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) list.Add(child);
		}
		if (byName)
		{
			// insertion sort keeps children with equal names in their order
			for (int i = 1; i < list.Count; ++i)
			{
				Transform cur = list[i];
				int j = i - 1;
				for (; j >= 0 && string.CompareOrdinal(list[j].name, cur.name) > 0; --j)
					list[j + 1] = list[j];
				list[j + 1] = cur;
			}
		}
		return list;
	}
}
