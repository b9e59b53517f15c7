// Stand-in for iTween (global namespace), the tweening library, which cannot be had here.
// Written from what Hero or Dead calls (Hash, MoveTo, ScaleTo, ShakePosition, EaseType), not from the library's code.
// As in the real one, a tween is a component added to the tweened object: each frame it moves (or scales, or shakes)
// the object over `time` seconds of game time with the named easing, ends exactly at the target, removes itself,
// then sends `oncomplete` to `oncompletetarget` (default: the tweened object). A new tween of the same kind on an
// object replaces the one under way. Keys the game gives: position, scale, x, y, time, easeType, isLocal, oncomplete, oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// the easings the game names
	public enum EaseType { linear, easeOutSine, easeOutBack }

	enum Kind { Move, Scale, Shake }

	Kind kind;
	Hashtable args;
	float time = 1f, elapsed;
	EaseType ease = EaseType.linear;
	bool isLocal, begun, done;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);
	public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, args, Kind.Shake);

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (var old in target.GetComponents<iTween>())
			if (old.kind == kind && !old.done) old.Stop();
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args["time"] is float f) t.time = f;
		if (args["easeType"] is EaseType et) t.ease = et;
		t.isLocal = args["isLocal"] is bool b && b;
	}

	void Stop() { done = true; Destroy(this); }

	Vector3 Current
	{
		get { return kind == Kind.Scale ? transform.localScale : isLocal ? transform.localPosition : transform.position; }
		set { if (kind == Kind.Scale) transform.localScale = value; else if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	// Start values are taken when the tween begins to run (its object active), as the real one does.
	// A shake's x and y are its amounts; a move's x or y moves that axis alone.
	void Begin()
	{
		begun = true;
		from = Current;
		Vector3 target = kind == Kind.Shake ? Vector3.zero : from;
		if (args[kind == Kind.Move ? "position" : "scale"] is Vector3 v) target = v;
		if (args["x"] is float x) target.x = x;
		if (args["y"] is float y) target.y = y;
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
			Current = from + new Vector3(UnityEngine.Random.Range(-to.x, to.x) * k, UnityEngine.Random.Range(-to.y, to.y) * k, 0);
		} else Current = Vector3.LerpUnclamped(from, to, Ease(ease, p));
	}

	void Complete()
	{
		Current = kind == Kind.Shake ? from : to;
		Stop();
		string message = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(message)) return;
		GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
		if (receiver != null) receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	// progress t in 0..1 to eased progress (0 at 0, 1 at 1; Back overshoots)
	static float Ease(EaseType e, float t)
	{
		const float back = 1.70158f;
		float u = t - 1f;
		switch (e) {
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeOutBack: return 1f + u * u * ((back + 1f) * u + back);
			default: return t;
		}
	}
}
