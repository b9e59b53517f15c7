// The start's commands: what a player types to the stand-in for the Unity player (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using TMPro;
using TouchScript.Gestures;

public static class Commands
{
	const float Frame = 1f / 60;

	/// <summary>Runs one command line and advances time; returns what it prints (why, for a line it cannot run).</summary>
	public static string Run(string line)
	{
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return "";
		try {
			switch (a[0]) {
				case "click":
					if (a.Length < 3) return "usage: click OBJECT METHOD [ARG]";
					return Click(a[1], a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null);
				case "touch":
					Engine.MouseDown(Num(a, 1), Num(a, 2)); Engine.Step(Frame); return "";
				case "drag":
					Engine.MouseMove(Num(a, 1), Num(a, 2)); Engine.Step(Frame); return "";
				case "release":
					Engine.MouseUp(); Engine.Step(Frame); return "";
				case "flick":
				case "tap":
					return Gesture(a);
				case "close":
					if (!AndroidMessage.CloseOpen()) return "no dialog is open";
					Engine.Step(Frame); return "";
				case "wait":
					Wait(Num(a, 1)); return "";
				case "screen":
					return Screen();
				default:
					return "unknown command: " + a[0];
			}
		} catch (FormatException) {
			return "not a number in: " + line;
		} catch (IndexOutOfRangeException) {
			return "missing argument in: " + line;
		}
	}

