// Stand-in for the Unity engine (UnityEngine), which cannot be had here.
// Written from what Hero or Dead calls (see ../shared/notes/members.md), not from Unity's code.
// It runs the game's scripts for real: objects, hierarchy, life cycle, messages, coroutines,
// time, a plain physics step with triggers, a pinhole camera, mouse input, legacy animation and PlayerPrefs.
// UnityEngine.StandIn.Engine is the frame loop the host (the stand-in for the Unity player) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum Space { World = 0, Self = 1 }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	// ------------------------------------------------------------------ math
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float this[int i]
		{
			// Any index other than 0 or 1 reads and writes z in this stub. Unity throws
			// IndexOutOfRangeException for an index outside 0..2.
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return LerpUnclamped(a, b, t); }
		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion Axis(Vector3 axis, float deg)
		{
			double h = deg * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		public static Quaternion AngleAxis(float angle, Vector3 axis) => Axis(axis.normalized, angle);
		// Unity order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public Vector3 eulerAngles
		{
			get
			{
				float r12 = 2 * (y * z - w * x);
				double ex, ey, ez;
				if (Math.Abs(r12) < 0.9999f) {
					ex = Math.Asin(-Math.Clamp(r12, -1f, 1f));
					ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				} else {
					ex = r12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
			set { this = Euler(value); }
		}
		static float Wrap(double rad)
		{
			double d = rad * 180.0 / Math.PI;
			d %= 360.0;
			if (d < 0) d += 360.0;
			if (d >= 359.9999) d = 0;
			return (float)d;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude < 1e-10f) return identity;
			Vector3 r = Vector3.Cross(up, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}
		static Quaternion FromBasis(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			float m00 = c0.x, m10 = c0.y, m20 = c0.z, m01 = c1.x, m11 = c1.y, m21 = c1.z, m02 = c2.x, m12 = c2.y, m22 = c2.z;
			float tr = m00 + m11 + m22;
			Quaternion q;
			if (tr > 0) {
				float s = (float)Math.Sqrt(tr + 1) * 2;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q;
		}
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized, b = to.normalized;
			float d = Vector3.Dot(a, b);
			if (d > 0.99999f) return identity;
			if (d < -0.99999f) {
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180, axis);
			}
			return AngleAxis((float)(Math.Acos(d) * 180 / Math.PI), Vector3.Cross(a, b));
		}
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color clear => new Color(0, 0, 0, 0);
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Log10(float f) => (float)Math.Log10(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
	}

	public static class Random
	{
		/// <summary>
		/// Values come from System.Random, so a seed set through Engine.Seed does not reproduce the
		/// sequence that Unity's own generator gives after Random.InitState.
		/// </summary>
		internal static System.Random rng = new System.Random();
		// Unity: the float form includes max, the int form excludes it; swapped bounds are allowed.
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min;
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Vector3 GetPoint(float d) => origin + dir * d;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public struct LayerMask
	{
		internal static readonly string[] names = new string[32];
		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
		}
		static int NameToLayer(string name) => Array.IndexOf(names, name);
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var n in layerNames) {
				int i = NameToLayer(n);
				if (i >= 0) mask |= 1 << i;
			}
			return mask;
		}
	}

	// ------------------------------------------------------------------ objects
	public class Object
	{
		string m_Name = "";
		internal bool destroyed;
		static int nextId;
		readonly int id = ++nextId;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString() => name + " (" + GetType().Name + ")";
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => id;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Instantiate(original, position, rotation);
		public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in Engine.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is T t) return t;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_ActiveSelf = true;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			bool rect = componentTypes.Any(t => typeof(RectTransform).IsAssignableFrom(t));
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.gameObject = this;
			components.Add(m_Transform);
			Engine.objects.Add(this);
			foreach (var t in componentTypes)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// This stub accepts any string as a tag. Unity throws for a tag that is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.gameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || destroyed) return;
			var before = Lifecycle.Snapshot(m_Transform);
			m_ActiveSelf = value;
			Lifecycle.Apply(before);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b) Engine.behaviours.Add(b);
			if (activeInHierarchy) Lifecycle.Activate(c);
			return c;
		}
		internal void AttachTransform(Transform t) { components[0] = t; m_Transform = t; t.gameObject = this; }

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components)
				if (!c.destroyed && c is T t) return t;
			return null;
		}
		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() where T : class
		{
			foreach (var go in m_Transform.Descendants())
				if (go.activeInHierarchy) { var c = go.GetComponent<T>(); if (c != null) return c; }
			return null;
		}

		public void SendMessage(string methodName) => Messages.Send(this, methodName, Messages.NoArg, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, Messages.NoArg, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, options);
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, Messages.NoArg, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value) => BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (var go in m_Transform.Descendants().ToArray())
				if (go.activeInHierarchy) any |= Messages.Deliver(go, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/')) {
				string[] parts = name.Trim('/').Split('/');
				foreach (var go in Engine.objects.ToArray()) {
					if (go.destroyed || go.transform.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
					Transform t = go.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return go;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (var go in Engine.objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in Engine.objects.ToArray())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; } }
		public Transform transform => m_GameObject.transform;
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public T GetComponent<T>() where T : class => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T[] GetComponents<T>() where T : class => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() where T : class => m_GameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, value, options);
		// Stand-in components copy their own state when instantiated (public fields are copied for them already).
		internal virtual void CopyFrom(Component source) { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		internal bool awoken, started, onEnableCalled;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) {
					if (value) Lifecycle.Enable(this); else Lifecycle.Disable(this);
				}
			}
		}
		public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, Messages.NoArg);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		// what it waits for
		internal int resumeFrame = -1;
		internal float resumeTime = -1;
		internal bool endOfFrame;
		internal Coroutine waitOn;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}
		internal bool Ready(bool atEndOfFrame)
		{
			if (done) return false;
			if (endOfFrame) return atEndOfFrame;
			if (atEndOfFrame) return false;
			if (waitOn != null) return waitOn.done;
			if (resumeTime >= 0) return Time.time >= resumeTime;
			return Time.frameCount >= resumeFrame;
		}
		internal void Step()
		{
			resumeFrame = -1; resumeTime = -1; endOfFrame = false; waitOn = null;
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) { resumeTime = Time.time + w.seconds; return; }
				if (y is WaitForEndOfFrame) { endOfFrame = true; return; }
				if (y is Coroutine c) { if (!c.done) { waitOn = c; return; } continue; }
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				resumeFrame = Time.frameCount + 1;
				return;
			}
		}
	}

	// ------------------------------------------------------------------ transform
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => children.Count;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			var before = Lifecycle.Snapshot(this);
			m_Parent?.children.Remove(this);
			m_Parent = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos; rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Lifecycle.Apply(before);
		}
		static float Div(float a, float b) => Math.Abs(b) < 1e-8f ? a : a / b;
		public void SetAsLastSibling()
		{
			if (m_Parent == null) return;
			m_Parent.children.Remove(this);
			m_Parent.children.Add(this);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		internal IEnumerable<GameObject> Descendants()
		{
			yield return gameObject;
			foreach (var c in children.ToArray())
				foreach (var g in c.Descendants()) yield return g;
		}

		public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>
		/// The point is built from the world rotation and the lossy scale. That equals Unity's
		/// matrix form only while no ancestor combines a rotation with non-uniform scale, because
		/// the resulting skew cannot be held in lossyScale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space space)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}
		internal override void CopyFrom(Component source)
		{
			var s = (Transform)source;
			localPosition = s.localPosition; localRotation = s.localRotation; localScale = s.localScale;
		}
	}

	public class RectTransform : Transform { }

	// ------------------------------------------------------------------ time, debug, input, screen, application
	public static class Time
	{
		internal static float m_Time, m_DeltaTime, m_FixedTime, m_Real;
		internal static bool inFixedStep;
		internal static int m_Frame;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime => inFixedStep ? fixedDeltaTime : m_DeltaTime;
		public static float time => inFixedStep ? m_FixedTime : m_Time;
		/// <summary>
		/// This counts only the dt values the host passes to Engine.Step, so it stands still
		/// between frames. Unity reads a real clock that advances on its own.
		/// </summary>
		public static float realtimeSinceStartup => m_Real;
		public static int frameCount => m_Frame;
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static void Log(object message) => Engine.Write(LogType.Log, message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Engine.Write(LogType.Warning, message?.ToString() ?? "Null");
		public static void LogError(object message) => Engine.Write(LogType.Error, message?.ToString() ?? "Null");
		public static void LogException(Exception e) => Engine.Write(LogType.Exception, e.ToString());
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 750 by 1334 pixels here, whatever the host window is. Unity
		/// reports the actual screen or window size.
		/// </summary>
		public static int width => 750;
		public static int height => 1334;
	}

	public static class Input
	{
		internal static bool held, down, up;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is ever reported, and it comes from the host's MouseDown and MouseUp
		/// calls. Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
	}

	public static class Application
	{
		/// <summary>
		/// These are fixed answers: always Android, always reachable over a local network, always
		/// playing, and OpenURL only prints the link. Unity reports the real platform and
		/// connection, and its OpenURL opens the page.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isPlaying => true;
		public static void OpenURL(string url) => Engine.Print("[OpenURL] " + url);
	}

	// A key-value file, written on Save (and by the host when the player quits).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		/// <summary>
		/// When no file is set (path is null), nothing is read and Save writes nothing, so values
		/// live only in memory. Unity keeps PlayerPrefs in per-application platform storage.
		/// </summary>
		internal static string path;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (path != null && File.Exists(path)) {
					foreach (var line in File.ReadAllLines(path, Encoding.UTF8)) {
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = Unescape(f[0]), v = Unescape(f[2]);
						switch (f[1]) {
							case "int": values[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
							case "float": values[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
							default: values[key] = v; break;
						}
					}
				}
				return values;
			}
		}
		internal static void Reset(string file) { path = file; values = null; }
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				} else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			if (path == null) return;
			var sb = new StringBuilder();
			foreach (var kv in Values.OrderBy(k => k.Key, StringComparer.Ordinal)) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}
	}

	// ------------------------------------------------------------------ assets
	public class Material : Object
	{
		public Material(Material source) { if (source != null) { name = source.name; color = source.color; } }
		/// <summary>
		/// The shader argument is ignored, so the new material has a white color and an empty name.
		/// Unity builds the material from that shader.
		/// </summary>
		public Material(Shader shader) { }
		public Color color { get; set; } = Color.white;
	}
	/// <summary>
	/// Any name gives a new shader here. Unity returns null for a shader it cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
	public class Texture : Object { public int width { get; protected set; } public int height { get; protected set; } }
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
	public class Sprite : Object { }
	public class AudioClip : Object { public float length { get; set; } }
	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; } = WrapMode.Loop;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		// Missing art comes back as a blank placeholder texture of that name.
		public static Object Load(string path)
		{
			// Unity returns null for a path with no asset. Here every later Load of that path
			// returns the same cached placeholder.
			if (!assets.TryGetValue(path, out var o)) {
				o = new Texture2D(2, 2) { name = path };
				assets[path] = o;
			}
			return o;
		}
	}

	// ------------------------------------------------------------------ rendering, audio, animation
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// The getter returns the stored reference as it is. Unity's material getter gives the
		/// renderer its own copy of a shared material on first use, so here a color change reaches
		/// every renderer that holds the same material.
		/// </summary>
		public Material material { get; set; }
		internal override void CopyFrom(Component source) { var s = (Renderer)source; enabled = s.enabled; material = s.material; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					var c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		float Aspect => (float)pixelWidth / pixelHeight;
		Vector3 ViewDir(float sx, float sy)
		{
			float nx = 2f * sx / pixelWidth - 1f, ny = 2f * sy / pixelHeight - 1f;
			return new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * ViewDir(p.x, p.y));
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * (ViewDir(p.x, p.y) * p.z);
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			if (Math.Abs(c.z) < 1e-6f) c.z = 1e-6f;
			float nx = c.x / (c.z * TanHalf * Aspect), ny = c.y / (c.z * TanHalf);
			return new Vector3((nx + 1f) * 0.5f * pixelWidth, (ny + 1f) * 0.5f * pixelHeight, c.z);
		}
		internal override void CopyFrom(Component source) { fieldOfView = ((Camera)source).fieldOfView; }
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
			cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		// The canvas covers the screen with its pivot in the middle.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// The camera argument and the rect's rotation, size and pivot are all ignored, and the
			// result is always true. Unity projects the point through the camera onto the rect's
			// plane and returns false when it cannot.
			Vector3 canvasPoint = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, 0);
			Vector3 scale = rect.lossyScale;
			Vector3 origin = rect.root == rect ? Vector3.zero : rect.position;
			localPoint = new Vector2((canvasPoint.x - origin.x) / (scale.x == 0 ? 1 : scale.x), (canvasPoint.y - origin.y) / (scale.y == 0 ? 1 : scale.y));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop or a disable, even for a clip that does not loop. In
		/// Unity it turns false once such a clip reaches its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		void OnDisable() { isPlaying = false; }
		internal override void CopyFrom(Component source) { var s = (AudioSource)source; clip = s.clip; volume = s.volume; loop = s.loop; }
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
		internal string name;
		internal float length, time;
		internal WrapMode wrapMode;
		internal AnimationState Copy() => new AnimationState { name = name, speed = speed, length = length, wrapMode = wrapMode };
	}

	// Legacy animation: named clips with a length; a clip that does not loop stops once it has run its length.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;
		readonly Queue<string> queued = new Queue<string>();

		public void AddClip(AnimationClip c, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = c.length, wrapMode = c.wrapMode };
		}
		/// <summary>
		/// An unknown name makes a new one-second looping state here. Unity's indexer gives null
		/// for a clip the component does not have.
		/// </summary>
		public AnimationState this[string name] => State(name);
		AnimationState State(string name)
		{
			if (!states.TryGetValue(name, out var s)) {
				// a clip the scene gives no length for loops
				s = new AnimationState { name = name, length = 1f, wrapMode = WrapMode.Loop };
				states[name] = s;
			}
			return s;
		}
		void Begin(string name) { current = State(name); current.time = 0; }
		/// <summary>
		/// This returns true for any name, with no clip check. Unity's Play returns false when
		/// there is no clip of that name.
		/// </summary>
		public bool Play(string name)
		{
			queued.Clear();
			Begin(name);
			return true;
		}
		public AnimationState PlayQueued(string name)
		{
			if (current == null) Play(name); else queued.Enqueue(name);
			return State(name);
		}
		public void Stop()
		{
			current = null;
			queued.Clear();
		}
		public bool IsPlaying(string name) => current != null && current.name == name;
		void Update()
		{
			if (current == null) return;
			current.time += Time.deltaTime * current.speed;
			bool loops = current.wrapMode == WrapMode.Loop || current.wrapMode == WrapMode.PingPong || current.wrapMode == WrapMode.ClampForever;
			if (!loops && current.time >= current.length) {
				current = null;
				if (queued.Count > 0) Begin(queued.Dequeue());
			}
		}
		internal override void CopyFrom(Component source)
		{
			foreach (var kv in ((Animation)source).states) states[kv.Key] = kv.Value.Copy();
		}
	}

	// A placeholder effect: it plays for a second after it is activated.
	public class ParticleSystem : Component
	{
		const float duration = 1f;
		float startTime;
		/// <summary>
		/// withChildren is ignored and nothing is emitted; the answer depends only on the time
		/// since the last OnEnable. Unity's IsAlive asks whether the system still has live
		/// particles or is still emitting.
		/// </summary>
		public bool IsAlive(bool withChildren) => Time.time - startTime < duration;
		void OnEnable() { startTime = Time.time; }
	}

	// ------------------------------------------------------------------ physics
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent) {
					var rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		// world-space bounds of the shape
		internal virtual void WorldBox(out Vector3 min, out Vector3 max) { Box(Vector3.zero, Vector3.one, out min, out max); }
		protected void Box(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Vector3 h = size * 0.5f;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
				Vector3 w = transform.TransformPoint(corner);
				min = Vector3.Min(min, w); max = Vector3.Max(max, w);
			}
		}
		internal override void CopyFrom(Component source) { var s = (Collider)source; enabled = s.enabled; isTrigger = s.isTrigger; }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override void WorldBox(out Vector3 min, out Vector3 max) { Box(center, size, out min, out max); }
		internal override void CopyFrom(Component source) { base.CopyFrom(source); var s = (BoxCollider)source; center = s.center; size = s.size; }
	}
	// The mesh itself is not had: a mesh collider is the unit box of its transform.
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		internal Vector3? movePosition;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 p) { movePosition = p; }
		// a force over one physics step, on a body of mass 1
		public void AddForce(Vector3 f) { velocity += f * Time.fixedDeltaTime; }
		public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z) * Time.fixedDeltaTime; }
		internal override void CopyFrom(Component source)
		{
			var s = (Rigidbody)source;
			useGravity = s.useGravity; isKinematic = s.isKinematic; velocity = s.velocity; angularVelocity = s.angularVelocity;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		internal static IEnumerable<Collider> Live() =>
			Engine.objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

		internal static bool Overlap(Collider a, Collider b)
		{
			a.WorldBox(out var amin, out var amax);
			b.WorldBox(out var bmin, out var bmax);
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}
		static bool SphereBox(Vector3 c, float r, Vector3 min, Vector3 max)
		{
			Vector3 p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
			return (p - c).sqrMagnitude <= r * r;
		}

		/// <summary>
		/// Each collider is tested as its world-axis box rather than its real shape, and no layer
		/// mask is applied. A sphere near a box's corner, or beside a rotated collider, can match
		/// here where Unity would not.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var list = new List<Collider>();
			foreach (var c in Live()) {
				c.WorldBox(out var min, out var max);
				if (SphereBox(position, radius, min, max)) list.Add(c);
			}
			return list.ToArray();
		}

		/// <summary>
		/// Shapes are world-axis boxes here too. A ray that starts inside a box hits it at distance
		/// 0, whereas Unity skips colliders that contain the ray's origin. Only the collider of the
		/// hit is filled in.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			float best = float.MaxValue;
			foreach (var c in Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.WorldBox(out var min, out var max);
				if (!RayBox(ray, min, max, out float d)) continue;
				if (d <= maxDistance && d < best) {
					best = d;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return best < float.MaxValue;
		}
		static bool RayBox(Ray ray, Vector3 min, Vector3 max, out float dist)
		{
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f) {
					if (o < min[i] || o > max[i]) { dist = 0; return false; }
				} else {
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
					tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
					if (tmin > tmax) { dist = 0; return false; }
				}
			}
			dist = tmin;
			return true;
		}
	}
}

