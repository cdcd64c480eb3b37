// Stand-in for NGUI: sprites, textures and atlases, kept as names and values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	public enum FillDirection
	{
		Horizontal,
		Vertical,
		Radial90,
		Radial180,
		Radial360,
	}

	[SerializeField] protected float mFillAmount = 1f;

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Radial360;
	public bool invert;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	// A sprite of a layout has its atlas, as a prefab's sprite does: a blank one.
	[SerializeField] UIAtlas mAtlas = new UIAtlas();
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public override void MakePixelPerfect()
	{
		UISpriteData sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sp != null && sp.width > 0 && sp.height > 0)
			SetDimensions(sp.width, sp.height);
	}
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		if (mainTexture != null)
			SetDimensions(mainTexture.width, mainTexture.height);
	}
}

public class UISpriteData
{
	public string name;
	public int width;
	public int height;
	public int paddingBottom;
}

// The atlas holds no art here: any sprite name asked of it counts as present, with no size.
public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial = new Material((Shader)null);

	Dictionary<string, UISpriteData> mSprites = new Dictionary<string, UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		UISpriteData sp;
		if (!mSprites.TryGetValue(name, out sp))
		{
			sp = new UISpriteData();
			sp.name = name;
			mSprites[name] = sp;
		}
		return sp;
	}

	// The names the atlas knows: those asked of it so far.
	public List<string> GetListOfSprites()
	{
		return new List<string>(mSprites.Keys);
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix;
}
