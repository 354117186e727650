/*
 * Builds the row of buy-tower buttons for the chosen deck and keeps their enabled state in step
 * with price, coins, cooldown and tutorial progress. Init clears existing children, records the
 * deck id and adds one button for each owned hero card in the profile's copy of that deck.
 * AddButton places each new button at the origin and shifts the earlier ones left. A coroutine
 * then assigns each button's icon, loading it from an asset bundle when one is listed.
 * UpdatePrices is called separately to refresh labels and enablement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TowerButtonsUI : DisposableSingleton<TowerButtonsUI> {
	
	public GameObject towerButtonPrefab;
	
	public List<BuyTowerButtonBehaviour> buttons = new List<BuyTowerButtonBehaviour>();
	
	public void Init(Deck deck) {
		transform.DestroyChildren ();
		
		Constants.currentDeckId = deck.id;

		buttons = new List<BuyTowerButtonBehaviour>();
		
		// Ids that are null, empty or not found among the owned hero cards produce no button.
		foreach (string heroCardId in UserProfileManager.instance.userProfile.decks[deck.id].heroCardIds) {
			if(heroCardId == null || heroCardId.Length<=0) {
				continue;
			}
			
			if(!UserProfileManager.instance.userProfile.ownedHeroCards.ContainsKey(heroCardId)) {
				continue;
			}
			
			TowerEntityDefinition towerDefinition = UserProfileManager.instance.userProfile.ownedHeroCards[heroCardId];
			
			AddButton(towerDefinition);
		}
    }

    private void AddButton(TowerEntityDefinition tdef)
    {
        foreach (BuyTowerButtonBehaviour button in buttons)
        {
            // Each new button pushes earlier ones 140 units left, so three cards end at -280, -140
            // and 0.
            button.transform.localPosition += Vector3.left * 140;
        }

        var obj = Instantiate(towerButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        var b = obj.GetComponent<BuyTowerButtonBehaviour>();
        b.tdef = tdef;

        // Buttons stay disabled before tutorial step 16.
        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && (int)TutorialState.CurrentStep < 16)
        {
            b.enabled = false;
        }

        buttons.Add(b);
        StartCoroutine(ConfigureButtonCoroutine(b));
    }

    private IEnumerator ConfigureButtonCoroutine(BuyTowerButtonBehaviour b)
    {
        // Bundled icons are waited for, then their atlas takes the existing atlas material's
        // shader and the sprite name gains "_icon". Otherwise the prefab's atlas is used with the
        // plain sprite name.
        if (DataModel.current.AssetBundleHashGroups["heroIcons"].AssetBundleHashes.ContainsKey(b.tdef.spriteName))
        {
            yield return StartCoroutine(AssetBundleManager.instance.GetCharacterIconSpriteFromAssetBundle(b.tdef.spriteName));
            UIAtlas atlas = CurrentGame.instance.heroIconAtlas[b.tdef.spriteName].GetComponent<UIAtlas>();
            atlas.spriteMaterial.shader = b.heroIcon.atlas.spriteMaterial.shader;

            b.heroIcon.atlas = atlas;
            b.cooldownSprite.atlas = atlas;

            b.heroIcon.spriteName = b.tdef.spriteName + "_icon";
            b.cooldownSprite.spriteName = b.tdef.spriteName + "_icon";
        }
        else
        {
            b.heroIcon.spriteName = b.tdef.spriteName;
            b.cooldownSprite.spriteName = b.tdef.spriteName;
        }

    }


    public void UpdatePrices() {
		foreach (BuyTowerButtonBehaviour b in buttons) {
			b.GetComponent<UIButtonLabel>().label.text = b.tdef.price.ToString();
			// Unaffordable buttons are always disabled. Affordable ones are enabled only outside
			// tutorial steps below 16 or 25 to 29 and when not on cooldown; otherwise their state
			// is left unchanged.
			if (b.tdef.price > Wallet.instance.coins) {
                b.enabled=false;
                
			} else {

                if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && (int)TutorialState.CurrentStep < 16)
                {
                    continue;
                }

                if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && (int)TutorialState.CurrentStep <= 29 && (int)TutorialState.CurrentStep > 24)
                {
                    continue;
                }

                if(!b.isOnCD())
                    b.enabled = true;
			}
		}
	}
}
