// NGUI replacement (not the NGUI library): rects, widgets and sprites with only the members the game calls; they keep their state and draw nothing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of widgets and panels: anchors, parent rect, alpha and the OnStart hook.</summary>
public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side of a rect anchored to a target transform.</summary>
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;

		/// <summary>Anchors this side to the parent's bottom edge plus localPos.</summary>
		public void SetVertical(Transform parent, float localPos)
		{
			target = parent;
			absolute = Mathf.RoundToInt(localPos);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();

	bool mStarted;

	public abstract float alpha { get; set; }

	/// <summary>The closest rect above this one in the hierarchy.</summary>
	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			return t != null ? NGUITools.FindInParents<UIRect>(t) : null;
		}
	}

	protected virtual void Start()
	{
		if (mStarted) return;
		mStarted = true;
		OnStart();
	}

	protected virtual void OnStart() { }
}

/// <summary>A rectangle of width x height around its pivot, with color, alpha and depth.</summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth;
	protected Material mMat;
	protected Texture mTex;
	protected Shader mShader;

	/// <summary>When set, a BoxCollider on the same object follows the widget's size.</summary>
	public bool autoResizeBoxCollider;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public virtual Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot == value) return; mPivot = value; ResizeCollider(); }
	}

	public int width { get { UpdateSize(); return mWidth; } set { SetDimensions(value, height); } }
	public int height { get { UpdateSize(); return mHeight; } set { SetDimensions(width, value); } }

	/// <summary>Lets a widget whose size follows its content (a label) bring the size up to date.</summary>
	protected virtual void UpdateSize() { }

	public virtual void SetDimensions(int w, int h)
	{
		if (mWidth == w && mHeight == h) return;
		mWidth = w;
		mHeight = h;
		OnResize();
		ResizeCollider();
	}

	/// <summary>Three-value form of the game's own NGUI: width and height, the third value unused.</summary>
	public void SetDimensions(float w, float h, float z)
	{
		SetDimensions(Mathf.RoundToInt(w), Mathf.RoundToInt(h));
	}

	protected virtual void OnResize() { }

	/// <summary>Fraction of the size that lies left of and below the pivot (0..1 each).</summary>
	protected Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(pivot); } }

	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Left, bottom, right and top edges in local coordinates.</summary>
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * width, y0 = -po.y * height;
			return new Vector4(x0, y0, x0 + width, y0 + height);
		}
	}

	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public virtual Texture mainTexture { get { return mTex; } set { mTex = value; } }
	public virtual Shader shader { get { return mShader; } set { mShader = value; } }

	/// <summary>Rounds the position and resets the x and y scale to 1.</summary>
	public virtual void MakePixelPerfect()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		Vector3 ls = t.localScale;
		t.localScale = new Vector3(ls.x < 0f ? -1f : 1f, ls.y < 0f ? -1f : 1f, 1f);
	}

	protected void ResizeCollider()
	{
		if (!autoResizeBoxCollider) return;
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector4 d = drawingDimensions;
		box.center = new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f, box.center.z);
		box.size = new Vector3(d.z - d.x, d.w - d.y, box.size.z);
	}
}

/// <summary>What a sprite and a texture share: draw type and fill.</summary>
public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	protected Type mType = Type.Simple;
	protected FillDirection mFillDirection = FillDirection.Radial360;
	protected float mFillAmount = 1f;
	protected bool mInvert;

	public virtual Type type { get { return mType; } set { mType = value; } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public bool invert { get { return mInvert; } set { mInvert = value; } }
}

/// <summary>A sprite of an atlas, found by name.</summary>
public class UISprite : UIBasicSprite
{
	protected UIAtlas mAtlas;
	protected string mSpriteName;
	protected UISpriteData mSprite;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas == value) return; mAtlas = value; mSprite = null; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName == value) return; mSpriteName = value; mSprite = null; }
	}

	/// <summary>The atlas entry of spriteName, or null.</summary>
	public UISpriteData GetAtlasSprite()
	{
		if (mSprite == null && mAtlas != null && !string.IsNullOrEmpty(mSpriteName))
			mSprite = mAtlas.GetSprite(mSpriteName);
		return mSprite;
	}

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : mMat; }
		set { mMat = value; }
	}

	public override Texture mainTexture
	{
		get { return mAtlas != null ? mAtlas.texture : mTex; }
		set { mTex = value; }
	}

	/// <summary>Sizes the sprite to its atlas pixels (a sliced sprite with borders keeps its size).</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		if (type == Type.Simple || type == Type.Filled || !sp.hasBorder)
			SetDimensions(sp.width, sp.height);
	}
}

/// <summary>Older NGUI name of a sliced sprite.</summary>
public class UISlicedSprite : UISprite
{
	public UISlicedSprite() { mType = Type.Sliced; }
}

/// <summary>Older NGUI name of a filled sprite.</summary>
public class UIFilledSprite : UISprite
{
	public UIFilledSprite() { mType = Type.Filled; }
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIBasicSprite
{
	/// <summary>Sizes the widget to its texture.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null) SetDimensions(tex.width, tex.height);
	}
}

/// <summary>One sprite of an atlas: its size and borders in pixels.</summary>
public class UISpriteData
{
	public string name = "Sprite";
	public int width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;

	public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }
}

/// <summary>
/// A sprite atlas. GetSprite answers from spriteList; an atlas that was given no sprites (the blank
/// placeholder an asset bundle hands out) holds every name it is asked for, as a sprite of no size.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	Texture mTex;
	bool mTexSet;
	Material mMat;
	readonly List<UISpriteData> mAsked = new List<UISpriteData>();

	/// <summary>The atlas texture; an atlas that was given none has a blank one of its name.</summary>
	public Texture texture
	{
		get
		{
			if (!mTexSet)
			{
				mTexSet = true;
				mTex = new Texture2D(0, 0);
				mTex.name = name;
			}
			return mTex;
		}
		set { mTexSet = true; mTex = value; }
	}

	public Material spriteMaterial
	{
		get
		{
			if (mMat == null)
			{
				mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
				mMat.mainTexture = texture;
			}
			return mMat;
		}
		set { mMat = value; }
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		UISpriteData sp = Find(spriteList, name);
		if (sp != null || spriteList.Count > 0) return sp;
		sp = Find(mAsked, name);
		if (sp == null)
		{
			sp = new UISpriteData();
			sp.name = name;
			mAsked.Add(sp);
		}
		return sp;
	}

	static UISpriteData Find(List<UISpriteData> list, string name)
	{
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].name == name) return list[i];
		return null;
	}
}

/// <summary>A font as state: its material and its dynamic font (a blank one of its name if it was given none).</summary>
public class UIFont : MonoBehaviour
{
	public Material material;
	Font mFont;
	bool mFontSet;

	public Font dynamicFont
	{
		get
		{
			if (!mFontSet)
			{
				mFontSet = true;
				mFont = new Font();
				mFont.name = name;
			}
			return mFont;
		}
		set { mFontSet = true; mFont = value; }
	}
}
