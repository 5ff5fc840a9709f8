// iTween replacement (not the iTween library): MoveTo/ScaleTo/ScaleFrom/Stop/Hash as the game calls them; a component on the object moves it over the frames of the player loop and sends the onstart/onupdate/oncomplete messages by name.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween on its GameObject. Arguments (keys in any case): position or x/y/z, path (Vector3[]),
/// movetopath, scale, time (default 1), delay, easetype, islocal, and onstart/onupdate/oncomplete with
/// their ...target (default: the tweened object) and ...params.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutCirc, easeOutExpo }

	enum Kind { Move, Scale }

	Kind kind;
	Hashtable args;
	bool isLocal;
	bool scaleFrom;
	float time = 1f;
	float delay;
	EaseType ease = EaseType.easeOutExpo;
	float percent;
	bool running;
	bool stopped;
	Vector3[] points;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, false);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, false);
	}

	/// <summary>Sets the scale given at once and tweens back to the current one.</summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Hash("scale", scale, "time", time), Kind.Scale, true);
	}

	/// <summary>Ends every tween on target where it stands, without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.stopped = true;
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		if (target == null) return;
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = clean;
		tween.scaleFrom = from;
		tween.isLocal = clean.Contains("islocal") && Convert.ToBoolean(clean["islocal"]);
		if (clean.Contains("time")) tween.time = Convert.ToSingle(clean["time"]);
		if (clean.Contains("delay")) tween.delay = Convert.ToSingle(clean["delay"]);
		if (clean["easetype"] is EaseType) tween.ease = (EaseType)clean["easetype"];
		if (from)
		{
			Vector3 end = target.transform.localScale;
			target.transform.localScale = (Vector3)clean["scale"];
			clean["scale"] = end;
		}
	}

	Vector3 current
	{
		get
		{
			Transform t = transform;
			if (kind == Kind.Scale) return t.localScale;
			return isLocal ? t.localPosition : t.position;
		}
		set
		{
			Transform t = transform;
			if (kind == Kind.Scale) t.localScale = value;
			else if (isLocal) t.localPosition = value;
			else t.position = value;
		}
	}

	/// <summary>After the delay: ends other running tweens of the same kind, fixes the way and sends onstart.</summary>
	void Begin()
	{
		running = true;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || !other.running || other.stopped || other.kind != kind) continue;
			other.stopped = true;
			other.enabled = false;
			Destroy(other);
		}
		Vector3 start = current;
		if (kind == Kind.Scale) points = new[] { start, (Vector3)args["scale"] };
		else if (args["path"] is Vector3[])
		{
			Vector3[] path = (Vector3[])args["path"];
			bool toPath = !args.Contains("movetopath") || Convert.ToBoolean(args["movetopath"]);
			points = new Vector3[path.Length + (toPath ? 1 : 0)];
			if (toPath) points[0] = start;
			path.CopyTo(points, toPath ? 1 : 0);
		}
		else
		{
			Vector3 end = start;
			if (args["position"] is Vector3) end = (Vector3)args["position"];
			else if (args["position"] is Transform) end = isLocal ? ((Transform)args["position"]).localPosition : ((Transform)args["position"]).position;
			if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
			if (args.Contains("y")) end.y = Convert.ToSingle(args["y"]);
			if (args.Contains("z")) end.z = Convert.ToSingle(args["z"]);
			points = new[] { start, end };
		}
		Send("onstart");
	}

	void Update()
	{
		if (stopped) return;
		float dt = Time.deltaTime;
		if (!running)
		{
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			Begin();
		}
		percent = time > 0f ? Mathf.Clamp01(percent + dt / time) : 1f;
		current = PointAt(Ease(percent));
		Send("onupdate");
		if (percent < 1f || stopped) return;
		stopped = true;
		enabled = false;
		Send("oncomplete");
		Destroy(this);
	}

	/// <summary>The place at fraction f of the way along the points (by length).</summary>
	Vector3 PointAt(float f)
	{
		if (points.Length == 1) return points[0];
		float total = 0f;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		if (total <= 0f) return points[points.Length - 1];
		float d = f * total;
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (d <= seg || i == points.Length - 1) return Vector3.Lerp(points[i - 1], points[i], seg > 0f ? Mathf.Clamp01(d / seg) : 1f);
			d -= seg;
		}
		return points[points.Length - 1];
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EaseType.easeOutCirc: t -= 1f; return Mathf.Sqrt(1f - t * t);
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}

	/// <summary>Sends the method named by args[key] to args[key + "target"] (default this object) with args[key + "params"].</summary>
	void Send(string key)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage(method, args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}
}
