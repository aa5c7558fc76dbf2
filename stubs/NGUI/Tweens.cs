// Stand-in for NGUI's tweens: each samples its curve once a frame while enabled, and at the end
// disables itself and calls onFinished once.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseOut, BounceIn }

	public delegate void OnFinished (UITweener tween);

	public OnFinished onFinished;
	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;
	protected float mElapsed;

	void Update () {
		mElapsed += Time.deltaTime;
		if (mElapsed < delay) return;

		float factor = duration > 0f ? Mathf.Clamp01 ((mElapsed - delay) / duration) : 1f;
		OnUpdate (Curve (factor));

		if (factor >= 1f) {
			enabled = false;
			if (onFinished != null) onFinished (this);
		}
	}

	float Curve (float factor) {
		switch (method) {
			case Method.EaseOut:
				return Mathf.Sin (factor * Mathf.PI * 0.5f);
			case Method.BounceIn:
				return 1f - Bounce (1f - factor);
			default:
				return factor;
		}
	}

	/// <summary>
	/// Falls from 0 to 1 in three bounces of lessening height.
	/// </summary>
	static float Bounce (float t) {
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}

	protected abstract void OnUpdate (float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void OnUpdate (float factor) { transform.localPosition = from * (1f - factor) + to * factor; }
}

/// <summary>
/// Fades the widget on its object, or else the panel.
/// </summary>
public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;

	protected override void OnUpdate (float factor) {
		float value = from * (1f - factor) + to * factor;
		UIWidget widget = GetComponent<UIWidget> ();

		if (widget) widget.alpha = value;
		else GetComponent<UIPanel> ().alpha = value;
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;

	public Color color {
		get { return GetComponent<UIWidget> ().color; }
		set { GetComponent<UIWidget> ().color = value; }
	}

	protected override void OnUpdate (float factor) { color = Color.Lerp (from, to, factor); }

	/// <summary>
	/// Tweens the object's widget from its colour to the given one, reusing its TweenColor.
	/// </summary>
	public static TweenColor Begin (GameObject go, float duration, Color color) {
		TweenColor tween = go.GetComponent<TweenColor> ();
		if (!tween) tween = go.AddComponent<TweenColor> ();

		tween.from = tween.color;
		tween.to = color;
		tween.duration = duration;
		tween.mElapsed = 0f;
		tween.enabled = true;
		return tween;
	}
}
