/*
 * Base for a spell the player places on the map. Apply reports the cast, puts the button on
 * cooldown, spends one charge, syncs with the server after the tutorial, and starts SelfDestruct,
 * which waits duration and then calls End. Subclasses run their own effect first and call
 * base.Apply last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialPower : MonoBehaviour {
	
	public SpecialPowerDefinition def;
	
	protected int instanceNumber;
	
	/// <summary>
	/// A negative value means unset: the first read copies def.duration, and setting a negative
	/// value brings that back.
	/// </summary>
	float _duration = -1;
	public float duration {
		get {
			if(_duration < 0){
				_duration = def.duration;
			}
			return _duration;
		} 
		set {
			_duration = value;
		}
	}
	
	public virtual void Init() {
		
	}
	
	RangeDetector _rangeDetector;
	
	public RangeDetector rangeDetector {
		get {
			// Found among the children on first use, then cached.
			if(_rangeDetector == null){
				_rangeDetector = GetComponentInChildren<RangeDetector>();
			}
			return _rangeDetector;
		}
	}
	
	public virtual void Apply()
	{
		// A power still at its local origin is destroyed with no cooldown, charge or report.
		if (this.gameObject.transform.localPosition == Vector3.zero)
		{
			Destroy(this.gameObject);
			return;
		}
		
		Dictionary<string, int> keyValue = new Dictionary<string, int>();
		keyValue.Add(InformationAchievementElement.distinctiveElement.castSpell.ToString(), 1);
		StackEventAchievement stackEventAchievement = new StackEventAchievement(def.id, InformationAchievementElement.posibleTargetType.action.ToString(), Singleton<CurrentGame>.instance.currentRegionDefinition.id, DisposableSingleton<Level>.instance.getLevelId(), keyValue);
		Singleton<AchievementsListener>.instance.AddEventAchievementTostack(stackEventAchievement);
		
		def.button.isOnCooldown = true;
		playSoundFX();
		def.button.quantity--;

                // The server is told about the spent item only once the tutorial is done; its
                // reply refreshes the power definitions.
                if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone) {
                    Singleton<SessionManager>.instance.UseSpellItem(def.id, (ServerUtilities.BaseResponse response) => {
                        DisposableSingleton<SpecialPowerUI>.instance.SetDefinitionsAfterPurchace();
                    });
                }

                StartCoroutine(SelfDestruct());
		
		Reporting.SpellUsed(def.id, DisposableSingleton<Level>.instance.getLevelId().ToString());
		
	}
	
	protected virtual void End()
	{
		Destroy(this.gameObject);
	}
	protected virtual IEnumerator SelfDestruct()
	{
		
		yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(duration));
		
		End();
	}
	
	protected virtual void playSoundFX()
	{
		Singleton<AudioManager>.instance.PlaySfx(def.audioClip);
	}
	
}
