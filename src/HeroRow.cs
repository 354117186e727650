/*
 * Lays out one row of hero card slots and keeps them in step with the current deck. The first
 * Configure instantiates TeamManagementController.ELEMENTS_NUM items side by side and subscribes
 * the given handler. Every Configure then assigns the heroes in list order, leaving extra slots
 * empty. CheckHeroesInDeck, reached also through UpdateRow, marks each hero as on deck or
 * unaffordable against the remaining capacity.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HeroRow : MonoBehaviour
{
    public Transform heroItemPrefab;

    public List<HeroListItem> heroItems;
    public List< TowerEntityDefinition > heroList;

    Deck deck;

    UserProfile userProfile
    {
        get
        {
            return Singleton<UserProfileManager>.instance.userProfile;
        }
    }

    public void Configure(List<TowerEntityDefinition> _heroList, HeroListItem.SelectHeroListItem onSelectHeroListItem, int remainingCapacity)
    {
        this.heroList = _heroList;

        // Items are built only once, so on later calls the handler passed in is ignored and the
        // one from the first call stays subscribed.
        if (heroItems == null || heroItems.Count <= 0)
        {
            this.heroItems = new List<HeroListItem>();

            float stepHeight = 135;
            // The row is centred on x = 0. With five items, start = -(675 - 1) / 2 = -337, giving
            // positions -337, -202, -67, 68 and 203.
            float start = -(stepHeight * (TeamManagementController.ELEMENTS_NUM) - 1) / 2;

            for (int heroIndex = 0; heroIndex < TeamManagementController.ELEMENTS_NUM; heroIndex++)
            {
                Transform trans = Instantiate(heroItemPrefab) as Transform;
                trans.parent = transform;
                trans.localScale = Vector3.one;
                trans.localPosition = new Vector3(start + heroIndex * stepHeight, 0, 1);

                HeroListItem heroItem = trans.GetComponent<HeroListItem>();
                if (!heroItem.suscribed)
                {
                    heroItem.OnSelectHeroItem += onSelectHeroListItem;
                    heroItem.suscribed = true;
                }
                this.heroItems.Add(heroItem);
            }
        }


        for (int heroIndex = 0; heroIndex < TeamManagementController.ELEMENTS_NUM; heroIndex++)
        {
            TowerEntityDefinition heroDef = null;
            if (this.heroList.Count > heroIndex) heroDef = this.heroList[heroIndex];

            HeroListItem heroItem = this.heroItems[heroIndex];
            heroItem.Configure(heroDef);
        }

        CheckHeroesInDeck(remainingCapacity);
    }

    public void UpdateRow(int remainingCapacity)
    {
        CheckHeroesInDeck(remainingCapacity);
    }

    void CheckHeroesInDeck(int remainingCapacity)
    {
        foreach (HeroListItem heroItem in heroItems)
        {
            if (heroItem.heroDef != null)
            {
                // UsedOnDeck is set first because its setter resets the cost colour;
                // notEnoughCoins may then turn it red. Heroes on the deck are never shown as
                // unaffordable.
                heroItem.UsedOnDeck = userProfile.decks[userProfile.currentDeckId].heroCardIds.Contains(heroItem.heroDef.id);
                if (false == heroItem.UsedOnDeck)
                {
                    heroItem.notEnoughCoins = (heroItem.heroDef.deckCost > remainingCapacity);
                }
                else
                {
                    heroItem.notEnoughCoins = false;
                }
            }
        }
    }
}
