// NGUI replacement (not the NGUI library): event sending (UICamera.Notify), listeners, buttons, inputs, checkboxes and progress bars, reacting to the messages NGUI sends (OnPress, OnClick, OnDrag ...), drawing nothing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback kept in a list (onFinished, onChange ...).</summary>
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	/// <summary>Calls every delegate of the list (a copy of it, so callbacks may change the list).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null || list.Count == 0) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}

/// <summary>
/// The event source. No ray is cast: the host (or a test) calls Notify to send an event to an object,
/// e.g. a click is Notify(go, "OnPress", true), Notify(go, "OnPress", false), Notify(go, "OnClick", null).
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>The touch an event belongs to: how far it moved since it was pressed.</summary>
	public class MouseOrTouch
	{
		public Vector2 totalDelta;
	}

	static readonly List<UICamera> list = new List<UICamera>();
	static readonly MouseOrTouch mTouch = new MouseOrTouch();

	/// <summary>The touch of the event being sent; null between events.</summary>
	public static MouseOrTouch currentTouch;

	/// <summary>Where the last touch hit; nothing casts rays, so a host sets it when a receiver reads it.</summary>
	public static RaycastHit lastHit;

	/// <summary>Camera the events come through: the UI camera.</summary>
	public static Camera currentCamera { get { return mainCamera; } }

	/// <summary>Camera of the first enabled UICamera.</summary>
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < list.Count; i++)
				if (list[i] != null) return list[i].GetComponent<Camera>();
			return null;
		}
	}

	protected virtual void OnEnable() { list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	/// <summary>Sends funcName with obj to the components of go, as a touch on it would.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		if (funcName == "OnPress" && obj is bool && (bool)obj) mTouch.totalDelta = Vector2.zero;
		else if (funcName == "OnDrag" && obj is Vector2) mTouch.totalDelta += (Vector2)obj;
		MouseOrTouch prevTouch = currentTouch;
		currentTouch = mTouch;
		try
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			currentTouch = prevTouch;
		}
	}
}

/// <summary>Turns the messages NGUI sends to an object into delegate calls.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public object parameter;

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	/// <summary>A disabled collider takes no touches.</summary>
	bool isColliderEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
	}

	void OnClick() { if (isColliderEnabled && onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (isColliderEnabled && onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	/// <summary>The listener of go, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>Base of NGUI's event-driven components.</summary>
public class UIWidgetContainer : MonoBehaviour { }

/// <summary>Colors the target widget while the object is hovered or pressed.</summary>
public class UIButtonColor : UIWidgetContainer
{
	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

	protected UIWidget mWidget;
	protected Color mDefaultColor;
	protected bool mInitDone;
	protected bool mIsOver;

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	protected virtual void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mInitDone) OnInit();
		mIsOver = isOver;
		SetColor(isOver ? hover : mDefaultColor);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mInitDone) OnInit();
		SetColor(isPressed ? pressed : (mIsOver ? hover : mDefaultColor));
	}

	void SetColor(Color c)
	{
		if (mWidget != null) mWidget.color = c;
	}
}

/// <summary>A button: the color of UIButtonColor, a hover sprite and the onClick list.</summary>
public class UIButton : UIButtonColor
{
	public string hoverSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	string mNormalSprite;
	UISprite mSprite;

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnHover(bool isOver)
	{
		base.OnHover(isOver);
		if (enabled && mSprite != null && !string.IsNullOrEmpty(hoverSprite))
			mSprite.spriteName = isOver ? hoverSprite : mNormalSprite;
	}

	protected virtual void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>Scales the target while the object is hovered or pressed.</summary>
public class UIButtonScale : MonoBehaviour
{
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

	const float duration = 0.2f;
	Transform tweenTarget;
	Vector3 mScale;
	bool mInitDone;
	bool mIsOver;

	void Init()
	{
		mInitDone = true;
		tweenTarget = transform;
		mScale = tweenTarget.localScale;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mInitDone) Init();
		TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : (mIsOver ? Vector3.Scale(mScale, hover) : mScale));
	}

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mInitDone) Init();
		mIsOver = isOver;
		TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale);
	}
}

