// Stand-in for TouchScript's gestures (TouchScript.Gestures), which cannot be had here.
// Written from what Hero or Dead calls (FlickGesture.Flicked, ScreenFlickVector; TapGesture.Tapped), not from the library's code.
// No touch recognition: the host (the stand-in for the Unity player) raises a gesture on an object with Flick / Tap.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public abstract class Gesture : MonoBehaviour
	{
		// A gesture is recognized only on an active object whose gesture component is enabled.
		protected bool Recognizes => isActiveAndEnabled;
		// Handlers run as on a device: an exception in one is logged, not thrown at the host.
		protected void Raise(EventHandler<EventArgs> handler)
		{
			try { handler?.Invoke(this, EventArgs.Empty); } catch (Exception e) { Debug.LogException(e); }
		}
	}

	public class FlickGesture : Gesture
	{
		public event EventHandler<EventArgs> Flicked;
		public Vector2 ScreenFlickVector { get; private set; }

		/// <summary>For the host: a flick over this object by screenVector pixels; false when the gesture cannot be recognized now.</summary>
		public bool Flick(Vector2 screenVector)
		{
			if (!Recognizes) return false;
			ScreenFlickVector = screenVector;
			Raise(Flicked);
			return true;
		}
	}

	public class TapGesture : Gesture
	{
		public event EventHandler<EventArgs> Tapped;

		/// <summary>For the host: a tap on this object; false when the gesture cannot be recognized now.</summary>
		public bool Tap()
		{
			if (!Recognizes) return false;
			Raise(Tapped);
			return true;
		}
	}
}
