// Stand-in for Unity's UI library (UnityEngine.UI), which cannot be had here.
// Written from what Hero or Dead calls (see ../shared/notes/members.md), not from Unity's code:
// Graphic.color, Text (text, fontSize), Image.sprite, RawImage.texture, Slider.value with onValueChanged; Button.onClick
// with the calls the scene wires to it (the host's only way to run a handler).
// They keep their values (a device would draw them); Instantiate copies them (CopyFrom; a button's calls as serialized fields).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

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

	// A slider: its value stays within 0..1; a new value is reported to onValueChanged.
	public class Slider : Behaviour
	{
		public class SliderEvent
		{
			internal readonly List<Action<float>> listeners = new List<Action<float>>();
			public void AddListener(Action<float> call) { if (call != null) listeners.Add(call); }
			public void Invoke(float value)
			{
				foreach (var l in listeners.ToArray()) {
					try { l(value); } catch (Exception e) { Debug.LogException(e); }
				}
			}
		}

		float m_Value;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}

		internal override void CopyFrom(Component source) { m_Value = ((Slider)source).m_Value; }
	}

	// A button: a press runs the persistent calls the scene wired to it, as Unity's inspector does (a target component and one
	// of its public methods); Instantiate copies them, pointed at the copy's components.
	public class Button : Behaviour
	{
		[Serializable]
		public class ButtonClickedEvent
		{
			[Serializable]
			class PersistentCall { public Object target; public string methodName; }
			[SerializeField] List<PersistentCall> m_Calls = new List<PersistentCall>();

			public void AddPersistentListener(Object target, string methodName) { m_Calls.Add(new PersistentCall { target = target, methodName = methodName }); }
			public int GetPersistentEventCount() => m_Calls.Count;
			public Object GetPersistentTarget(int index) => m_Calls[index].target;
			public string GetPersistentMethodName(int index) => m_Calls[index].methodName;

			public void Invoke()
			{
				foreach (var call in m_Calls.ToArray()) {
					var m = call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
					if (m == null) Debug.LogError("Button: " + call.target.GetType().Name + " has no public " + call.methodName + "()");
					else Messages.Invoke((Component)call.target, m, Messages.NoArg);
				}
			}
		}

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick => m_OnClick;
	}
}
