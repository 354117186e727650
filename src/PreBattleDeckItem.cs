/*
 * Shows the current deck's heroes in a row of COLS_PER_PAGE character previews, spaced evenly
 * between two corner transforms. CreateHeroDisplays builds the previews once. Configure then fills
 * each slot with the owned hero whose card id sits at that index in the deck, or with null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PreBattleDeckItem : MonoBehaviour {

    private const int COLS_PER_PAGE = 5;
    
    public Transform heroPreviewPrefab;
    public Transform heroesDisplayCorner1;
    public Transform heroesDisplayCorner2;

    private List<RenderCharacterController> heroItems;
    private List<string> currentHeroIds;

    public void Configure(Deck deck)
    {
        CreateHeroDisplays();
        this.gameObject.SetActive(true);
        
        RenderCharacterController.RenderCharacterConfig config = RenderCharacterController.GetDefaultConfig();
        config.animationLoop = true;
        config.showCost = true;
        // The training button appears only once the tutorial is done.
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState >= UserProfile.TutorialState.tutorialDone) 
        {
            config.trainingButton = true;
        }

        for (int j = 0; j < heroItems.Count && j < COLS_PER_PAGE; j++)
        {
            RenderCharacterController currentItem = heroItems[j];
            // Slots past the end of the deck get a null id, and ids missing from ownedHeroCards
            // leave tower null, so those previews are configured with no hero.
            String cardId = j < deck.heroCardIds.Count ? deck.heroCardIds[j] : null;

            TowerEntityDefinition tower = null;

            if (cardId != null && Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(cardId))
            {
                tower = String.IsNullOrEmpty(cardId) ? null : Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[cardId];
            }
            currentItem.Configure(tower, config);
        }
    }

    public void CreateHeroDisplays()
    {
        // This guard makes the call idempotent, so repeated Configure calls reuse the same
        // previews.
        if (heroItems != null)
            return;

        // Taking min and max means it does not matter which corner is which.
        float minX = Mathf.Min(heroesDisplayCorner1.position.x, heroesDisplayCorner2.position.x);
        float maxX = Mathf.Max(heroesDisplayCorner1.position.x, heroesDisplayCorner2.position.x);
        float minY = Mathf.Min(heroesDisplayCorner1.position.y, heroesDisplayCorner2.position.y);
        float maxY = Mathf.Max(heroesDisplayCorner1.position.y, heroesDisplayCorner2.position.y);

        float spaceBetweenColumns = (maxX - minX) / COLS_PER_PAGE;
        float height = maxY - minY;


        heroItems = new List<RenderCharacterController>();
        for (int j = 0; j < COLS_PER_PAGE; j++)
        {
            Transform heroPreviewDisplay = Instantiate(heroPreviewPrefab) as Transform;
            heroPreviewDisplay.parent = this.transform;
            heroPreviewDisplay.localScale = Vector3.one;
            // Each preview sits at the center of its column and at the vertical middle: with
            // corners at x 0 and 10, spacing is 2 and the centers are 1, 3, 5, 7 and 9. z drops by
            // 0.01 per column.
            heroPreviewDisplay.position = new Vector3(
                minX + spaceBetweenColumns / 2f + spaceBetweenColumns * j,
                minY + height/2f,
                -j * 0.01f
            );

            RenderCharacterController rcc = heroPreviewDisplay.GetComponent<RenderCharacterController>();
            heroItems.Add(rcc);
        }
    }
}
