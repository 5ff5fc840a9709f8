// NGUI replacement (not the NGUI library): grids, scroll views and springs; they lay out and move their content by plain arithmetic on the transforms, drawing nothing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in cells, maxPerLine to a line.</summary>
public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public OnReposition onReposition;

	bool mReposition;
	bool mInitDone;

	/// <summary>Asks for a Reposition on the next Update.</summary>
	public bool repositionNow
	{
		set
		{
			if (!value) return;
			mReposition = true;
			enabled = true;
		}
	}

	protected virtual void Init() { mInitDone = true; }

	protected virtual void Start()
	{
		if (!mInitDone) Init();
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>Puts every (active) child in its cell: x grows to the right, y downward, moved by the pivot.</summary>
	public virtual void Reposition()
	{
		if (!mInitDone) Init();
		mReposition = false;
		List<Transform> children = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
		}
		if (sorting == Sorting.Alphabetic) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0, y = 0, maxX = 0, maxY = 0;
		Vector3[] pos = new Vector3[children.Count];
		for (int i = 0; i < children.Count; i++)
		{
			float z = children[i].localPosition.z;
			pos[i] = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			maxX = Mathf.Max(maxX, arrangement == Arrangement.Horizontal ? x : y);
			maxY = Mathf.Max(maxY, arrangement == Arrangement.Horizontal ? y : x);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
		float fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(pos[i].x - fx, pos[i].y - fy, pos[i].z);
		if (onReposition != null) onReposition();
	}
}

/// <summary>
/// Moves the content of a clipped panel when dragged: the panel's transform moves by the drag and
/// its clipOffset back, so the clip region stays put. Released, it springs back within bounds.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

	public delegate void OnDragFinished();
	public delegate void OnDragStart();

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public OnDragFinished onDragFinished;
	public OnDragStart onDragStart;

	/// <summary>How much of a drag goes to each axis.</summary>
	protected Vector3 mScale = new Vector3(1f, 0f, 0f);

	bool mPressed;

	public Movement movement
	{
		get
		{
			if (mScale.x == 1f && mScale.y == 0f) return Movement.Horizontal;
			if (mScale.x == 0f && mScale.y == 1f) return Movement.Vertical;
			return Movement.Custom;
		}
		set
		{
			if (value == Movement.Horizontal) mScale = new Vector3(1f, 0f, 0f);
			else if (value == Movement.Vertical) mScale = new Vector3(0f, 1f, 0f);
		}
	}

	internal UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>Bounds of the content's widgets in the panel's space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	/// <summary>The visible rectangle in the panel's space: center and size.</summary>
	Vector4 ViewRect()
	{
		UIPanel p = panel;
		if (p == null || p.clipping == UIDrawCall.Clipping.None) return new Vector4(0f, 0f, Screen.width, Screen.height);
		return p.clipRange;
	}

	/// <summary>Whether the content is larger than the view along a moving axis.</summary>
	bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			Bounds b = bounds;
			Vector4 v = ViewRect();
			return (mScale.x != 0f && b.size.x > v.z) || (mScale.y != 0f && b.size.y > v.w);
		}
	}

	/// <summary>Moves the content by a panel-space offset.</summary>
	void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
		UpdateScrollbars(false);
	}

	public void Press(bool pressed)
	{
		if (!enabled) return;
		if (pressed)
		{
			if (!shouldMove) return;
			mPressed = true;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
			if (onDragStart != null) onDragStart();
		}
		else if (mPressed)
		{
			mPressed = false;
			if (restrictWithinPanel && dragEffect == DragEffect.MomentumAndSpring) RestrictWithinBounds(dragEffect == DragEffect.None);
			if (onDragFinished != null) onDragFinished();
		}
	}

	public void Drag(Vector2 delta)
	{
		if (!enabled || !mPressed) return;
		MoveRelative(Vector3.Scale(new Vector3(delta.x, delta.y, 0f), mScale));
		if (restrictWithinPanel && dragEffect != DragEffect.MomentumAndSpring) RestrictWithinBounds(true);
	}

	/// <summary>The offset that brings the content back inside the view (or the view inside a larger content).</summary>
	Vector3 ConstrainOffset()
	{
		Bounds b = bounds;
		Vector4 v = ViewRect();
		return new Vector3(
			mScale.x != 0f ? AxisOffset(b.min.x, b.max.x, v.x - v.z * 0.5f, v.x + v.z * 0.5f) : 0f,
			mScale.y != 0f ? AxisOffset(b.min.y, b.max.y, v.y - v.w * 0.5f, v.y + v.w * 0.5f) : 0f, 0f);
	}

	/// <summary>Content smaller than the view starts at the view's top or left edge; a larger one leaves no gap.</summary>
	static float AxisOffset(float cMin, float cMax, float vMin, float vMax)
	{
		if (cMax - cMin <= vMax - vMin)
		{
			if (cMin < vMin) return vMin - cMin;
			if (cMax > vMax) return vMax - cMax;
			return 0f;
		}
		if (cMin > vMin) return vMin - cMin;
		if (cMax < vMax) return vMax - cMax;
		return 0f;
	}

	/// <summary>Brings the content back within the view, at once or by a spring. False if it was within.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Vector3 offset = ConstrainOffset();
		if (offset.sqrMagnitude <= 0.01f) return false;
		if (instant)
		{
			MoveRelative(offset);
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
		}
		else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		return true;
	}

	/// <summary>Sets the scroll bars to the view's place in the content and the visible part of it.</summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		Bounds b = bounds;
		Vector4 v = ViewRect();
		if (horizontalScrollBar != null) SetBar(horizontalScrollBar, b.min.x, b.max.x, v.x - v.z * 0.5f, v.x + v.z * 0.5f, false);
		if (verticalScrollBar != null) SetBar(verticalScrollBar, b.min.y, b.max.y, v.y - v.w * 0.5f, v.y + v.w * 0.5f, true);
	}

	static void SetBar(UIProgressBar bar, float cMin, float cMax, float vMin, float vMax, bool fromTop)
	{
		float content = cMax - cMin, view = vMax - vMin, hidden = content - view;
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = content > 0f ? Mathf.Clamp01(view / content) : 1f;
		if (hidden <= 0f) return;
		bar.value = fromTop ? (cMax - vMax) / hidden : (vMin - cMin) / hidden;
	}

	/// <summary>Moves the content back to its start: top-left inside the view.</summary>
	public void ResetPosition()
	{
		Bounds b = bounds;
		Vector4 v = ViewRect();
		Vector3 offset = new Vector3(
			mScale.x != 0f ? (v.x - v.z * 0.5f) - b.min.x : 0f,
			mScale.y != 0f ? (v.y + v.w * 0.5f) - b.max.y : 0f, 0f);
		if (b.size.sqrMagnitude > 0f) MoveRelative(offset);
		UpdateScrollbars(true);
	}
}

