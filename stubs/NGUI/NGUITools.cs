// NGUI replacement (not the NGUI library): the NGUITools, NGUIMath and NGUIDebug helpers the game calls.
using UnityEngine;

/// <summary>Helpers to build and query the widget hierarchy.</summary>
public static class NGUITools
{
	/// <summary>A new empty child of parent, at the parent's origin with scale one and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A new child carrying a T, named after T (without a leading "UI").</summary>
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		string name = typeof(T).Name;
		go.name = name.StartsWith("UI") && name.Length > 2 ? name.Substring(2) : name;
		return go.AddComponent<T>();
	}

	/// <summary>A new child widget of 100 x 100 drawn above the widgets already under go.</summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild<T>(go);
		widget.SetDimensions(100, 100);
		widget.depth = depth;
		return widget;
	}

	/// <summary>One more than the highest depth of the widgets under go (0 if none).</summary>
	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		if (go == null) return 0;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; i++) depth = Mathf.Max(depth, widgets[i].depth);
		return depth + 1;
	}

	/// <summary>A box collider on go sized to the bounds of its widgets.</summary>
	public static BoxCollider AddWidgetCollider(this GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	/// <summary>Nothing caches its panel here, so a new parent needs no update.</summary>
	public static void MarkParentAsChanged(GameObject go) { }

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>A random integer from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>The first T on t or above it.</summary>
	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}
}

/// <summary>Geometry helpers.</summary>
public static class NGUIMath
{
	/// <summary>The pivot's place in a rectangle: x from the left, y from the bottom, each 0 to 1.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>Bounds of the active widgets under t, in t's own space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		return CalculateRelativeWidgetBounds(t, t);
	}

	/// <summary>Bounds of the active widgets under content, in root's space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform content)
	{
		if (root == null || content == null) return new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in widgets)
		{
			if (!w.enabled) continue;
			Vector4 d = w.drawingDimensions;
			Transform wt = w.transform;
			Vector3[] corners =
			{
				new Vector3(d.x, d.y, 0f), new Vector3(d.x, d.w, 0f), new Vector3(d.z, d.w, 0f), new Vector3(d.z, d.y, 0f)
			};
			foreach (Vector3 c in corners)
			{
				Vector3 p = root.InverseTransformPoint(wt.TransformPoint(c));
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}

/// <summary>NGUI's on-screen log: written to the console.</summary>
public static class NGUIDebug
{
	public static void Log(params object[] objs)
	{
		Debug.Log(objs == null ? "null" : string.Join(", ", System.Array.ConvertAll(objs, o => o == null ? "null" : o.ToString())));
	}
}
