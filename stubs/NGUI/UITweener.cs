// Stand-in for NGUI (Tasharen) UITweener: base of the tweens. Moves its value from 'from' to 'to'
// over 'duration' after 'delay', in real time as NGUI does, then disables itself and calls onFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		BounceIn,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public float duration = 1f;
	public float delay = 0f;
	public OnFinished onFinished;

	float mElapsed;
	float mLastTime = -1f;

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		mElapsed += mLastTime < 0f ? 0f : now - mLastTime;
		mLastTime = now;
		if (mElapsed < delay) return;
		float factor = duration > 0f ? Mathf.Clamp01((mElapsed - delay) / duration) : 1f;
		OnUpdate(Ease(factor));
		if (factor < 1f) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
	}

	float Ease(float t)
	{
		if (method == Method.EaseIn) return 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - t));
		if (method == Method.BounceIn) return 1f - BounceOut(1f - t);
		return t;
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}

	protected abstract void OnUpdate(float factor);

	// Adds the tween to the object, or restarts the one it has.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.mElapsed = 0f;
		tween.mLastTime = Time.realtimeSinceStartup;
		tween.enabled = true;
		return tween;
	}
}
