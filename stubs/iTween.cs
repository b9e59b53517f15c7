// Stand-in for iTween (global namespace), the tweening library, which cannot be had here.
// Written from what Hero or Dead calls (Hash, MoveTo, ScaleTo, ShakePosition, EaseType), not from the library's code.
// As in the real one, a tween is a component added to the tweened object: each frame it moves (or scales, or shakes)
// the object over `time` seconds of game time with the named easing, ends exactly at the target, removes itself,
// then sends `oncomplete` to `oncompletetarget` (default: the tweened object). A new tween of the same kind on an
// object replaces the one under way. Keys: position, scale, x, y, z, amount, time, easeType, isLocal, oncomplete,
// oncompletetarget, oncompleteparams (case-insensitive; numbers may be ints or doubles too).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic
	}

	enum Kind { Move, Scale, Shake }

	Kind kind;
	Hashtable args;
	float time = 1f, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	bool isLocal, begun, done;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) {
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);
	public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, args, Kind.Shake);

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) { Debug.LogError("iTween: the target object is null"); return; }
		var clean = new Hashtable();
		foreach (DictionaryEntry e in args ?? new Hashtable())
			clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		foreach (var old in target.GetComponents<iTween>())
			if (old.kind == kind && !old.done) old.Stop();
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = clean;
		if (Number(clean, "time") is float f) t.time = f;
		if (clean["easetype"] is EaseType et) t.ease = et;
		else if (clean["easetype"] is string name && Enum.TryParse(name, true, out EaseType parsed)) t.ease = parsed;
		t.isLocal = clean["islocal"] is bool b && b;
	}

	// a number given as float, int or double
	static float? Number(Hashtable h, string key) =>
		h[key] is float || h[key] is int || h[key] is double || h[key] is long ? Convert.ToSingle(h[key]) : (float?)null;

	void Stop() { done = true; Destroy(this); }

	Vector3 Current
	{
		get { return kind == Kind.Scale ? transform.localScale : isLocal ? transform.localPosition : transform.position; }
		set { if (kind == Kind.Scale) transform.localScale = value; else if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	// Start values are taken when the tween begins to run (its object active), as the real one does.
	void Begin()
	{
		begun = true;
		from = Current;
		Vector3 target = from;
		if (kind == Kind.Shake) target = args["amount"] is Vector3 a ? a : Vector3.zero;
		else if (args[kind == Kind.Move ? "position" : "scale"] is Vector3 v) target = v;
		if (Number(args, "x") is float x) target.x = x;
		if (Number(args, "y") is float y) target.y = y;
		if (Number(args, "z") is float z) target.z = z;
		to = target;
	}

	void Update()
	{
		if (done) return;
		if (args == null) { Stop(); return; } // a copy made by Instantiate carries no tween
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		float p = time <= 0f ? 1f : elapsed / time;
		if (p >= 1f) { Complete(); return; }
		if (kind == Kind.Shake) {
			float k = 1f - p;
			Current = from + new Vector3(UnityEngine.Random.Range(-to.x, to.x) * k, UnityEngine.Random.Range(-to.y, to.y) * k, UnityEngine.Random.Range(-to.z, to.z) * k);
		} else Current = Vector3.LerpUnclamped(from, to, Ease(ease, p));
	}

	void Complete()
	{
		Current = kind == Kind.Shake ? from : to;
		Stop();
		string message = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(message)) return;
		GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
		if (receiver == null) return;
		if (args.ContainsKey("oncompleteparams")) receiver.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	// The easing curves: progress t in 0..1 to eased progress (0 at 0, 1 at 1; Back, Elastic and spring overshoot).
	static float Ease(EaseType e, float t)
	{
		const float back = 1.70158f, backInOut = back * 1.525f;
		float u = t - 1f;
		switch (e) {
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return 1f - u * u;
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f + u * u * u;
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * u * u * u;
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutQuart: return 1f - u * u * u * u;
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * u * u * u * u;
			case EaseType.easeInQuint: return t * t * t * t * t;
			case EaseType.easeOutQuint: return 1f + u * u * u * u * u;
			case EaseType.easeInOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f + 16f * u * u * u * u * u;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case EaseType.easeInExpo: return t <= 0f ? 0f : Pow2(10f * u);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Pow2(-10f * t);
			case EaseType.easeInOutExpo: return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? Pow2(20f * t - 10f) / 2f : 1f - Pow2(10f - 20f * t) / 2f;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - u * u);
			case EaseType.easeInOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (1f + Mathf.Sqrt(1f - 4f * u * u)) / 2f;
			case EaseType.easeInBack: return t * t * ((back + 1f) * t - back);
			case EaseType.easeOutBack: return 1f + u * u * ((back + 1f) * u + back);
			case EaseType.easeInOutBack:
				return t < 0.5f ? 2f * t * t * ((backInOut + 1f) * 2f * t - backInOut) : 1f + 2f * u * u * ((backInOut + 1f) * 2f * u + backInOut);
			case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
			case EaseType.easeOutBounce: return BounceOut(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			case EaseType.easeInElastic: return t <= 0f || t >= 1f ? t : -Pow2(10f * u) * Mathf.Sin((10f * u - 0.75f) * Mathf.PI * 2f / 3f);
			case EaseType.easeOutElastic: return t <= 0f || t >= 1f ? t : 1f + Pow2(-10f * t) * Mathf.Sin((10f * t - 0.75f) * Mathf.PI * 2f / 3f);
			case EaseType.easeInOutElastic:
				if (t <= 0f || t >= 1f) return t;
				float s = Mathf.Sin((20f * t - 11.125f) * Mathf.PI * 2f / 4.5f);
				return t < 0.5f ? -Pow2(20f * t - 10f) * s / 2f : 1f + Pow2(10f - 20f * t) * s / 2f;
			case EaseType.spring: return 1f - (float)Math.Pow(1f - t, 2.2f) * Mathf.Cos(t * Mathf.PI * 2.5f);
			default: return t;
		}
	}
	static float Pow2(float x) => (float)Math.Pow(2, x);
	static float BounceOut(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
