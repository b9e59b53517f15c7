// Stand-in for "Fade", a free screen-fade script (global namespace), which cannot be had here.
// Written from what Hero or Dead calls (TitleController: FadeIn(time, action), FadeOut(time), FadeOut(time, action)),
// not from the script's code. It fades a full-screen Image: FadeIn covers the screen (clear to opaque),
// FadeOut uncovers it, each over `time` seconds of game time, then runs the callback.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
	// the full-screen image; when unset, the Image on this object or on one of its children
	public Image fadeImage;

	float alpha = -1f, target, duration;
	bool running;
	Action onDone;

	// how much of the screen is covered: 0 clear, 1 opaque
	float Range => alpha < 0 ? (ImageNow()?.color.a ?? 0f) : alpha;

	public void FadeIn(float time, Action action) => Begin(1f, time, action);
	public void FadeOut(float time) => Begin(0f, time, null);
	public void FadeOut(float time, Action action) => Begin(0f, time, action);

	Image ImageNow()
	{
		if (fadeImage == null) fadeImage = GetComponent<Image>() ?? GetComponentInChildren<Image>();
		return fadeImage;
	}

	// A new fade replaces the one under way (its callback is dropped), starting from the present cover.
	void Begin(float to, float time, Action action)
	{
		alpha = Range;
		target = to;
		duration = time;
		onDone = action;
		running = true;
	}

	void Update()
	{
		if (!running) return;
		float step = duration <= 0f ? 1f : Time.deltaTime / duration;
		alpha = target > alpha ? Mathf.Min(target, alpha + step) : Mathf.Max(target, alpha - step);
		var img = ImageNow();
		if (img != null) { Color c = img.color; c.a = alpha; img.color = c; }
		if (alpha != target) return;
		running = false;
		var done = onDone;
		onDone = null;
		done?.Invoke();
	}
}
