// The start (stands in for the Unity player): builds Hero or Dead's main scene in code, with the real
// components, names and tags the game looks up, the prefabs and the pools. No Unity scene files are written.
// A field the game only shows, hides or writes text into gets a blank placeholder child (Fill).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using TMPro;

public static partial class Scene
{
	public static RectTransform canvas;
	static string rankingUrl;

	// shared between the parts of the scene (Scene.Title.cs, Scene.Play.cs, Scene.Result.cs)
	static TitleController titleController;		// Title
	static AudioController audioController;		// Title; its music source is the GameplayController's (Play)
	static GameObject resultBoardPrefab, infiniteResultBoardPrefab, maskBGPrefab, watchAdsBoardPrefab;	// Result

	/// <summary>Loads the scene as the player does at start; PlayerPrefs live in prefsPath.</summary>
	public static void Load(string prefsPath, string rankingServiceUrl = null)
	{
		FreshProcess();
		Engine.Reset(prefsPath);
		rankingUrl = rankingServiceUrl;
		Engine.NameLayer(8, "Enemy");
		Engine.NameLayer(9, "Field");
		// ApplicationController first (script execution order): its Awake loads PlayerPrefs before any script reads them
		New("ApplicationController", null, "Untagged", typeof(ApplicationController));

		var cam = New("Main Camera", null, "MainCamera", typeof(Camera));
		cam.transform.position = new Vector3(0, 30, 16);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		canvas = (RectTransform)New("Canvas", null, "Canvas", typeof(RectTransform)).transform;

		BuildPools();
		BuildResult();
		BuildTitle();
		BuildPlay();
		// the first frame: every Start runs, and ApplicationController shows the title
		Engine.Step(1f / 60);
	}

	// ------------------------------------------------------------------ helpers

	static List<(FieldInfo field, object value)> initialStatics;

