// Stand-in for NGUI (Tasharen) TweenColor: tweens the colour of the object's widget, or of its renderer's material.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color color
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) return widget.color;
			Renderer ren = GetComponent<Renderer>();
			return ren != null && ren.material != null ? ren.material.color : Color.white;
		}
		// Lights are not tweened here, though NGUI's TweenColor also sets a Light's colour.
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			Renderer ren = GetComponent<Renderer>();
			if (widget != null) widget.color = value;
			else if (ren != null && ren.material != null) ren.material.color = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		color = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		tween.from = tween.color;
		tween.to = color;
		return tween;
	}
}