/// <summary>Shows the normal sprite name on its sprite, the hover one while hovered or pressed.</summary>
public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;

	UISprite target;

	void Start()
	{
		target = GetComponentInChildren<UISprite>();
		SetSprite(normalSprite);
	}

	void OnHover(bool isOver) { if (enabled) SetSprite(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool isPressed) { if (enabled) SetSprite(isPressed ? hoverSprite : normalSprite); }

	void SetSprite(string name)
	{
		if (target != null && !string.IsNullOrEmpty(name)) target.spriteName = name;
	}
}

/// <summary>Moves the target by the drag delta.</summary>
public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, MomentumAndSpring }

	public Transform target;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	void OnDrag(Vector2 delta)
	{
		if (!enabled || target == null) return;
		target.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}

/// <summary>
/// A text input. The host types with Type(text) (each character goes through onValidate and the
/// limits, the label shows the value, onChange and then onSubmit are called).
/// </summary>
public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, Password }

	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public int characterLimit;

	/// <summary>Most bytes (UTF-8) of the value; 0 means no limit.</summary>
	public int maxBytes;

	public OnValidate onValidate;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public bool isSelected;

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = mValue;
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>Types text at the end of the value, then submits it.</summary>
	public void Type(string text)
	{
		string s = mValue;
		foreach (char typed in text ?? "")
		{
			if (characterLimit > 0 && s.Length >= characterLimit) break;
			char c = onValidate != null ? onValidate(s, s.Length, typed) : typed;
			if (c == 0) continue;
			string next = s + c;
			if (maxBytes > 0 && System.Text.Encoding.UTF8.GetByteCount(next) > maxBytes) break;
			s = next;
		}
		value = s;
		EventDelegate.Execute(onSubmit);
	}
}

/// <summary>A checkbox: a click flips isChecked, which shows the check sprite and calls onStateChange.</summary>
public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public UIWidget checkSprite;
	public OnStateChange onStateChange;

	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (checkSprite != null) checkSprite.alpha = value ? 1f : 0f;
			if (mChecked == value) return;
			mChecked = value;
			if (onStateChange != null) onStateChange(value);
		}
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

/// <summary>A value from 0 to 1 shown by a foreground widget, with change callbacks.</summary>
public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public Transform thumb;
	public FillDirection fillDirection = FillDirection.LeftToRight;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			ForceUpdate();
			EventDelegate.Execute(onChange);
		}
	}

	public float alpha
	{
		get
		{
			if (foregroundWidget != null) return foregroundWidget.alpha;
			if (backgroundWidget != null) return backgroundWidget.alpha;
			return 1f;
		}
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	protected bool isHorizontal { get { return fillDirection == FillDirection.LeftToRight || fillDirection == FillDirection.RightToLeft; } }
	protected bool isInverted { get { return fillDirection == FillDirection.RightToLeft || fillDirection == FillDirection.TopToBottom; } }

	/// <summary>Shows the value: a filled foreground sprite gets it as fillAmount; the thumb goes to the value's place on the foreground.</summary>
	public virtual void ForceUpdate()
	{
		UIBasicSprite sp = foregroundWidget as UIBasicSprite;
		if (sp != null && sp.type == UIBasicSprite.Type.Filled)
		{
			sp.fillDirection = isHorizontal ? UIBasicSprite.FillDirection.Horizontal : UIBasicSprite.FillDirection.Vertical;
			sp.invert = isInverted;
			sp.fillAmount = mValue;
		}
		if (thumb != null && foregroundWidget != null)
		{
			Vector4 d = foregroundWidget.drawingDimensions;
			float f = isInverted ? 1f - mValue : mValue;
			Vector3 local = isHorizontal ? new Vector3(Mathf.Lerp(d.x, d.z, f), (d.y + d.w) * 0.5f, 0f) : new Vector3((d.x + d.z) * 0.5f, Mathf.Lerp(d.y, d.w, f), 0f);
			Transform ft = foregroundWidget.transform;
			thumb.localPosition = ft.localPosition + Vector3.Scale(local, ft.localScale);
		}
	}
}

/// <summary>A progress bar that is dragged: sliderValue is its older name of value.</summary>
public class UISlider : UIProgressBar
{
	public float sliderValue { get { return value; } set { this.value = value; } }
}

/// <summary>The scroll bar of a scroll view: value is the scroll position, barSize the visible part.</summary>
public class UIScrollBar : UIProgressBar
{
	float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set { float v = Mathf.Clamp01(value); if (mSize == v) return; mSize = v; ForceUpdate(); }
	}

	public float scrollValue { get { return value; } set { this.value = value; } }
}