	// frames at 60 a second of game time; while the preloader shows, the game waits on the network in real time
	static void Wait(float seconds)
	{
		for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0; i--) {
			if (AndroidNativeUtility.preloaderShown) System.Threading.Thread.Sleep(16);
			Engine.Step(Frame);
		}
	}

	static float Num(string[] a, int i) => float.Parse(a[i], CultureInfo.InvariantCulture);

	/// <summary>An active object by name (a clone's name without "(Clone)" too; NAME#N is the Nth of that name) or by tag.</summary>
	public static GameObject Find(string name)
	{
		int hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n)) {
			string baseName = name.Substring(0, hash);
			var all = new List<GameObject>();
			foreach (var root in Engine.Roots) Walk(root.transform, all);
			return all.Where(g => g.name == baseName || g.name == baseName + "(Clone)").Skip(n - 1).FirstOrDefault();
		}
		var go = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
		if (go != null) return go;
		try { return GameObject.FindWithTag(name); } catch (Exception) { return null; }
	}

	// as in Unity, a handler runs only from a button the scene wires to it (a persistent call to a component of the object),
	// and only while that button shows
	static string Click(string objectName, string method, string arg)
	{
		var go = Find(objectName);
		if (go == null) return "no active object " + objectName;
		if (method == "value") {
			var slider = go.GetComponent<Slider>();
			if (slider == null || !slider.isActiveAndEnabled) return objectName + " is not an active slider";
			if (arg == null) return "usage: click SLIDER value V";
			slider.value = float.Parse(arg, CultureInfo.InvariantCulture);
		} else {
			string what = objectName + " " + method + (arg == null ? "" : " " + arg);
			var all = new List<GameObject>();
			foreach (var root in Engine.Roots) Walk(root.transform, all, true);
			var wired = all.SelectMany(g => g.GetComponents<Button>()).Where(b => Calls(b, go, method)).ToList();
			if (wired.Count == 0 || arg != null) return "no button for " + what;	// a button's call takes no argument
			var button = wired.FirstOrDefault(b => b.isActiveAndEnabled);
			if (button == null) return "the button for " + what + " is hidden";
			button.onClick.Invoke();
		}
		Engine.Step(Frame);
		return "";
	}

	static bool Calls(Button b, GameObject go, string method) => Enumerable.Range(0, b.onClick.GetPersistentEventCount())
		.Any(i => b.onClick.GetPersistentMethodName(i) == method && (b.onClick.GetPersistentTarget(i) as Component)?.gameObject == go);

	static string Gesture(string[] a)
	{
		if (a.Length < 2) return "usage: " + a[0] + " OBJECT" + (a[0] == "flick" ? " left|right" : "");
		var go = Find(a[1]);
		if (go == null) return "no active object " + a[1];
		var col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return a[1] + " does not take touches now";
		if (a[0] == "tap") {
			var tap = go.GetComponent<TapGesture>();
			if (tap == null) return a[1] + " has no tap gesture";
			tap.Tap();
		} else {
			var flick = go.GetComponent<FlickGesture>();
			if (flick == null) return a[1] + " has no flick gesture";
			if (a.Length < 3 || (a[2] != "left" && a[2] != "right")) return "usage: flick OBJECT left|right";
			flick.Flick(new Vector2(a[2] == "left" ? -200 : 200, 0));
		}
		Engine.Step(Frame);
		return "";
	}

	/// <summary>What a player would see: the active boards, the active texts, and the coin, score and shield state.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		var all = new List<GameObject>();
		foreach (var root in Engine.Roots) Walk(root.transform, all);
		// what is slid off the canvas (as the settings slide the language board away) is not seen
		all = all.Where(g => g.transform.root != Scene.canvas || Math.Abs(Scene.canvas.InverseTransformPoint(g.transform.position).x) < UnityEngine.Screen.width / 2).ToList();
		var boards = all.Where(g => g.GetComponents<MonoBehaviour>().Any(m => m.GetType().Name.EndsWith("Board"))).Select(g => g.name);
		sb.AppendLine("boards: " + string.Join(", ", boards));
		foreach (var g in all) {
			// a text the game writes shows it; a blank one stands for the label its art carries
			var label = (Graphic)g.GetComponent<Text>() ?? g.GetComponent<TMP_Text>();
			if (label == null) continue;
			string text = label is Text t ? t.text : ((TMP_Text)label).text;
			sb.AppendLine("  " + g.name + (string.IsNullOrEmpty(text) ? "" : ": " + text.Replace("\n", " / ")));
		}
		// the images shown (a clear one, as the fade's cover when it is done, is not seen) and the gauges
		var images = all.Where(g => ((Graphic)g.GetComponent<Image>() ?? g.GetComponent<RawImage>())?.color.a > 0).Select(g => g.name);
		sb.AppendLine("images: " + string.Join(", ", images.GroupBy(n => n).Select(n => n.Count() > 1 ? n.Key + " x" + n.Count() : n.Key)));
		sb.AppendLine("sliders: " + string.Join(", ", all.Select(g => g.GetComponent<Slider>()).Where(s => s != null)
			.Select(s => s.name + " " + s.value.ToString("0.00", CultureInfo.InvariantCulture))));
		var hero = all.FirstOrDefault(g => g.tag == "Player");
		if (hero != null) sb.AppendLine(Field(all, hero));
		sb.Append(Status());
		return sb.ToString().TrimEnd();
	}

	/// <summary>The field while a stage runs, from the game's objects (world x and z; a touch at screen x 375 + 38.5 x is above x).</summary>
	static string Field(List<GameObject> all, GameObject hero)
	{
		string Name(GameObject g) => g.name.Replace("(Clone)", "");
		string At(GameObject g) => Name(g) + " (" + g.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture) + ", "
			+ g.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture) + ")";
		string Of(string what, params string[] tags) => "; " + what + ": " + (string.Join(", ", all.Where(g => tags.Contains(g.tag)).Select(At)) is var l && l != "" ? l : "-");
		var fort = all.FirstOrDefault(g => g.name.StartsWith("fort") && g.transform.parent == null);
		return "field: " + (fort == null ? "no fort" : Name(fort)) + Of("guards", "FortGuard") + Of("dogs", "ArcherDog")
			+ "; hero " + At(hero) + (all.Any(g => g.GetComponent<StunAnimeObj>() != null) ? " stunned" : "")
			+ Of("zombies", "Enemy") + Of("helpmen", "Helpman") + Of("boxes", "BreakItemBox", "ItemBox");
	}

	static void Walk(Transform t, List<GameObject> into, bool hidden = false)
	{
		if (!t.gameObject.activeSelf && !hidden) return;
		into.Add(t.gameObject);
		foreach (Transform c in t) Walk(c, into, hidden);
	}

	static string Status()
	{
		var shield = UnityEngine.Object.FindObjectOfType<GamePlayUIShield>();
		string shields = shield == null ? "-" : new[] { shield.m_Shield1Obj, shield.m_Shield2Obj, shield.m_Shield3Obj }
			.Count(s => s.activeInHierarchy && s.GetComponent<UIShield>()?.m_ShieldObj.activeSelf == true).ToString();
		return "coins: " + ApplicationController.coinCount + "  score: " + GameplayController.gameScore + "  shields: " + shields
			+ "  bingo bullets: " + ApplicationController.bingoBullet;
	}
}
