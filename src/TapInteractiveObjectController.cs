/*
 * Shows a floating panel over a tapped interactive entity and lets the player pay its cost to
 * trigger it. ShowTapObjectPanel stores the entity in currentEntity, places the panel and sets the
 * use button from the wallet. Update then keeps the panel over the entity every frame and
 * refreshes a cannon's cooldown fill. Wallet fund changes re-evaluate the button through
 * UpgradeUponWalletChange. tap branches on the entity's type string, checks funds, calls the
 * entity's onUse, withdraws the cost and hides the panel. A null currentEntity means no target,
 * and every per-frame and wallet path stops there.
 */
using UnityEngine;
using System.Collections;
using System;

public class TapInteractiveObjectController : MonoBehaviour {
	
	public GameObject buttonUse;
	public UISprite icon;
	public UILabel usePriceLabel;
	public InteractiveEntity currentEntity;

    public UISprite coolDownSprite;
	
	/// <summary>
	/// Subscribes to wallet changes for the lifetime of the object; OnDestroy removes the handler,
	/// and its null check skips that step when no wallet instance exists any more.
	/// </summary>
	public void Awake(){
        gameObject.SetActive(true);
		buttonUse.GetComponent<UIButton>().enabled = false;
        Wallet.instance.onWalletFundsChangedHandler += UpgradeUponWalletChange;

    }

    public void OnDestroy()
    {
        if (Wallet.instance != null)
        {
            Wallet.instance.onWalletFundsChangedHandler -= UpgradeUponWalletChange;
        }
    }

    void Update() {
		if (currentEntity == null) {
			return;
		}
		UpdatePosition();

        updateCooldown();
	}
	
	private void UpdatePosition() {
		// The anchor is moved half a tile along world z, then mapped from the game camera's
		// viewport to the UI camera's world space; the z is then replaced with the UI camera's own
		// z.
		Vector3 worldPosition = new Vector3(currentEntity.transform.position.x, currentEntity.transform.position.y, currentEntity.transform.position.z + (Grid.TILE_SIZE/2));
		var uiPosition = UIManager.instance.mainCamera.ViewportToWorldPoint(Director.instance.mainCamera.WorldToViewportPoint(worldPosition));
		uiPosition.Set(uiPosition.x, uiPosition.y, UIManager.instance.mainCamera.transform.position.z);
		gameObject.transform.position = uiPosition;
	}
	
	public void ShowTapObjectPanel(InteractiveEntity _entity) {

        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            // During tutorial quests 24 to 26, the panel opens only for entities at x 4 or z 3;
            // for example (4,7) and (5,3) open it, while (5,7) returns.
            if (TutorialState.CurrentStep == TutorialState.Step.Quest24 || TutorialState.CurrentStep == TutorialState.Step.Quest25 || TutorialState.CurrentStep == TutorialState.Step.Quest26)
            {
                if (_entity.tile.point.x != 4 && _entity.tile.point.z != 3)
                {
                    return;
                }
            }
        }


        currentEntity = _entity;

        // A rock that is already in use keeps the panel hidden, although currentEntity has already
        // been assigned above.
        if (currentEntity.getType().Equals("Rock"))
        {
            Rock rock = currentEntity.GetComponentInChildren<Rock>();

            if (rock.isOnUse)
            {
                return;
            }
        }

