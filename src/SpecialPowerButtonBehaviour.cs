/*
 * Backs a spell button: assigning def links the definition to the button and refreshes sprites and
 * quantity, quantity decides whether the spell is applied on click or dragged onto the map, and
 * setting isOnCooldown shows a draining overlay until the cooldown ends. OnClick casts
 * non-draggable spells at once or opens the spell store when none are left; OnPress, on release,
 * creates the dragged spell through the input manager. Both also advance or report certain
 * tutorial steps.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SpecialPowerButtonBehaviour : MonoBehaviour {

	private SpecialPowerDefinition _def;
	public UILabel quantityLabel;
	public GameObject quantityContainer;
	public UISprite sprite;
	public UISprite spriteCooldown;
	private bool _isOnCooldown;
	private int _quantity;

	public SpecialPowerDefinition def
	{
		get
		{
			return _def;
		}
		set
		{
			_def = value;
			_def.button = this;
			changeSprite(_def.asset2d);
			// Set after _def is assigned, since the quantity setter writes draggable on _def.
			quantity = _def.quantity;
		}
	}

	public bool isOnCooldown
	{
		get
		{
			return _isOnCooldown;
		}
		set
		{
			_isOnCooldown = value;
			spriteCooldown.gameObject.SetActive(_isOnCooldown);
			if (_isOnCooldown)
			{
				spriteCooldown.fillAmount = 1;
				StartCoroutine(UpdateCoolDown());
			}
		}
	}

	public int quantity
	{
		get
		{
			return _quantity;
		}
		set
		{
			_quantity = value;
			quantityContainer.SetActive(true);
			// With none left the label shows "+" and the spell stops being draggable, so a click
			// opens the store instead.
			if (_quantity <= 0)
			{
				_def.draggable = false;
				quantityLabel.text = "+";
			}
			else
			{
				quantityLabel.text = _quantity.ToString();
				_def.draggable = true;
			}
		}
	}

	IEnumerator UpdateCoolDown()
	{
		// Fill is the remaining share of the cooldown: 4 s into a 10 s cooldown it is 0.6. The
		// final assignment hides the overlay and starts no new coroutine.
		float endTime = Singleton<MiniGameRealTime>.instance.time + _def.cooldown;
		while(Singleton<MiniGameRealTime>.instance.time < endTime)
		{
			spriteCooldown.fillAmount = (endTime - Singleton<MiniGameRealTime>.instance.time)/_def.cooldown;
			yield return 0;
		}
		isOnCooldown = false;
	}

	void changeSprite(string asset2d)
	{
		sprite.spriteName = asset2d;
		spriteCooldown.spriteName = asset2d;
	}

	private void OnClick()
	{
		// While cooling down a click does nothing, except open the store when no spells are left.
		if (isOnCooldown)
		{
			if (_quantity <= 0)
			{
				if (DisposableSingleton<MinigameManager>.instance != null && DisposableSingleton<MinigameManager>.instance.isPaused == false)
				{
					DisposableSingleton<MinigameManager>.instance.isPaused = true;
				}
				PopupManager.ShowPopup(SceneRegistry.Scene.StoreSpellsPopUp);
			}
			return ;
		}
		if (_quantity <= 0 && PopupManager.PopupCount == 0)
		{
			if (DisposableSingleton<MinigameManager>.instance != null && DisposableSingleton<MinigameManager>.instance.isPaused == false)
			{
				DisposableSingleton<MinigameManager>.instance.isPaused = true;
			}
			PopupManager.ShowPopup(SceneRegistry.Scene.StoreSpellsPopUp);
		}
		else
		{
			// Non-draggable spells are created and applied immediately; draggable ones only play a
			// sound here, the drag being started in OnPress.
			if (!_def.draggable)
			{
				playSound(_def.audioClipName);
				SpecialPower newspel = DisposableSingleton<SpecialPowerFactory>.instance.CreateSpecialPower(_def);
				newspel.Apply();
				newspel = null;
			}
			else
			{
				playSound("spellsButtons");
			}

			if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest24)
					TutorialState.Advance();
			}

			if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest321)
				{
					Reporting.StepCompletion(Reporting.TUT_STEP_34);
					TutorialState.Advance();
				}
			}

			DisposableSingleton<UIManager>.instance.OnEntityUnselected();

		}
	}

	void OnPress(bool isDown)
	{
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest24)
				TutorialState.Advance();
		}

		// A press goes on only on release, for a draggable spell that is not cooling down;
		// tutorial reporting still runs first.
		bool notToProcess = isDown || !_def.draggable || isOnCooldown;

		if (notToProcess)
		{
			if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
			{
				if (TutorialState.CurrentStep == TutorialState.Step.Quest322)
					Reporting.StepCompletion(Reporting.TUT_STEP_34);
			}
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest321)
			{
				Reporting.StepCompletion(Reporting.TUT_STEP_34);
				TutorialState.Advance();
			}
		}

		if (notToProcess)
			return;

		// Releasing on the button of the spell already being dragged cancels that drag.
		if (DisposableSingleton<InputManager>.instance.draggedSpecialPower != null
			&& _def.prefabName.Equals(DisposableSingleton<InputManager>.instance.draggedSpecialPower.def.prefabName))
		{
			Destroy(DisposableSingleton<InputManager>.instance.draggedSpecialPower.gameObject);
			DisposableSingleton<InputManager>.instance.draggedSpecialPower = null;
			return;
		}
		// No new drag starts if the touch began on the map or a spell or tower is already being
		// dragged.
		if (DisposableSingleton<InputManager>.instance.touchStartedOnMap)
		{
			return ;
		}
		if (DisposableSingleton<InputManager>.instance.draggedSpecialPower != null)
		{
			return ;
		}
		if (DisposableSingleton<InputManager>.instance.draggedTower != null)
		{
			return ;
		}

		playSound(_def.audioClipName);
		DisposableSingleton<UIManager>.instance.OnEntityUnselected();
		DisposableSingleton<InputManager>.instance.draggedSpecialPower = DisposableSingleton<SpecialPowerFactory>.instance.CreateSpecialPower(_def);
	}

	void playSound(string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
	}
}
