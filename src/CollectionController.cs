/*
 * Runs the collection scene: once initialization reaches OnlineReady it shows one of three tabs
 * (owned hero cards, hero records, enemy records) as pages of CharacterColletionItem slots, and
 * opens a details view when a slot is clicked. Each tab setter builds a fresh wrapper list and
 * hands it to ShowCharacterItems, which records the tab, list and saved page before
 * UpdatePageItems fills the slots and saves the page back. A click adds the id to session-local
 * visited lists, refreshes the badges and sends both lists to SessionManager to be marked viewed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectionController : SceneController
{
    enum Tab
    {
        MyHeroesTab, HeroesTab, EnemiesTab
    }

    #region private fields
    /// <summary>
    /// Template ids clicked during this scene; they count as viewed for badges and new markers
    /// before the profile records change, and each id is added only once.
    /// </summary>
    List<string> visitedHeroIds = new List<string>();
    List<string> visitedEnemyIds = new List<string>();

    /// <summary>
    /// Each tab keeps its own page, so switching tabs returns to the page last shown on that tab.
    /// </summary>
    int heroesPageIndex = 0;
    int myHeroesPageIndex = 0;
    int enemiesPageIndex = 0;
    int currentPageIndex = 0;

    Tab currentTab;

    /// <summary>
    /// Replaced on every tab switch; paging reads its Count, so it must be set through
    /// ShowCharacterItems before any page button is handled.
    /// </summary>
    List<CharacterWrapper> currentTabCharacters;

    #endregion

    public GameObject detailsContainer;
    public GameObject collectionContainer;
    public GameObject myHeroesActiveBG;
    public GameObject myHeroesInactiveBG;
    public GameObject heroesActiveBG;
    public GameObject heroesInactiveBG;
    public GameObject enemiesActiveBG;
    public GameObject enemiesInactiveBG;

    public GameObject heroesBadge;
    public UILabel heroesNumLabel;
    public GameObject enemiesBadge;
    public UILabel enemiesNumLabel;

    public GameObject editButton;

    public UIButton enemiesTabButton;

    public CharacterColletionItem[] characterItems;
    public UIButton leftPageButton;
    public UIButton rightPageButton;

    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public UILabel specialLabel;

    public UISprite affinitySprite;

    public RenderCharacterController characterImage; // Used to show in the details

    IEnumerator Start()
    {
        detailsContainer.SetActive(false);
        collectionContainer.SetActive(false);
        editButton.SetActive(false);

        // Both containers stay hidden while this loop yields once per frame until OnlineReady.
        while (Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady)
        {
            yield return 0;  
        }

        // currentTab still holds its default MyHeroesTab here, but collectionContainer is
        // inactive, so the early-return guard in SetMyHeroesTab does not fire.
        SetMyHeroesTab();
        enemiesTabButton.UpdateColor(false, true);
        enemiesTabButton.enabled = true;

        refreshTabBadges();
    }

    /// <summary>
    /// Counts records that are not viewed, whose templateId is not "0" and that were not clicked
    /// this session. Example: three such enemy records, one of them clicked, gives a badge of 2; a
    /// count of zero hides the badge and clears its label.
    /// </summary>
    void refreshTabBadges()
    {
        Log.Debug("........ refreshTabBadges");
        //badge for enemiesTab
        var collectionRecords = Singleton<UserProfileManager>.instance.userProfile.enemyCollectionRecords;
        int newEnemySightings = 0;
        foreach (var record in collectionRecords.Values)
        {
            if (!record.viewed && record.templateId != "0" && !visitedEnemyIds.Contains(record.templateId))
            {
                newEnemySightings++;
            }
        }

        if (newEnemySightings < 1)
        {
            enemiesNumLabel.text = string.Empty;
            enemiesBadge.SetActive(false);
        }
        else
        {
            enemiesNumLabel.text = newEnemySightings.ToString();
            enemiesBadge.SetActive(true);
        }

        //badge for heroesTab
        collectionRecords = Singleton<UserProfileManager>.instance.userProfile.heroCollectionRecords;
        int newHeroesSightings = 0;
        foreach (var record in collectionRecords.Values)
        {
            if (!record.viewed && record.templateId != "0" && !visitedHeroIds.Contains(record.templateId))
            {
                newHeroesSightings++;
            }
        }

        if (newHeroesSightings < 1)
        {
            heroesNumLabel.text = string.Empty;
            heroesBadge.SetActive(false);
        }
        else
        {
            heroesNumLabel.text = newHeroesSightings.ToString();
            heroesBadge.SetActive(true);
        }
    }

    public void SetEnemiesTab()
    {
        // Reselecting the visible tab does nothing. When the details view is open,
        // collectionContainer is inactive, so the call rebuilds the list and returns to the grid,
        // which OnBackButton relies on.
        if (currentTab == Tab.EnemiesTab && collectionContainer.activeSelf) return;

        List<CharacterWrapper> characters =  new List<CharacterWrapper>();

        var collectionRecords = Singleton<UserProfileManager>.instance.userProfile.enemyCollectionRecords;
        foreach (var record in collectionRecords.Values)
        {
            // Records without a matching enemy template are skipped, so the grid can hold fewer
            // entries than the profile has records.
            if (!DataModel.current.Enemies.ContainsKey(record.templateId))
            {
                continue;
            }
            // Enemies are wrapped through a definition, so the wrapper's characterDef is set and
            // the click handler files the id as an enemy unless its exact type is
            // TowerEntityDefinition.
            var enemy = new EnemyEntityDefinition(DataModel.current.Enemies[record.templateId]);
            characters.Add(new CharacterWrapper(enemy));
        }
        ShowCharacterItems(characters, Tab.EnemiesTab, enemiesPageIndex);
        
        myHeroesActiveBG.SetActive(false);
        myHeroesInactiveBG.SetActive(true);
        heroesActiveBG.SetActive(false);
        heroesInactiveBG.SetActive(true);
        enemiesActiveBG.SetActive(true);
        enemiesInactiveBG.SetActive(false);
    }

    public void SetHeroesTab()
    {
        if (currentTab == Tab.HeroesTab && collectionContainer.activeSelf) return;

        List<CharacterWrapper> characters = new List<CharacterWrapper>();

        var collectionRecords = Singleton<UserProfileManager>.instance.userProfile.heroCollectionRecords;
        foreach (var record in collectionRecords.Values)
        {
            if (!DataModel.current.Heroes.ContainsKey(record.templateId))
            {
                continue;
            }
            // Collection heroes are wrapped as templates with no definition, which the click
            // handler treats as heroes.
            TowerEntityTemplate tet = new TowerEntityTemplate(DataModel.current.Heroes[record.templateId]);
            characters.Add(new CharacterWrapper(tet));
        }
        ShowCharacterItems(characters, Tab.HeroesTab, heroesPageIndex);

        myHeroesActiveBG.SetActive(false);
        myHeroesInactiveBG.SetActive(true);
        heroesActiveBG.SetActive(true);
        heroesInactiveBG.SetActive(false);
        enemiesActiveBG.SetActive(false);
        enemiesInactiveBG.SetActive(true);
    }

    public void SetMyHeroesTab()
    {
        if (currentTab == Tab.MyHeroesTab && collectionContainer.activeSelf) return;

        List<CharacterWrapper> characters = new List<CharacterWrapper>();

        // Owned cards are listed in the dictionary's enumeration order with no filtering.
        foreach (var cardDef in Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.Values)
        {
            characters.Add(new CharacterWrapper(cardDef));
        }

        ShowCharacterItems(characters, Tab.MyHeroesTab, myHeroesPageIndex);

        myHeroesActiveBG.SetActive(true);
        myHeroesInactiveBG.SetActive(false);
        heroesActiveBG.SetActive(false);
        heroesInactiveBG.SetActive(true);
        enemiesActiveBG.SetActive(false);
        enemiesInactiveBG.SetActive(true);
    }

    void UpdatePageIndex()
    {
        switch (currentTab)
        {
            case Tab.EnemiesTab:
                enemiesPageIndex = currentPageIndex;
                break;
            case Tab.HeroesTab:
                heroesPageIndex = currentPageIndex;
                break;
            // MyHeroesTab is handled by the default branch.
            default:
                myHeroesPageIndex = currentPageIndex;
                break;
        }
    }

    /// <summary>
    /// The saved page is used as given; UpdatePageItems leaves a slot empty for any index past the
    /// end of the list.
    /// </summary>
    void ShowCharacterItems(List<CharacterWrapper> characterDefinitions, Tab tab, int pageIndex)
    {
        currentTab = tab;
        currentTabCharacters = characterDefinitions;
        currentPageIndex = pageIndex;

        detailsContainer.SetActive(false);
        collectionContainer.SetActive(true);

        // fill
        UpdatePageItems();
    }

    void UpdateButtons()
    {
        bool shouldEnableLeft = currentPageIndex > 0 ? true : false;
        leftPageButton.UpdateColor(shouldEnableLeft, true);
        leftPageButton.isEnabled = shouldEnableLeft;

        // The last page index is (Count - 1) / slots in integer division. Example: 13 characters
        // and 6 slots give 12 / 6 = 2, so pages 0 to 2; an empty list gives -1 / 6 = 0 in C#, so
        // the right button stays off on page 0.
        bool shouldEnableRight = currentPageIndex < (currentTabCharacters.Count - 1) / characterItems.Length ? true : false;
        rightPageButton.UpdateColor(shouldEnableRight, true);
        rightPageButton.isEnabled = shouldEnableRight;
    }

    public void OnLeftPageButton()
    {
        if (currentPageIndex <= 0) return;

        currentPageIndex--;
        UpdatePageItems();
    }

    public void OnRightPageButton()
    {
        // Uses the same last-page formula as UpdateButtons, so a press cannot move past the final
        // page.
        if (currentPageIndex >= (currentTabCharacters.Count - 1) / characterItems.Length) return;

        currentPageIndex++;
        UpdatePageItems();
    }

    /// <summary>
    /// Enemy records are checked before hero records; an id found in neither counts as not viewed,
    /// so the slot shows its new marker.
    /// </summary>
    bool isCharacterViewed(string templateId)
    {
        if (Singleton<UserProfileManager>.instance.userProfile.enemyCollectionRecords.ContainsKey(templateId))
            return Singleton<UserProfileManager>.instance.userProfile.enemyCollectionRecords[templateId].viewed || visitedEnemyIds.Contains(templateId);

        if (Singleton<UserProfileManager>.instance.userProfile.heroCollectionRecords.ContainsKey(templateId))
            return Singleton<UserProfileManager>.instance.userProfile.heroCollectionRecords[templateId].viewed || visitedHeroIds.Contains(templateId);

        return false;
    }

    void UpdatePageItems()
    {
        // Example: with 6 slots, page 2 starts at index 12, and slots whose index reaches Count
        // receive null.
        int firstCharacterIndex = currentPageIndex * characterItems.Length;
        for (int i = 0; i < characterItems.Length; i++)
        {
            // Pass along the item, and its index in the DM
            CharacterWrapper cd = (firstCharacterIndex + i) < (currentTabCharacters.Count) ? 
                currentTabCharacters[firstCharacterIndex + i] : null;
            bool characterViewed = cd != null && isCharacterViewed(cd.templateId);
            characterItems[i].Configure(cd, OnCharacterItemClicked, characterViewed);
        }

        // Save the current page
        UpdatePageIndex();

        UpdateButtons();
    }

    /// <summary>
    /// The wrapper is classed by its contents: no definition means a hero template, a definition
    /// whose exact runtime type is TowerEntityDefinition (subclasses excluded) means a hero, and
    /// anything else means an enemy.
    /// </summary>
    void OnCharacterItemClicked(CharacterWrapper characterDef)
    {
        #region  track visited characters

        if (characterDef.characterDef == null) //hero
        {
            if (!visitedHeroIds.Contains(characterDef.towerTemplate.id)) visitedHeroIds.Add(characterDef.towerTemplate.id);
        }
        else if (characterDef.characterDef.GetType() == typeof(TowerEntityDefinition))
        {
            if (!visitedHeroIds.Contains(characterDef.characterDef.templateId)) visitedHeroIds.Add(characterDef.characterDef.templateId);
        }
        else //enemy
        {
            if (!visitedEnemyIds.Contains(characterDef.characterDef.templateId)) visitedEnemyIds.Add(characterDef.characterDef.templateId);
        }
        // Runs after the id is recorded so the badge count already excludes the clicked character.
        refreshTabBadges();
        #endregion

        detailsContainer.SetActive(true);
        collectionContainer.SetActive(false);
        editButton.SetActive(false);

        // Name, description and special text are looked up by template id plus a fixed suffix.
        nameLabel.text = Localization.instance.Get(characterDef.templateId + "_name");
        descriptionLabel.text = Localization.instance.Get(characterDef.templateId + "_description");
        specialLabel.text = Localization.instance.Get(characterDef.templateId + "_special");

        characterImage.Configure(characterDef, RenderCharacterController.GetDefaultConfig());
        // Both full visited lists are sent on every click, not only the id just added.
        MarkCharactersAsViewed();
    }

    public void OnEditButton()
    {
    }

    public override void OnBackButton()
    {
        if (!validateGoBack())
            return;
        
        // From the grid the scene is popped; the switch below still runs. From the details view it
        // reopens the current tab, whose guard passes because collectionContainer is inactive,
        // rebuilding the grid at the saved page.
        if (!detailsContainer.activeSelf)
            SceneTransitionManager.PopScene();

        switch (currentTab)
        {
            case Tab.EnemiesTab:
                SetEnemiesTab();
                break;
            case Tab.MyHeroesTab:
                SetMyHeroesTab();
                break;
            default:
                SetHeroesTab();
                break;
        }
    }

    /// <summary>
    /// Sends two requests, one per category, with the category named by the string argument; the
    /// callbacks only log the list sizes.
    /// </summary>
    void MarkCharactersAsViewed()
    {
        //Hero records
        Singleton<SessionManager>.instance.MarkCharactersAsViewedInCollection(visitedHeroIds.ToArray(), "heroes", delegate
        {
            Debug.Log("<color=white>Marking Heroes as viewed in collection..!</color> " + visitedHeroIds.Count);
        });

        //Enemy Records
        Singleton<SessionManager>.instance.MarkCharactersAsViewedInCollection(visitedEnemyIds.ToArray(), "enemies", delegate
        {
            Debug.Log("<color=white>Marking Enemies as viewed in collection..!</color> " + visitedEnemyIds.Count);
        });
    }
}
