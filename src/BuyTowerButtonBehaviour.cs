/*
 * Drives a tower purchase button: Start fills in the price, affinity icon and hero sprites, and
 * OnClick or OnPress pass the tower definition to the UI manager depending on whether
 * point-and-click or drag-and-drop is enabled in the user profile. During the tutorial both
 * handlers advance certain steps and block buying in others. onCoolDown greys the button and
 * drains a fill sprite, with its state reported through isOnCD.
 */
using System.Collections;
using UnityEngine;

public class BuyTowerButtonBehaviour : MonoBehaviour
{
	public TowerEntityDefinition tdef;
	public Color disabledColor;
	public Color enabledColor;
	public Color enabledCoinBackgroundColor;

	public UISprite affinityIcon;
	public UISprite coinBackground;
	public UISprite heroIcon;
	public UISprite cooldownSprite;

	private bool isOnCooldown;

	void Start()
	{
		isOnCooldown = false;
		GetComponent<UIButtonLabel>().label.text = tdef.price.ToString();
		affinityIcon.spriteName = DataModel.current.Affinities[tdef.affinityId.ToString()].SpriteName.ToString();
		heroIcon.spriteName = tdef.spriteName;
		cooldownSprite.spriteName = tdef.spriteName;
		cooldownSprite.fillAmount = 0;
	}

	/// <summary>
	/// Enabling and disabling only swap colors and the hover tint; the cooldown coroutine calls
	/// OnDisable directly to grey the button while the component stays enabled.
	/// </summary>
	void OnEnable()
	{
		affinityIcon.color = enabledColor;
		coinBackground.color = enabledCoinBackgroundColor;
		heroIcon.color = enabledColor;
		GetComponent<UIButtonColor>().enabled = true;
	}

	void OnDisable()
	{
		affinityIcon.color = disabledColor;
		coinBackground.color = disabledColor;
		heroIcon.color = disabledColor;
		GetComponent<UIButtonColor>().enabled = false;
	}

	void OnClick()
	{
		//If pointAndClick is disabled, do nothing
		if (!Singleton<UserProfileManager>.instance.userProfile.pointAndClickTowerOn)
			return;
		//If we have more than one touch on the screen, return.
		if (Input.touchCount > 1)
			return;

		// In point-and-click mode the tutorial step is advanced and the purchase still goes ahead;
		// during steps Quest32, Quest321 and Quest322 the click is ignored.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest11)
				TutorialState.Advance();
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest19)
				TutorialState.Advance();
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest26)
				TutorialState.Advance();
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest32
				|| TutorialState.CurrentStep == TutorialState.Step.Quest321
				|| TutorialState.CurrentStep == TutorialState.Step.Quest322)
			{
				return;
			}
		}

		DisposableSingleton<UIManager>.instance.OnClickBuyTower(tdef);
	}

	void OnPress(bool isPressed)
	{
		//If Drag&Drop is disabled, do nothing
		if (!Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
			return;
		//If we have more than one touch on the screen, return.
		if (Input.touchCount > 1)
			return;

		// Unlike OnClick, advancing a tutorial step here consumes the press and no tower is
		// picked.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest11)
			{
				TutorialState.Advance();
				return;
			}
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest19)
			{
				TutorialState.Advance();
				return;
			}
		}
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest26)
			{
				TutorialState.Advance();
				return;
			}
		}
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest32
				|| TutorialState.CurrentStep == TutorialState.Step.Quest321
				|| TutorialState.CurrentStep == TutorialState.Step.Quest322)
			{
				return;
			}
		}

		// Only the release is acted on, and not while any popup is open.
		if (isPressed || PopupManager.PopupCount > 0)
			return;

		DisposableSingleton<UIManager>.instance.OnPressBuyTower(tdef);
	}

	public void onCoolDown(float cdtime)
	{
		StartCoroutine(onCDCourutine(cdtime));
	}

	private IEnumerator onCDCourutine(float cdtime)
	{
		isOnCooldown = true;
		float time = 0;
		OnDisable();
		// Fill drains from 1 to 0: with cdtime 5, after 2 seconds it is 0.6. A cdtime of 0 skips
		// the loop entirely.
		while (time < cdtime)
		{
			time += Singleton<MiniGameRealTime>.instance.deltaTime;
			cooldownSprite.fillAmount = 1 - (time / cdtime);
			yield return 0;
		}
		isOnCooldown = false;
		// The enabled look returns only if the wallet covers the price; otherwise the button stays
		// grey.
		if (tdef.price <= DisposableSingleton<Wallet>.instance.coins)
			OnEnable();
	}

	public bool isOnCD()
	{
		return isOnCooldown;
	}
}
