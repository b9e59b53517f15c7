// Stand-in for Unity's UI library (UnityEngine.UI), which cannot be had here.
// Written from what Hero or Dead calls (see ../shared/notes/members.md), not from Unity's code:
// Graphic.color, Text (text, fontSize), Image.sprite, RawImage.texture, Slider.value with onValueChanged.
// They keep their values (a device would draw them); Instantiate copies them (CopyFrom).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		public virtual Color color { get; set; } = Color.white;
		internal override void CopyFrom(Component source) { color = ((Graphic)source).color; }
	}

	public class Text : Graphic
	{
		public virtual string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			var s = (Text)source;
			text = s.text; fontSize = s.fontSize;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		internal override void CopyFrom(Component source) { base.CopyFrom(source); sprite = ((Image)source).sprite; }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
		internal override void CopyFrom(Component source) { base.CopyFrom(source); texture = ((RawImage)source).texture; }
	}

	// A slider: its value stays within minValue..maxValue; a new value is reported to onValueChanged.
	public class Slider : Behaviour
	{
		public class SliderEvent
		{
			internal readonly List<Action<float>> listeners = new List<Action<float>>();
			public void AddListener(Action<float> call) { if (call != null) listeners.Add(call); }
			public void RemoveListener(Action<float> call) { listeners.Remove(call); }
			public void Invoke(float value)
			{
				foreach (var l in listeners.ToArray()) {
					try { l(value); } catch (Exception e) { Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
				}
			}
		}

		float m_Min, m_Max = 1f, m_Value;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get { return m_Min; } set { m_Min = value; Set(m_Value); } }
		public float maxValue { get { return m_Max; } set { m_Max = value; Set(m_Value); } }
		public float value { get { return m_Value; } set { Set(value); } }

		void Set(float v)
		{
			v = m_Min <= m_Max ? Mathf.Clamp(v, m_Min, m_Max) : Mathf.Clamp(v, m_Max, m_Min);
			if (v == m_Value) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}

		// The wiring goes with the copy, as the inspector's does: a listener on a component inside the
		// copied hierarchy is pointed at that component's copy.
		internal override void CopyFrom(Component source)
		{
			var s = (Slider)source;
			m_Min = s.m_Min; m_Max = s.m_Max; m_Value = s.m_Value;
			onValueChanged = new SliderEvent();
			foreach (var l in s.onValueChanged.listeners) {
				object target = Counterpart(l.Target, s, this);
				onValueChanged.AddListener(ReferenceEquals(target, l.Target) ? l : (Action<float>)Delegate.CreateDelegate(typeof(Action<float>), target, l.Method));
			}
		}

		// The component in the copy (dst's hierarchy) that stands where c stands in the original (src's).
		static object Counterpart(object target, Component src, Component dst)
		{
			if (!(target is Component c) || c.gameObject == null) return target;
			Transform s = src.transform, d = dst.transform;
			while (d.parent != null) { d = d.parent; s = s.parent; }
			var path = new List<int>();
			for (Transform t = c.transform; !ReferenceEquals(t, s); t = t.parent) {
				if (ReferenceEquals(t, null)) return target;
				path.Add(t.GetSiblingIndex());
			}
			for (int i = path.Count - 1; i >= 0; i--) d = d.GetChild(path[i]);
			int index = Array.IndexOf(c.gameObject.GetComponents<Component>(), c);
			var comps = d.gameObject.GetComponents<Component>();
			return index >= 0 && index < comps.Length && comps[index].GetType() == c.GetType() ? comps[index] : target;
		}
	}
}
