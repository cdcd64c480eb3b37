// Stand-in for NGUI: UIRect and UIWidget, the base of everything shown; they keep size, depth,
// colour and pivot, and draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	public Transform cachedTransform { get { return transform; } }

	public GameObject cachedGameObject { get { return gameObject; } }

	// The nearest UIRect above this one.
	public UIRect parent { get { return NGUITools.FindInParents<UIRect>(transform.parent); } }
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;
	[SerializeField] bool mIsGray;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	public bool autoResizeBoxCollider;
	public UIDrawCall drawCall;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = Mathf.Max(value, 2);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
				mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = Mathf.Max(value, 2);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
			if (autoResizeBoxCollider) ResizeCollider();
		}
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// The project's own addition: shows the widget greyed out.
	public bool IsGray
	{
		get { return mIsGray; }
		set { mIsGray = value; }
	}

	public void SetDimensions(int w, int h)
	{
		// Stores w and h as given, with no minimum of 2 and no aspect-ratio step; NGUI's
		// SetDimensions applies keepAspectRatio here too.
		mWidth = w;
		mHeight = h;
		if (autoResizeBoxCollider) ResizeCollider();
	}

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null) box.size = new Vector3(mWidth, mHeight, box.size.z);
	}

	/// <summary>
	/// Does nothing here; in NGUI it rounds the widget's position and size to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}
