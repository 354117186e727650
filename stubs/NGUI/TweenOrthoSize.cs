// Stand-in for NGUI (Tasharen) TweenOrthoSize: tweens the orthographic size of the object's camera.
using UnityEngine;

public class TweenOrthoSize : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null) cam.orthographicSize = Mathf.Lerp(from, to, factor);
	}

	public static TweenOrthoSize Begin(GameObject go, float duration, float to)
	{
		TweenOrthoSize tween = Begin<TweenOrthoSize>(go, duration);
		Camera cam = go.GetComponent<Camera>();
		tween.from = cam != null ? cam.orthographicSize : to;
		tween.to = to;
		return tween;
	}
}
