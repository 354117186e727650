/*
 * Controls the opacity of a health bar made of two sprites and a mesh cell: it rests at an idle
 * alpha, jumps to a damage alpha when updateAlphaBar runs, then fades back over a configured time.
 * ShowAndNotFade pins it visible and stops any fade until StopShowAndNotFade clears the flag.
 */
using System.Collections;
using UnityEngine;

public class PlayerDisplayBar : PlayerDisplayItem
{
	public UISprite background;
	public UISprite foreground;
	public MeshFilter cell;

	protected float alphaHpBarIddle;
	protected float timeHpBarFadeOutAfterDamage;
	protected float alphaHpBarDamage;
	protected bool keepShowing;

	protected virtual void Start()
	{
		// Game parameters are strings parsed with the invariant culture, so a value such as 0.5
		// reads the same under any device locale.
		alphaHpBarIddle = float.Parse(DataModel.current.GameParameters["alphaHpBarIddle"].Value, System.Globalization.CultureInfo.InvariantCulture);
		timeHpBarFadeOutAfterDamage = float.Parse(DataModel.current.GameParameters["timeHpBarFadeOutAfterDamage"].Value, System.Globalization.CultureInfo.InvariantCulture);
		alphaHpBarDamage = float.Parse(DataModel.current.GameParameters["alphaHpBarDamage"].Value, System.Globalization.CultureInfo.InvariantCulture);

		background.alpha = alphaHpBarIddle;
		foreground.alpha = alphaHpBarIddle;
		cell.gameObject.renderer.material.color = new Color(cell.gameObject.renderer.material.color.r, cell.gameObject.renderer.material.color.g, cell.gameObject.renderer.material.color.b, alphaHpBarIddle);
	}

	protected IEnumerator alphaRestore()
	{
		background.alpha = alphaHpBarDamage;
		foreground.alpha = alphaHpBarDamage;
		cell.gameObject.renderer.material.color = new Color(cell.gameObject.renderer.material.color.r, cell.gameObject.renderer.material.color.g, cell.gameObject.renderer.material.color.b, alphaHpBarDamage);
		yield return null;
	}

	public void hideBar()
	{
		background.alpha = 0;
		foreground.alpha = 0;
		cell.gameObject.renderer.material.color = new Color(cell.gameObject.renderer.material.color.r, cell.gameObject.renderer.material.color.g, cell.gameObject.renderer.material.color.b, 0);
	}

	protected void updateAlphaBar()
	{
		if (keepShowing)
			return;
		// alphaRestore sets the damage alpha before its first yield, so FadeTo starts from that
		// value; FadeTo is restarted by name so a second hit begins a fresh fade.
		StartCoroutine(alphaRestore());
		StopCoroutine("FadeTo");
		StartCoroutine("FadeTo");
	}

	public void ShowAndNotFade()
	{
		keepShowing = true;
		foreground.alpha = 1;
		cell.gameObject.renderer.material.color = new Color(cell.gameObject.renderer.material.color.r, cell.gameObject.renderer.material.color.g, cell.gameObject.renderer.material.color.b, foreground.alpha);
	}

	public void StopShowAndNotFade()
	{
		keepShowing = false;
		foreground.alpha = 0;
		cell.gameObject.renderer.material.color = new Color(cell.gameObject.renderer.material.color.r, cell.gameObject.renderer.material.color.g, cell.gameObject.renderer.material.color.b, foreground.alpha);
	}

	protected IEnumerator FadeTo()
	{
		var aValue = alphaHpBarIddle;
		var aTime = timeHpBarFadeOutAfterDamage;

		float alphaBack = background.alpha;
		var alphaFore = foreground.alpha;

		// t goes from 0 to 1 in steps of deltaTime over the fade time: a 2 s fade at 0.02 s per
		// frame takes 100 frames.
		for (var t = 0f; t < 1f; t += Singleton<MiniGameRealTime>.instance.deltaTime / aTime)
		{
			// A pinned bar aborts the fade mid-way and keeps whatever alpha it had.
			if (keepShowing)
				yield break;
			background.alpha = Mathf.Lerp(alphaBack, aValue, t);
			Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alphaFore, aValue, t));
			foreground.alpha = Mathf.Lerp(alphaFore, aValue, t);
			cell.gameObject.renderer.material.color = new Color(cell.gameObject.renderer.material.color.r, cell.gameObject.renderer.material.color.g, cell.gameObject.renderer.material.color.b, foreground.alpha);
			yield return null;
		}
	}
}