	/// <summary>Each load starts as a new process would: the game's and the plug-ins' static fields get back their first values.</summary>
	static void FreshProcess()
	{
		bool first = initialStatics == null;
		if (first) {
			initialStatics = new List<(FieldInfo, object)>();
			foreach (var asm in new[] { typeof(GameplayController).Assembly, typeof(GameObject).Assembly })
				foreach (var t in asm.GetTypes())
					if (t.Namespace != "UnityEngine" && t.Namespace != "UnityEngine.StandIn" && !t.IsGenericTypeDefinition)
						foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && (!f.IsInitOnly || f.GetValue(null) is System.Collections.IDictionary || f.GetValue(null) is System.Collections.IList && !f.FieldType.IsArray))
								initialStatics.Add((f, Copy(f.GetValue(null))));
		}
		else foreach (var (f, v) in initialStatics) {
			if (!f.IsInitOnly) { f.SetValue(null, Copy(v)); continue; }
			// a readonly collection gets back its first contents
			if (f.GetValue(null) is System.Collections.IDictionary d) { d.Clear(); foreach (System.Collections.DictionaryEntry e in (System.Collections.IDictionary)v) d.Add(e.Key, e.Value); }
			else if (f.GetValue(null) is System.Collections.IList l) { l.Clear(); foreach (var e in (System.Collections.IList)v) l.Add(e); }
		}
	}
	static object Copy(object v) => v is Array a ? a.Clone()
		: (v is System.Collections.IList || v is System.Collections.IDictionary) && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), v) : v;

	/// <summary>A scene object (active unless told otherwise) with these components, fields filled by wire before it wakes.</summary>
	static GameObject New(string name, Transform parent, string tag, params Type[] components)
	{
		var go = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
		go.tag = tag ?? "Untagged";
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (var t in components.Where(t => t != typeof(RectTransform))) go.AddComponent(t);
		return go;
	}

	/// <summary>Builds an object inactive, adds T, lets wire set its inspector fields, fills the rest, then activates it.</summary>
	static T Build<T>(string name, Transform parent, string tag, Action<T> wire = null, bool active = true) where T : Component
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.SetActive(false);
		go.tag = tag ?? "Untagged";
		if (parent != null) go.transform.SetParent(parent, false);
		var c = go.AddComponent<T>();
		wire?.Invoke(c);
		Fill(c);
		if (active) go.SetActive(true);
		return c;
	}

	/// <summary>A prefab: lives under the inactive prefab root, so it never wakes and is never found.</summary>
	static T Prefab<T>(string name, string tag = null, Action<T> wire = null) where T : Component
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.tag = tag ?? "Untagged";
		go.transform.SetParent(Engine.PrefabRoot.transform, false);
		var c = go.AddComponent<T>();
		wire?.Invoke(c);
		Fill(c);
		return c;
	}

	/// <summary>A child object with one component of type T.</summary>
	static T Child<T>(Component parent, string name, bool active = true) where T : Component
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.SetActive(active);
		go.transform.SetParent(parent.transform, false);
		return typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform) ? (T)(Component)go.transform : go.AddComponent<T>();
	}

	/// <summary>Gives every still-empty public field a blank placeholder child of the field's type (prefab fields excepted).
	/// A child of that name already there (another script's field of the same name) is shared.</summary>
	static void Fill(Component c)
	{
		var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
		// a text field and the object field that shows it (roundLocalText / roundTextLocalObj) are one object
		foreach (var f in fields.Where(f => typeof(Graphic).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.GetValue(c) as UnityEngine.Object == null)) {
			var g = fields.FirstOrDefault(g => g.FieldType == typeof(GameObject) && g.Name.EndsWith("Obj") && TextKey(g.Name.Substring(0, g.Name.Length - 3)) == TextKey(f.Name));
			if (g == null) continue;
			var go = g.GetValue(c) as GameObject;
			if (go == null) { go = Placeholder(c, g.Name); g.SetValue(c, go); }
			f.SetValue(c, go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
		}
		foreach (var f in fields) {
			if (f.GetValue(c) is object v && !(v is UnityEngine.Object o && o == null)) continue;
			if (f.Name.EndsWith("Prefab") || f.Name.EndsWith("Prefb") || f.Name.EndsWith("Prfab")) continue;
			Type t = f.FieldType;
			object value = null;
			if (t == typeof(GameObject)) {
				// a text or image object the game writes into gets its Text or Image
				var go = Placeholder(c, f.Name);
				if (go.GetComponent<Graphic>() != null) { }
				else if (f.Name.Contains("Image") && !f.Name.Contains("Text")) go.AddComponent<Image>();
				else if (f.Name.Contains("Text") || f.Name.Contains("Local")) go.AddComponent<Text>();
				value = go;
			} else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(GameObject).Assembly) {
				var go = Placeholder(c, f.Name);
				value = typeof(Transform).IsAssignableFrom(t) ? go.transform : go.GetComponent(t) ?? go.AddComponent(t);
			}
			else if (t == typeof(Material)) value = new Material(Shader.Find("Standard")) { name = f.Name };
			else if (t == typeof(Sprite)) value = new Sprite { name = f.Name };
			else if (t == typeof(AudioClip)) value = new AudioClip { name = f.Name };
			else if (t == typeof(Texture) || t == typeof(Texture2D)) value = new Texture2D(2, 2) { name = f.Name };
			if (value != null) f.SetValue(c, value);
		}
	}

	/// <summary>Buttons wired to target's handlers as the inspector wires them (after Fill): each on the object the game shows and
	/// hides for it (OnCloseButton: the field m_CloseButtonObj or closeButtonObj), else on a child of the board (m_BoardObj, else
	/// target) named after it (CloseButton).</summary>
	static void Buttons(Component target, params string[] handlers)
	{
		Fill(target);
		var fields = target.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)).ToArray();
		var board = (fields.FirstOrDefault(f => f.Name == "m_BoardObj")?.GetValue(target) as GameObject)?.transform ?? target.transform;
		foreach (var h in handlers) {
			string name = h.Substring(2);
			var shown = fields.FirstOrDefault(f => string.Equals(f.Name.Replace("m_", ""), name + "Obj", StringComparison.OrdinalIgnoreCase));
			Wire((GameObject)shown?.GetValue(target) ?? Placeholder(board, name), target, h);
		}
	}

	/// <summary>Puts c's placeholders on the board they slide with (owner's m_BoardObj), each label on what the game shows and hides
	/// for it: owner's object of the same name, else the one it names (m_RestoreButtonLocalTextObj: m_RestoreButtonObj;
	/// m_HowToPlayButtonTextObj: the HowToPlayButton; m_Coin10PriceText: the Coin10Button).</summary>
	static void OnBoard(Component c, Component owner = null)
	{
		owner = owner ?? c;
		var board = (GameObject)owner.GetType().GetField("m_BoardObj").GetValue(owner);
		bool Label(string name) => name.Contains("Text") || name.Contains("Local");
		var carriers = Objects(owner).Where(o => owner != c || !Label(o.name))
			.Concat(board.transform.Cast<Transform>().Select(t => (name: t.name, go: t.gameObject))).ToList();
		foreach (var (name, go) in Objects(c)) {
			if (go == board || go.transform.parent != c.transform || go.GetComponent<MonoBehaviour>() != null) continue;
			var on = !Label(name) ? board : carriers.FirstOrDefault(o => o.name == name && owner != c).go
				?? carriers.FirstOrDefault(o => o.go != go && Key(o.name) == Key(name)).go ?? board;
			go.transform.SetParent(on.transform, false);
		}
	}
	static string Key(string name) => System.Text.RegularExpressions.Regex.Replace(name, "^m_|Text|Local|Price|Button|Image|Obj", "").ToLowerInvariant();
	static IEnumerable<(string name, GameObject go)> Objects(Component c) => c.GetType().GetFields()
		.Select(f => (f.Name, go: f.GetValue(c) is Component k ? k.gameObject : f.GetValue(c) as GameObject)).Where(o => o.go != null);

	/// <summary>A button on go whose click calls target's handler.</summary>
	static void Wire(GameObject go, Component target, string handler) =>
		(go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick.AddPersistentListener(target, handler);

	static string TextKey(string name) => name.Replace("Text", "").Replace("Local", "") + (name.Contains("Local") ? "+local" : "");
	static GameObject Placeholder(Component c, string name) =>
		c.transform.Find(name)?.gameObject ?? Child<RectTransform>(c, name).gameObject;

	static AnimationClip Clip(string name, float length, bool loop) =>
		new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
}
