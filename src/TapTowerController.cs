/*
 * Shows a floating sell and upgrade panel over a selected tower and keeps the upgrade button in
 * step with the wallet. ShowTapTowerPanel decides whether selling is offered, stores currentTower,
 * fills the price labels and evaluates the upgrade button. Update tracks the tower's screen
 * position while currentTower is set. HideTapTowerPanel applies tutorial step changes and then
 * clears the target.
 */
using UnityEngine;
using System.Collections;
using System;

public class TapTowerController : MonoBehaviour {

	public GameObject buttonSell, buttonUpgrade;
	public UILabel sellTowerPriceLabel, upgradeTowerPriceLabel;
	
	private TowerEntity currentTower;

	public void Awake(){
        gameObject.SetActive(true);
		buttonUpgrade.GetComponent<UIButton>().enabled = false;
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
		if (currentTower == null) {
			return;
		}
		UpdatePosition();
	}
	
	private void UpdatePosition() {
		Vector3 worldPosition = new Vector3(currentTower.transform.position.x, currentTower.transform.position.y, currentTower.transform.position.z + (Grid.TILE_SIZE/2));
		var uiPosition = UIManager.instance.mainCamera.ViewportToWorldPoint(Director.instance.mainCamera.WorldToViewportPoint(worldPosition));
		uiPosition.Set(uiPosition.x, uiPosition.y, UIManager.instance.mainCamera.transform.position.z);
		gameObject.transform.position = uiPosition;
	}

	public void ShowTapTowerPanel(TowerEntity tower) {        
        buttonSell.SetActive(true);
        // Selling is hidden throughout the tutorial, and at Quest113 the panel does not open at
        // all.
        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            buttonSell.SetActive(false);

            if (TutorialState.CurrentStep == TutorialState.Step.Quest113)
            {
                return; 
            }            
        }

        if (tower is NPCEntity)
        {
            buttonSell.SetActive(false);
        }

		currentTower = tower;	
		UpdatePosition();
		sellTowerPriceLabel.SetLocalizationParameters(tower.sellValue.ToString());
		upgradeTowerPriceLabel.SetLocalizationParameters(tower.upgradeValue.ToString());
		gameObject.SetActive(true);
		// StartCoroutine cannot run on an object that is inactive in the hierarchy, which
		// SetActive(true) does not ensure when a parent is inactive.
		if (gameObject.activeInHierarchy) {
			StartCoroutine(UpdateUpgradeButton());
		}
	}
	
	public IEnumerator UpdateUpgradeButton() {
		// The upgrade button is hidden when the upgrade price is zero or negative, or when no
		// upgrade is defined for the tower's rarity and current stage.
		if(currentTower.upgradeValue <= 0 || !EntityUpgradeManager.ExistsUpgradeDefinition(currentTower.rarityId, currentTower.actualStage)) {
			buttonUpgrade.SetActive(false);
			yield break;
		}

		buttonUpgrade.SetActive(true);
		sellTowerPriceLabel.SetLocalizationParameters(currentTower.sellValue.ToString());
		upgradeTowerPriceLabel.SetLocalizationParameters(currentTower.upgradeValue.ToString());
		// For example, an upgrade costing 200 with 150 coins shows the button greyed and disabled.
		if(Wallet.instance.coins < currentTower.upgradeValue) {
			buttonUpgrade.GetComponent<UIButton>().enabled = false;
			buttonUpgrade.GetComponent<UIButton>().UpdateColor(false, true);
		} else {
			buttonUpgrade.GetComponent<UIButton>().enabled = true;
			buttonUpgrade.GetComponent<UIButton>().UpdateColor(true, true);
		}
		yield break;
	}

    public void UpgradeUponWalletChange()
    {
		// Towers with no further upgrade definition are skipped, so a hidden upgrade button is
		// never touched here.
		if(currentTower == null || !EntityUpgradeManager.ExistsUpgradeDefinition(currentTower.rarityId, currentTower.actualStage)) {
			return;
		}
        
		if(Wallet.instance.coins < currentTower.upgradeValue) {
			buttonUpgrade.GetComponent<UIButton>().enabled = false;
			buttonUpgrade.GetComponent<UIButton>().UpdateColor(false, true);
		} else {
			buttonUpgrade.GetComponent<UIButton>().enabled = true;
			buttonUpgrade.GetComponent<UIButton>().UpdateColor(true, true);
		}

    }
	
	public void HideTapTowerPanel() {

        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            // Closing the panel at Quest152 completes that tutorial step.
            if (TutorialState.CurrentStep == TutorialState.Step.Quest152)
            {
                TutorialState.Advance();
            }
        }

        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            if (TutorialState.CurrentStep == TutorialState.Step.Quest15)
            {
                // At Quest15, the Quest1_4 element's handler is attached before stepping the
                // tutorial back, and Quest1_5's handler is attached after.
                TutorialState.StepChanged += GameObject.Find("Quest1_4").GetComponent<TutorialElementController>().OnTutorialStepChanged;
                TutorialState.Reverse();
                TutorialState.StepChanged += GameObject.Find("Quest1_5").GetComponent<TutorialElementController>().OnTutorialStepChanged;  
            }}

		currentTower = null;
		gameObject.SetActive(false);
		buttonUpgrade.GetComponent<UIButton>().enabled = false;
	}
}
