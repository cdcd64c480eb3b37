// Stand-in for NGUI: UIPanel keeps its alpha, depth and clipping values; UIDrawCall only lends its enums.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		TextureMask,
		SoftClip,
		ConstrainButDontClip,
	}

	public int renderQueue = 3000;
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	// x, y: centre; z, w: width and height of the clipped area.
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>
	/// This is always the clip height, even with clipping None; NGUI's panel gives the screen's
	/// height when it does not clip.
	/// </summary>
	public float height { get { return mClipRange.w; } }

	public Vector2 GetViewSize()
	{
		return new Vector2(mClipRange.z, mClipRange.w);
	}

	public Vector3[] worldCorners
	{
		get
		{
			float x0 = mClipOffset.x + mClipRange.x - 0.5f * mClipRange.z;
			float y0 = mClipOffset.y + mClipRange.y - 0.5f * mClipRange.w;
			float x1 = x0 + mClipRange.z;
			float y1 = y0 + mClipRange.w;
			Transform t = transform;
			return new Vector3[]
			{
				t.TransformPoint(x0, y0, 0f),
				t.TransformPoint(x0, y1, 0f),
				t.TransformPoint(x1, y1, 0f),
				t.TransformPoint(x1, y0, 0f),
			};
		}
	}
}
