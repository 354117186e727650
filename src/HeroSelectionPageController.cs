/*
 * Shows one page of heroes in a fixed grid of 2 rows by 5 columns, laid out between two corner
 * transforms. Configure stores the page index and callback, builds the slots on the first call
 * only, and gives each slot its card or null, which hides the slot. It then toggles the page
 * arrows and sets the page label. Taps from slots go through OnCardSelected to the callback
 * supplied by HeroSelectionController.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSelectionPageController : MonoBehaviour
{
    private const int ROWS_PER_PAGE = 2;
    private const int COLS_PER_PAGE = 5;
    /// <summary>
    /// 10 slots per page; HeroSelectionController slices its hero list by this same value.
    /// </summary>
    public const int HEROES_PER_PAGE = ROWS_PER_PAGE * COLS_PER_PAGE;
    
    public Transform singleHeroPrefab;
    public Transform heroesDisplayCorner1;
    public Transform heroesDisplayCorner2;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public UILabel pageIndexLabel;
    
    /// <summary>
    /// Built once and reused by later Configure calls; the first five entries form the higher-y
    /// row, left to right, then the lower row follows.
    /// </summary>
    private List<SingleHeroSelectionController> heroItems;
    
    private System.Action<TowerEntityDefinition> onCardSelectedCb;
    private int index;
    
    public void Configure(List<TowerEntityDefinition> heroCards, int _index, int listLength, Deck deck, System.Action<TowerEntityDefinition> _onCardSelectedCb)
    {
        index = _index;
        onCardSelectedCb = _onCardSelectedCb;
        
        CreateHeroDisplays();
        
        for(int i = 0; i < heroItems.Count; i++)
        {
            SingleHeroSelectionController heroItem = heroItems[i];
            
            // Slots past the end of a short page receive null and are hidden.
            TowerEntityDefinition heroCard = (i < heroCards.Count) ? heroCards[i] : null;
            heroItem.Configure(heroCard, deck, OnCardSelected);
        }
        
        leftArrow.SetActive(index > 0);
        // For 3 pages, index 0 hides the left arrow and index 2 hides the right one.
        rightArrow.SetActive(index < listLength-1);
        // The page number is 1-based, so index 0 of 3 pages is shown as 1 and 3.
        pageIndexLabel.SetLocalizationParameters(index + 1, listLength);
    }
    
    
    
    public void CreateHeroDisplays()
    {
        // We really only need to create heroes once because the positions doesn't move and we could be either reusing or resetting depending on the scenario.
        
        if(heroItems != null)
            return;
        
        // Taking min and max on each axis lets the two corners be placed in either order.
        float minXPos = Mathf.Min(heroesDisplayCorner1.position.x, heroesDisplayCorner2.position.x);
        float maxXPos = Mathf.Max(heroesDisplayCorner1.position.x, heroesDisplayCorner2.position.x);
        
        float minYPos = Mathf.Min(heroesDisplayCorner1.position.y, heroesDisplayCorner2.position.y);
        float maxYPos = Mathf.Max(heroesDisplayCorner1.position.y, heroesDisplayCorner2.position.y);
        
        // Cell size per axis: corners 10 units apart in x give cells 2 units wide.
        float rectWidth = (maxXPos - minXPos) / COLS_PER_PAGE;
        float rectHeight = (maxYPos - minYPos) / ROWS_PER_PAGE;
        
        heroItems = new List<SingleHeroSelectionController>();
        
        // Counting rows down from the higher one makes card 0 land in the higher row, matching the
        // order of heroCards.
        for(int row = ROWS_PER_PAGE-1; row >= 0; row--)
        {
            for(int col = 0; col < COLS_PER_PAGE; col++)
            {
                Transform newHeroTransform = Instantiate(singleHeroPrefab) as Transform;
                newHeroTransform.parent = this.transform;
                // Created hidden; Configure activates only the slots that get a card.
                newHeroTransform.gameObject.SetActive(false);
                
                newHeroTransform.localScale = Vector3.one;
                
                // Centre of the cell in world space: with minX 0 and a width of 2, column 0 sits
                // at x 1 and column 4 at x 9.
                newHeroTransform.position = new Vector3(minXPos + rectWidth/2 + rectWidth*col,minYPos + rectHeight/2 + rectHeight*row,0);

                SingleHeroSelectionController newHero = newHeroTransform.GetComponent<SingleHeroSelectionController>();
                heroItems.Add(newHero);
            }
        }
    }
    
    private void OnCardSelected (TowerEntityDefinition card)
    {
		// With no callback, a tap is ignored.
		if(onCardSelectedCb == null)
			return;
		
		onCardSelectedCb.Invoke(card);
    }
}
