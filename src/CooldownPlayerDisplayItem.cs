/*
 * Cooldown bar that starts full. coolDownTime empties it and refills it linearly over the given
 * number of seconds, measured on MiniGameRealTime's clock.
 */
using System.Collections;
using UnityEngine;

public class CooldownPlayerDisplayItem : PlayerDisplayBar
{	
	protected override void Start() {
		foreground.fillAmount = 1.0f;
	}
	
	public void coolDownTime(float time){
		foreground.fillAmount = 0.0f;
		StartCoroutine(RefillBar(time));
	}
	
	public void updateChangeCooldownAlpha()
	{
	}
	
	private IEnumerator RefillBar(float aTime)
	{
        float t = 0.0f;
        while (t <= 1.0f)
        {
            foreground.fillAmount = t;
			yield return null;
            // With aTime 2, t passes 1 after 2 seconds and the loop ends.
            t += MiniGameRealTime.instance.deltaTime / aTime;
        }
    }
}