        UpdatePosition();
		icon.spriteName = _entity._definition.icon.ToString();
		// The localized price set here is overwritten by the plain "$" text that UpdateUseButton
		// writes.
		usePriceLabel.SetLocalizationParameters(_entity._definition.cost.ToString());
		gameObject.SetActive(true);
		StartCoroutine(UpdateUseButton());
	}
	
	/// <summary>
	/// Nothing is yielded before yield break, so all of this runs inside the StartCoroutine call.
	/// The button is enabled when coins are at least the cost; for example, cost 50 with 49 coins
	/// disables it.
	/// </summary>
	public IEnumerator UpdateUseButton() {
		usePriceLabel.text = "$" + currentEntity._definition.cost.ToString();
		if(Wallet.instance.coins < currentEntity._definition.cost) {
			buttonUse.GetComponent<UIButton>().enabled = false;
			buttonUse.GetComponent<UIButton>().UpdateColor(false, true);
		} else {
			buttonUse.GetComponent<UIButton>().enabled = true;
			buttonUse.GetComponent<UIButton>().UpdateColor(true, true);
		}
		yield break;
	}

    public void updateCooldown()
    {
        if (currentEntity == null)
            return;

        // The fill is reset every frame, so only a cannon on cooldown shows one. For example,
        // readyTime 12, time 9 and cooldown 6 give (12-9)/6 = 0.5. Once the cannon is ready, the
        // button state is restored from the wallet on every frame.
        coolDownSprite.fillAmount = 0;

        if (currentEntity.GetComponentInChildren<Cannon>() != null){

            float cannonReadyTime = currentEntity.GetComponentInChildren<Cannon>().readyTime;
            if(cannonReadyTime > MiniGameRealTime.instance.time)
            {
                buttonUse.GetComponent<UIButton>().enabled = false;

                float cooldown = currentEntity.GetComponentInChildren<Cannon>().cooldown;
                coolDownSprite.fillAmount = (cannonReadyTime - MiniGameRealTime.instance.time) / cooldown;
            }else
            {
                StartCoroutine(UpdateUseButton());
                coolDownSprite.fillAmount = 0;
            }
        }
    }
    
    public void UpgradeUponWalletChange()
    {
        if (currentEntity == null)
        {
            return;
        }

        // Uses HasEnoughCoins, whereas UpdateUseButton compares the coin count directly.
        if (!Wallet.instance.HasEnoughCoins(currentEntity._definition.cost) )
        {
            buttonUse.GetComponent<UIButton>().enabled = false;
            buttonUse.GetComponent<UIButton>().UpdateColor(false, true);
        }
        else
        {
            buttonUse.GetComponent<UIButton>().enabled = true;
            buttonUse.GetComponent<UIButton>().UpdateColor(true, true);
        }
    }
	
	/// <summary>
	/// Clearing currentEntity stops Update and the wallet handler from touching the panel.
	/// </summary>
	public void HideTapTowerPanel() {
		currentEntity = null;
		gameObject.SetActive(false);
		buttonUse.GetComponent<UIButton>().enabled = false;
	}

	/// <summary>
	/// Expects currentEntity to be set. In each branch, insufficient funds only logs an error and
	/// leaves the panel open.
	/// </summary>
	public void tap() {

        if (currentEntity.getType().Equals("Rock"))
        {
            if (Wallet.instance.HasEnoughCoins(currentEntity._definition.cost))
            {

                // The tutorial advances from Quest25 before the in-use check, so it also advances
                // when the rock is busy and nothing is charged.
                if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone
                    && (TutorialState.CurrentStep == TutorialState.Step.Quest25))
                {
                    TutorialState.Advance();
                }

                Rock rock = currentEntity.GetComponentInChildren<Rock>();

                // A rock that is already in use is neither triggered nor charged, but the panel is
                // still hidden.
                if (!rock.isOnUse)
                {
                    rock.onUse();

                    Wallet.instance.Withdraw(currentEntity._definition.cost);

                    currentEntity = null;


                }

                HideTapTowerPanel();

            }
            else
            {
                Log.Error("Tried to withdraw more money than player has.");
            }
        }
        else if (currentEntity.getType().Equals("CannonLeft") || currentEntity.getType().Equals("CannonRight")
            || currentEntity.getType().Equals("CannonUp") || currentEntity.getType().Equals("CannonDown"))
        {

            if (Wallet.instance.HasEnoughCoins(currentEntity._definition.cost))
            {
                Cannon cannon = currentEntity.GetComponentInChildren<Cannon>();              

                if (!cannon.isOnUse)
                {                  
                    cannon.onUse();
                    Wallet.instance.Withdraw(currentEntity._definition.cost);
                    currentEntity = null;
                    // Also clears the input manager's selection so that the used cannon is no
                    // longer selected.
                    InputManager.instance.selectedEntity = null;

                }

                HideTapTowerPanel();

            }
            else
            {
                Log.Error("Tried to withdraw more money than player has.");
            }
        }
        else if (currentEntity.getType().Equals("TNT")) {

            if (Wallet.instance.HasEnoughCoins(currentEntity._definition.cost))
            {
                TNT tnt = currentEntity.GetComponentInChildren<TNT>();

                if (!tnt.isOnUse)
                {
                    tnt.onUse();

                    Wallet.instance.Withdraw(currentEntity._definition.cost);

                   

                }

                HideTapTowerPanel();

            }
            else
            {
                Log.Error("Tried to withdraw more money than player has.");
            }

        }
        else if (currentEntity.getType().Equals("CannonUpPigulon"))
        {
            // This branch has no in-use check: it always withdraws, hides the panel and then calls
            // onUse.
            if (Wallet.instance.HasEnoughCoins(currentEntity._definition.cost))
            {
                Wallet.instance.Withdraw(currentEntity._definition.cost);

                Cannon cannon = currentEntity.GetComponentInChildren<Cannon>();
                HideTapTowerPanel();
                cannon.onUse();

            }
            else
            {
                Log.Error("Tried to withdraw more money than player has.");
            }
        }
        else
        {
            Log.Error("tapped an entity wich is not defined.");
        }
		
	}


}