namespace UnityEngine.StandIn
{
	// Messages by name, as Unity sends them: private methods and base-class methods too; an override is called once.
	internal static class Messages
	{
		internal static readonly object NoArg = new object();
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			var seen = new HashSet<int>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1 || seen.Contains(n)) continue;
					seen.Add(n);
					list.Add(m);
				}
			}
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		internal static MethodInfo Find(Type type, string name, object value)
		{
			MethodInfo none = null, one = null;
			foreach (var m in Candidates(type, name)) {
				var ps = m.GetParameters();
				if (ps.Length == 0) none = m;
				else if (value != NoArg && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
				else if (value == NoArg && one == null) one = m;
			}
			if (value != NoArg) return one ?? none;
			return none ?? one;
		}

		internal static void Invoke(Component target, MethodInfo m, object value)
		{
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) {
				if (value == NoArg) {
					Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + "\nCalling function " + m.Name + " with no parameters but the function requires 1.");
					return;
				}
				args = new[] { value };
			}
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			}
		}

		// Calls the method on every script of the object that has it; true when one had it.
		internal static bool Deliver(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (var c in go.components.ToArray()) {
				if (!(c is MonoBehaviour) || c.destroyed || go.destroyed) continue;
				var m = Find(c.GetType(), name, value);
				if (m == null) continue;
				any = true;
				Invoke(c, m, value);
			}
			return any;
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			if (!Deliver(go, name, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Engine callbacks (Awake, Update, OnTriggerEnter, ...) on any component that declares them.
		internal static void Call(Component c, string name, object value = null)
		{
			var m = Find(c.GetType(), name, value ?? NoArg);
			if (m == null) return;
			if (m.GetParameters().Length == 1 && value == null) return;
			Invoke(c, m, value ?? NoArg);
		}
		internal static bool Has(Component c, string name) => Candidates(c.GetType(), name).Length > 0;
	}

	internal static class Lifecycle
	{
		internal static List<(GameObject go, bool active)> Snapshot(Transform root) =>
			root.Descendants().Select(g => (g, g.activeInHierarchy)).ToList();

		internal static void Apply(List<(GameObject go, bool active)> before)
		{
			foreach (var (go, was) in before) {
				bool now = go.activeInHierarchy;
				if (was == now) continue;
				foreach (var c in go.components.ToArray()) {
					if (now) Activate(c); else Deactivate(c);
				}
				if (!now) foreach (var c in go.components.OfType<MonoBehaviour>()) c.StopAllCoroutines();
			}
		}

		internal static void Activate(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b) {
				if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake"); }
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
			} else Messages.Call(c, "OnEnable");
		}
		internal static void Deactivate(Component c)
		{
			if (c is Behaviour b) { if (b.enabled) Disable(b); }
		}
		internal static void Enable(Behaviour b)
		{
			if (b.onEnableCalled) return;
			b.onEnableCalled = true;
			Messages.Call(b, "OnEnable");
			if (!b.started) Engine.startQueue.Add(b);
		}
		internal static void Disable(Behaviour b)
		{
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Messages.Call(b, "OnDisable");
		}
	}

	// Instantiate: a deep copy of the hierarchy; each component a new instance whose serialized fields are
	// copied, with references into the copied hierarchy pointed at the copies.
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return CloneAsset(original);
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, null, map);
			foreach (var kv in map)
				if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
			clone.name = src.name + "(Clone)";
			clone.transform.localPosition = pos ?? src.transform.position;
			clone.transform.localRotation = rot ?? src.transform.rotation;
			clone.transform.localScale = src.transform.localScale;
			clone.SetActive(src.activeSelf);
			return map[original];
		}

		static Object CloneAsset(Object o)
		{
			// An asset copy is a fresh instance of the same type that keeps only the name, with
			// "(Clone)" appended. Unity's Instantiate copies the asset's data, such as a
			// material's color.
			var c = (Object)Activator.CreateInstance(o.GetType(), true);
			c.name = o.name + "(Clone)";
			return c;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = parent == null ? false : src.activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			if (src.transform.GetType() != typeof(Transform))
				go.AttachTransform((Transform)Activator.CreateInstance(src.transform.GetType(), true));
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) {
				go.transform.m_Parent = parent;
				parent.children.Add(go.transform);
			}
			go.transform.CopyFrom(src.transform);
			foreach (var c in src.components) {
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				if (nc is Behaviour nb) { nb.enabled = ((Behaviour)c).enabled; Engine.behaviours.Add(nb); }
				map[c] = nc;
			}
			foreach (var child in src.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (dst is Transform) return;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				if (t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine") continue;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.IsInitOnly || !Serializable(f.FieldType)) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map));
				}
			}
			dst.CopyFrom(src);
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(Copy(e, map));
					return nl;
			}
			Type t = v.GetType();
			if (t.IsValueType) return v;
			var n = Activator.CreateInstance(t, true);
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(n, Copy(f.GetValue(v), map));
			return n;
		}
	}

	// The frame loop the host drives, and the engine's lists.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Behaviour> startQueue = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<(float at, Action action)> timers = new List<(float, Action)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static float fixedAccumulator;
		static GameObject prefabRoot;

		/// <summary>The active scene objects at the top of the hierarchy, in the order they were made.</summary>
		public static GameObject[] Roots => objects.Where(o => !o.destroyed && o.activeInHierarchy && o.transform.parent == null).ToArray();

		/// <summary>Every log line (Debug.Log and the engine's errors), as "Type: text".</summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>What a device would show (opened URLs, dialogs, shares, ads), in order.</summary>
		public static readonly List<string> printed = new List<string>();
		/// <summary>Where log lines and printed lines go besides the lists (the host prints them).</summary>
		public static Action<string> output = Console.WriteLine;
		public static bool echoLog = true;

		internal static void Write(LogType type, string text)
		{
			string line = type + ": " + text;
			log.Add(line);
			if (echoLog || type == LogType.Error || type == LogType.Exception) output?.Invoke(line);
		}
		/// <summary>A line a device would show.</summary>
		public static void Print(string line) { printed.Add(line); output?.Invoke(line); }
		/// <summary>Errors and exceptions logged so far.</summary>
		public static IEnumerable<string> Errors => log.Where(l => l.StartsWith("Error:") || l.StartsWith("Exception:"));

		/// <summary>Runs an action on the frame loop after that many seconds of unscaled time.</summary>
		public static void After(float seconds, Action action) { timers.Add((Time.m_Real + seconds, action)); }

		/// <summary>Starts a new, empty world; PlayerPrefs come from (and save to) the given file.</summary>
		public static void Reset(string prefsPath)
		{
			foreach (var go in objects.ToArray()) DestroyNow(go, false);
			objects.Clear(); behaviours.Clear(); startQueue.Clear(); coroutines.Clear();
			destroyQueue.Clear(); timers.Clear(); touching.Clear();
			prefabRoot = null;
			Time.m_Time = Time.m_DeltaTime = Time.m_FixedTime = Time.m_Real = 0;
			Time.m_Frame = 0; Time.timeScale = 1; fixedAccumulator = 0;
			Input.held = Input.down = Input.up = false; Input.mousePosition = Vector3.zero;
			Resources.assets.Clear();
			log.Clear(); printed.Clear();
			PlayerPrefs.Reset(prefsPath);
		}

		/// <summary>Gives a layer index a name (as the project settings would).</summary>
		public static void NameLayer(int index, string name) { LayerMask.names[index] = name; }
		/// <summary>Makes Random repeatable.</summary>
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }

		/// <summary>An inactive holder: objects under it are prefabs (not awake, not found, instantiated as active roots).</summary>
		public static GameObject PrefabRoot
		{
			get
			{
				if (prefabRoot == null) { prefabRoot = new GameObject("[prefabs]"); prefabRoot.m_ActiveSelf = false; }
				return prefabRoot;
			}
		}

		// mouse, set by the host between frames
		public static void MouseDown(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); Input.held = true; Input.down = true; }
		public static void MouseMove(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void MouseUp() { Input.held = false; Input.up = true; }

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroyQueue.Add((obj, Time.m_Time + delay));
		}

		/// <summary>One frame.</summary>
		public static void Step(float dt)
		{
			Time.m_Frame++;
			Time.m_Real += dt;
			Time.m_DeltaTime = dt * Time.timeScale;
			Time.m_Time += Time.m_DeltaTime;

			RunStarts();
			fixedAccumulator += Time.m_DeltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.m_FixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try {
					CallAll("FixedUpdate");
					PhysicsStep();
				} finally { Time.inFixedStep = false; }
			}
			RunStarts();
			CallAll("Update");
			RunCoroutines(false);
			RunTimers();
			CallAll("LateUpdate");
			RunCoroutines(true);
			RunDestroys();
			Input.down = Input.up = false;
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0) {
				var ready = startQueue.Where(b => b.destroyed || (b.enabled && b.gameObject.activeInHierarchy)).ToList();
				if (ready.Count == 0) return;
				foreach (var b in ready) {
					startQueue.Remove(b);
					if (b.destroyed || b.started) continue;
					b.started = true;
					Messages.Call(b, "Start");
				}
			}
		}

		static void CallAll(string name)
		{
			foreach (var b in behaviours.ToArray()) {
				if (b.destroyed || !b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (Messages.Has(b, name)) Messages.Call(b, name);
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray()) {
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					if (co.done || co.owner.destroyed) coroutines.Remove(co);
					continue;
				}
				if (co.Ready(endOfFrame)) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunTimers()
		{
			var due = timers.Where(t => t.at <= Time.m_Real).ToList();
			foreach (var t in due) {
				timers.Remove(t);
				try { t.action(); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		static void PhysicsStep()
		{
			// Bodies move only by velocity, gravity and spin. Solid colliders pass through one
			// another and only trigger pairs get messages, unlike Unity, which resolves contacts
			// and sends OnCollision messages.
			float dt = Time.fixedDeltaTime;
			foreach (var go in objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				var rb = go.GetComponent<Rigidbody>();
				if (rb == null) continue;
				if (rb.movePosition.HasValue) { rb.transform.position = rb.movePosition.Value; rb.movePosition = null; }
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += Physics.gravity * dt;
				if (rb.velocity.sqrMagnitude > 0) rb.transform.position = rb.transform.position + rb.velocity * dt;
				Vector3 w = rb.angularVelocity;
				if (w.sqrMagnitude > 0)
					rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * 180f / (float)Math.PI, w) * rb.transform.rotation;
			}

			var cols = Physics.Live().ToArray();
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++) {
				for (int j = i + 1; j < cols.Length; j++) {
					Collider a = cols[i], b = cols[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.gameObject == b.gameObject) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null) continue;
					if (ra != null && ra == rb) continue;
					if (Physics.Overlap(a, b)) now.Add((a, b));
				}
			}
			var nowSet = new HashSet<(Collider, Collider)>(now);
			var entered = now.Where(p => !touching.Contains(p)).ToList();
			var stayed = now.Where(p => touching.Contains(p)).ToList();
			var exited = touching.Where(p => !nowSet.Contains(p) && Alive(p.Item1) && Alive(p.Item2)).ToList();
			touching.Clear();
			foreach (var p in now) touching.Add(p);
			foreach (var p in entered) Trigger("OnTriggerEnter", p);
			foreach (var p in stayed) Trigger("OnTriggerStay", p);
			foreach (var p in exited) Trigger("OnTriggerExit", p);
		}
		static bool Alive(Collider c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
		static void Trigger(string name, (Collider a, Collider b) p)
		{
			TriggerOne(name, p.a, p.b);
			TriggerOne(name, p.b, p.a);
		}
		static void TriggerOne(string name, Collider self, Collider other)
		{
			if (!Alive(self) || !Alive(other)) return;
			Messages.Deliver(self.gameObject, name, other);
			var rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy)
				Messages.Deliver(rb.gameObject, name, other);
		}

		static void RunDestroys()
		{
			var due = destroyQueue.Where(d => d.at <= Time.m_Time).ToList();
			foreach (var d in due) destroyQueue.Remove(d);
			foreach (var d in due) {
				if (d.obj.destroyed) continue;
				if (d.obj is GameObject go) DestroyNow(go, true);
				else if (d.obj is Transform t) DestroyNow(t.gameObject, true);
				else if (d.obj is Component c) DestroyComponent(c, true);
				else d.obj.destroyed = true;
			}
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(o => o.destroyed);
		}

		static void DestroyComponent(Component c, bool callbacks)
		{
			if (callbacks && c is Behaviour b && b.gameObject.activeInHierarchy) {
				Lifecycle.Deactivate(b);
				if (b.awoken) Messages.Call(b, "OnDestroy");
			}
			if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void DestroyNow(GameObject go, bool callbacks)
		{
			if (go.destroyed) return;
			var all = go.transform.Descendants().ToList();
			if (callbacks) {
				foreach (var g in all)
					if (g.activeInHierarchy)
						foreach (var c in g.components.OfType<Behaviour>().ToArray()) Lifecycle.Deactivate(c);
				foreach (var g in all)
					foreach (var c in g.components.OfType<Behaviour>().ToArray())
						if (c.awoken) Messages.Call(c, "OnDestroy");
			}
			go.transform.m_Parent?.children.Remove(go.transform);
			go.transform.m_Parent = null;
			foreach (var g in all) {
				foreach (var c in g.components) { if (c is MonoBehaviour mb) mb.StopAllCoroutines(); c.destroyed = true; }
				g.destroyed = true;
			}
		}
	}
}

// Scene loading is not called; the namespace is only imported.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