/// <summary>Older name of the scroll view; scale says how much of a drag goes to each axis.</summary>
public class UIDraggablePanel : UIScrollView
{
	public Vector3 scale { get { return mScale; } set { mScale = value; } }
}

/// <summary>Passes the touches on an object to a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView target
	{
		get
		{
			if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform);
			return scrollView;
		}
	}

	void OnPress(bool pressed) { if (enabled && target != null) target.Press(pressed); }
	void OnDrag(Vector2 delta) { if (enabled && target != null) target.Drag(delta); }
}

/// <summary>Older name: passes the touches on an object to a draggable panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	UIDraggablePanel target
	{
		get
		{
			if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(transform);
			return draggablePanel;
		}
	}

	void OnPress(bool pressed) { if (enabled && target != null) target.Press(pressed); }
	void OnDrag(Vector2 delta) { if (enabled && target != null) target.Drag(delta); }
}

/// <summary>Moves a panel toward a target position each frame, moving its clipOffset back, until it is there.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	protected virtual void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		float f = 1f - Mathf.Exp(-strength * Mathf.Min(Time.deltaTime, 1f));
		Vector3 after = Vector3.Lerp(before, target, f);
		bool done = (target - after).sqrMagnitude < 0.01f;
		if (done) after = target;
		Vector3 offset = after - before;
		t.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset = p.clipOffset - new Vector2(offset.x, offset.y);
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) sv.UpdateScrollbars(false);
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>When its scroll view's drag ends, springs the child nearest the view's center into the center.</summary>
public class UICenterOnChild : MonoBehaviour
{
	UIScrollView mScrollView;

	void Start()
	{
		mScrollView = NGUITools.FindInParents<UIScrollView>(transform);
		if (mScrollView != null) mScrollView.onDragFinished += Recenter;
	}

	void Recenter()
	{
		if (mScrollView == null || transform.childCount == 0) return;
		Transform panelT = mScrollView.transform;
		UIPanel p = mScrollView.panel;
		Vector4 clip = p != null ? p.clipRange : Vector4.zero;
		Vector3 center = new Vector3(clip.x, clip.y, 0f);
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			Vector3 local = panelT.InverseTransformPoint(child.position);
			float d = (local - center).sqrMagnitude;
			if (d < best) { best = d; closest = child; }
		}
		if (closest == null) return;
		Vector3 offset = panelT.InverseTransformPoint(closest.position) - center;
		if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		else if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;
		SpringPanel.Begin(panelT.gameObject, panelT.localPosition - offset, 8f);
	}
}

/// <summary>A text list; kept as a type only.</summary>
public class UITextList : MonoBehaviour { }
