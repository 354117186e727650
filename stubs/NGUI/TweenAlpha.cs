// Stand-in for NGUI (Tasharen) TweenAlpha: tweens the alpha of the object's widget, or of its panel.
using UnityEngine;

/// <summary>
/// Prefers a UIWidget over a UIPanel; with neither, reads 1 and sets nothing.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float alpha
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) return widget.alpha;
			UIPanel panel = GetComponent<UIPanel>();
			return panel != null ? panel.alpha : 1f;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.alpha = value;
			else
			{
				UIPanel panel = GetComponent<UIPanel>();
				if (panel != null) panel.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.alpha;
		tween.to = alpha;
		return tween;
	}
}
