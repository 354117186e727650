/*
 * HP bar that animates its fill toward current HP over maximum HP.
 */
using System.Collections;
using UnityEngine;

public class HpPlayerDisplayItem : PlayerDisplayBar
{	
	float currentTarget;
	
	public void updateChangeHp(float deltaHp, bool updateAlpha) {
		if(gameObject == null)
			return;
		
		// For example, 40 of 100 HP gives 0.4.
		currentTarget = playerDisplay.target.currentHp / playerDisplay.target.hp;
		
		StartCoroutine(FillAmountUpdate(currentTarget));
		if(updateAlpha) { updateAlphaBar(); }
	}
	
	private IEnumerator FillAmountUpdate(float targetValue)
	{
		float _currentTarget = targetValue;
		
		float initialValue = foreground.fillAmount;
		
        float t = 0.0f;
		float duration = 0.3f;
        // A newer update changes currentTarget, which stops older coroutines, so only the latest
        // animation keeps writing the fill. Lerp clamps t, so overshooting 1 still ends on the
        // target.
        while (_currentTarget == currentTarget && t <= 1.0f)
        {
			t += MiniGameRealTime.instance.deltaTime / duration;
			
            foreground.fillAmount = Mathf.Lerp(initialValue, targetValue, t);
			yield return 0;
        }
	}
}
