// NGUI replacement (not the NGUI library): panels with their depth, alpha and clip region, the UI root and anchors, keeping state and drawing nothing.
using UnityEngine;

/// <summary>Only the clipping kinds of NGUI's draw calls; nothing is drawn.</summary>
public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip }
}

/// <summary>A group of widgets with a depth, an alpha and an optional clip region.</summary>
public class UIPanel : UIRect
{
	public enum RenderQueue { Automatic, StartAt }

	public delegate void OnClippingMoved(UIPanel panel);

	float mAlpha = 1f;
	int mDepth;
	Vector2 mClipOffset;

	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

	/// <summary>Clip rectangle: x and y its center, z and w its size, before clipOffset.</summary>
	public Vector4 baseClipRegion = Vector4.zero;

	public Vector2 clipSoftness = new Vector2(4f, 4f);
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
	public bool widgetsAreStatic;
	public bool anchorOffset;

	/// <summary>Called when clipOffset moves.</summary>
	public OnClippingMoved onClipMove;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	/// <summary>Older form of the clip region: the base region moved by clipOffset.</summary>
	public Vector4 clipRange
	{
		get { return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w); }
		set { baseClipRegion = new Vector4(value.x - mClipOffset.x, value.y - mClipOffset.y, value.z, value.w); }
	}

	/// <summary>Nothing is cached for drawing, so nothing needs rebuilding.</summary>
	public void Refresh() { }
}

/// <summary>Root of the UI: answers the pixel size adjustment for a screen height.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public float GetPixelSizeAdjustment(int height)
	{
		if (height <= 0) return 1f;
		return (float)manualHeight / height;
	}
}

/// <summary>Keeps an object on a side of the screen; kept as state only.</summary>
public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;
}
