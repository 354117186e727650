/*
 * Shows one deck as a row of hero slots. The first Configure instantiates five slot prefabs spread
 * evenly between two corner transforms; later calls reuse them. Each slot gets the owned hero card
 * the deck names at that position. Positions past the deck's list, and empty or unowned ids, get
 * null. Slot 0 is marked leader. Arrows appear only where a neighbouring deck exists, and the
 * title gets the 1-based deck number.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeckListItemController : MonoBehaviour
{
	const int ROWS_PER_PAGE = 1;
	const int COLS_PER_PAGE = 5;


	public Transform singleHeroPrefab;
	public Transform heroesDisplayCorner1;
	public Transform heroesDisplayCorner2;

	public GameObject leftArrowButton;
	public GameObject rightArrowButton;
	public UILabel deckTitleLabel;

	List<DeckHeroItemController> heroItems;
	Deck deck;
	int index;

	public void Configure (Deck _deck, int _index, int listLength)
	{
		index = _index;
		deck = _deck;
		
		CreateHeroDisplays ();

		for (int i = 0; i < heroItems.Count; i++) {
			var item = heroItems [i];
			string heroId = i < deck.heroCardIds.Count ? deck.heroCardIds [i] : null;
			
			if (string.IsNullOrEmpty (heroId) || !Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey (heroId)) {
				item.Configure (null, deck, i, i == 0);
			} else {
				item.Configure (Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards [heroId], deck, i, i == 0);
			}
		}

		leftArrowButton.SetActive (index > 0);
		// With listLength 3, index 2 hides the right arrow and index 0 hides the left.
		rightArrowButton.SetActive (index < listLength - 1);
		
		deckTitleLabel.SetLocalizationParameters (new object[]{
			index + 1,
		});
	}

	public void CreateHeroDisplays ()
	{
		// Returning early keeps the layout and instances from the first call, so repeated
		// Configure calls add no slots.
		if (heroItems != null) {
			return;
		}

		var xMin = Mathf.Min (heroesDisplayCorner1.position.x, heroesDisplayCorner2.position.x);
		var xMax = Mathf.Max (heroesDisplayCorner1.position.x, heroesDisplayCorner2.position.x);
		var yMin = Mathf.Min (heroesDisplayCorner1.position.y, heroesDisplayCorner2.position.y);
		var yMax = Mathf.Max (heroesDisplayCorner1.position.y, heroesDisplayCorner2.position.y);
		
		// Each slot is centred in its cell: corners at x 0 and 10 give dx 2 and centres 1, 3, 5,
		// 7, 9. The single row sits at mid-height.
		var dx = (xMax - xMin) / COLS_PER_PAGE;
		var dy = (yMax - yMin) / ROWS_PER_PAGE;

		heroItems = new List<DeckHeroItemController> ();
		for (int x = 0; x < COLS_PER_PAGE; x++) {
			for (int y = 0; y < ROWS_PER_PAGE; y++) {
				Transform transf = Instantiate (singleHeroPrefab) as Transform;

				transf.parent = this.transform;
				transf.localScale = Vector3.one;
				transf.position = new Vector3 (xMin + dx / 2 + dx * x, yMin + dy / 2 + dy * y, 0);
				
				DeckHeroItemController hero = transf.GetComponent<DeckHeroItemController> ();

				heroItems.Add (hero);
			}
		}

		
	}
}
