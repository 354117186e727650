/*
 * Tweens the sprite to the top anchor over 0.6 seconds with a back-out ease, then destroys the
 * whole item.
 */
using UnityEngine;

public class CoinAwardFeedBackDisplayItem : PlayerDisplayItem
{
	public UISprite sprite;
	public Transform top;
	
	void Start()
	{
		System.Action onCompleted = delegate () { this.End(); };
		
        iTween.MoveTo(sprite.gameObject, iTween.Hash(
			"position", top.position,
			"time", 0.6f,
			"easetype", iTween.EaseType.easeOutBack,
			"oncomplete", onCompleted
		));
	}
	
	private void End()
	{
		Destroy(gameObject);
	}
	
}
