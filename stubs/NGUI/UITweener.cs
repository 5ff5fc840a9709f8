// NGUI replacement (not the NGUI library): tweens that move a value from "from" to "to" over the frames of the player loop and end on "to".
using System.Collections.Generic;
using UnityEngine;

/// <summary>A tween: after delay, its factor runs from 0 to 1 in duration seconds of Update calls, then onFinished is called.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mWait;
	bool mStarted;

	protected virtual void Start() { Sample(mFactor, false); }

	protected virtual void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		float dt = Time.deltaTime;
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
		}
		mFactor += duration > 0f ? dt / duration : 1f;
		if (mFactor < 1f)
		{
			Sample(mFactor, false);
			return;
		}
		mFactor = 1f;
		Sample(1f, true);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	/// <summary>Applies the value at factor (0..1) shaped by method.</summary>
	protected void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val = 0.5f - 0.5f * Mathf.Cos(Mathf.PI * val); break;
		}
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	public void SetOnFinished(EventDelegate.Callback del)
	{
		onFinished.Clear();
		EventDelegate.Add(onFinished, del);
	}

	/// <summary>The T on go (added if missing), set to run once from its current value over duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	/// <summary>Ends a tween that has no duration at once.</summary>
	protected void FinishIfInstant()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the alpha of the widget or panel on the object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.FinishIfInstant();
		return comp;
	}
}
