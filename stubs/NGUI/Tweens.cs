// Stand-in for NGUI's tweens: a tween advances each frame (in real time, so a paused game still
// animates its panels), applies its value, and when a Once tween ends it disables itself and sends
// callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	float direction = 1f;
	float startTime = -1f;

	public float tweenFactor { get { return factor; } }

	static float Now { get { return Time.realtimeSinceStartup; } }

	void OnEnable() { startTime = -1f; }

	void Update()
	{
		if (startTime < 0f) startTime = Now + delay;
		if (Now < startTime) return;
		float step = ignoreTimeScale ? Time.FrameStep : Time.deltaTime;
		factor += (duration > 0f ? step / duration : 1f) * direction;
		if (style == Style.Loop && factor > 1f) factor -= 1f;
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		bool finished = style == Style.Once && (factor >= 1f || factor <= 0f);
		factor = Mathf.Clamp01(factor);
		Sample(factor, finished);
		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Sample(float f, bool isFinished)
	{
		// Easing here is quadratic (EaseIn turns 0.5 into 0.25), whereas NGUI's UITweener eases
		// along sine curves, so eased tweens meet the same ends by a slightly different path.
		float v = method == Method.EaseIn ? f * f : method == Method.EaseOut ? 1f - (1f - f) * (1f - f)
			: method == Method.EaseInOut ? (f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f)) : f;
		OnUpdate(v, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Plays towards the end (forward) or back towards the start.</summary>
	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		if (forward && factor >= 1f) factor = 0f;
		if (!forward && factor <= 0f) factor = 1f;
		startTime = -1f;
		enabled = true;
	}

	/// <summary>Goes back to the start of the current direction and applies it.</summary>
	public void Reset()
	{
		factor = direction < 0f ? 1f : 0f;
		Sample(factor, false);
	}

	/// <summary>Starts a tween of type T on go from the beginning; the finish callback is cleared.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0f;
		tween.direction = 1f;
		tween.style = Style.Once;
		tween.eventReceiver = null;
		tween.callWhenFinished = null;
		tween.startTime = -1f;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float f, bool isFinished) { position = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float f, bool isFinished) { scale = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { color = Color.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	public float alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1f; }
		set { foreach (UIWidget w in GetComponents<UIWidget>()) w.alpha = value; }
	}

	protected override void OnUpdate(float f, bool isFinished) { alpha = Mathf.Lerp(from, to, f); }
}

public class TweenTransform : UITweener
{
	public Transform from, to;

	protected override void OnUpdate(float f, bool isFinished)
	{
		if (from == null || to == null) return;
		transform.position = Vector3.Lerp(from.position, to.position, f);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, f);
	}
}
