/*
 * Waits until initialization reaches OnlineReady, then takes or creates a Model holding the deck
 * being edited and the slot to change, and copies the player's owned hero cards into a list. The
 * cards go to a scrollable list as pages, not as single rows. ConfigureInstance hands each page's
 * slice of heroes to that row's HeroSelectionPageController, along with the deck and
 * ReplaceSelectedCard as the pick callback. Picking a hero writes its id into the deck at
 * model.cardIndex, or appends it, and then pops the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroSelectionController : SceneController 
{
    public class Model : SceneModel
    {
        public int cardIndex;
        public Deck selectedDeck;
    }
    
    public ScrollableList heroesList;
    
    private Model model;
    private List<TowerEntityDefinition> heroes;

    /// <summary>
    /// Rounds up so a partial last page still counts: 23 heroes at 10 per page gives 2.3, so 3
    /// pages, and no heroes gives 0.
    /// </summary>
    private int totalPages
    {
        get
        {
            return Mathf.CeilToInt(heroes.Count / (float)HeroSelectionPageController.HEROES_PER_PAGE);
        }
    }
    
    IEnumerator Start()
    {
        // Wait until the player's data can be loaded
        while(Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady)
        {
            // Yields one frame per check, so nothing below runs until the user profile can be
            // read.
            yield return 0;
        }
        
        UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
        
        // The cast gives null when no model was passed or it is not a Model; the new one then
        // starts at cardIndex 0 with the profile's current deck.
        model = sceneModel as Model;
        
        // If no model is passed in, create one
        if(model == null)
        {
            model = new Model ();
            model.selectedDeck = userProfile.currentDeck;
            // Puts the new model in place of the current scene's model in SceneTransitionManager.
            SceneTransitionManager.ReplaceCurrentSceneModel(model);
        }
                
        // Populate heroes array with user's owned hero cards
        TowerEntityDefinition[] heroesArray = new TowerEntityDefinition[userProfile.ownedHeroCards.Count];
        // The order of the heroes is whatever order the dictionary's Values collection yields.
        userProfile.ownedHeroCards.Values.CopyTo(heroesArray,0);
        heroes = new List<TowerEntityDefinition>(heroesArray);
        
        heroesList.SetConfigureInstanceDelegate(ConfigureInstance);
        // Each list row is one page, so the list is given the page count, not the hero count.
        heroesList.ReloadData(totalPages);
        heroesList.GotoRow(0, animated:false);
    }
    
    private void ConfigureInstance(Transform row, int i)
    {
        List<TowerEntityDefinition> heroCards;
        
        // We create one page here.
        // We treat an index i as a page.
        // Each row will be populated as an instance of a different hero.
        
        int heroCursor = HeroSelectionPageController.HEROES_PER_PAGE * i;
        // i is the row number or page number
        if(heroCursor + HeroSelectionPageController.HEROES_PER_PAGE < heroes.Count)
        {
            // A full page is taken when more than HEROES_PER_PAGE heroes remain, otherwise the
            // remainder: for 23 heroes on page 2, the cursor is 20, 20+10 is not below 23, so
            // GetRange(20, 3).
            heroCards = heroes.GetRange(heroCursor, HeroSelectionPageController.HEROES_PER_PAGE);
        }
        else
        {
            heroCards = heroes.GetRange(heroCursor, heroes.Count - heroCursor);
        }
        
        HeroSelectionPageController heroesPageController = row.gameObject.GetComponent<HeroSelectionPageController>();
        // The deck lets slots mark heroes already in it, and ReplaceSelectedCard receives the
        // chosen card.
        heroesPageController.Configure(heroCards, i, totalPages, model.selectedDeck, ReplaceSelectedCard);
    }
    
    public void ReplaceSelectedCard (TowerEntityDefinition replacementCard)
    {
        // Overwrites the existing slot at cardIndex; an index at or past the end appends instead,
        // so a deck with 3 hero ids and cardIndex 5 gains a fourth entry.
        if(model.cardIndex < model.selectedDeck.heroCardIds.Count)
        {
            model.selectedDeck.heroCardIds[model.cardIndex] = replacementCard.id;
        }
        else
        {
            model.selectedDeck.heroCardIds.Add(replacementCard.id);
        }
        
        // Leaves this scene straight after the deck has been changed.
        SceneTransitionManager.PopScene();
    }
    
    public override void OnBackButton()
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
        base.OnBackButton();
    }
}
