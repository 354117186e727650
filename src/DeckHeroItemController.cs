/*
 * Shows one card slot of a deck. With a null hero definition only the add-hero panel is visible;
 * otherwise the main panel shows the leader marker, level, rendered character, rarity sprite,
 * range name and localized name. Configure keeps the deck and slot index, so a tap opens hero
 * selection for that slot and EditHero opens the profile of the stored hero.
 */
using UnityEngine;

public class DeckHeroItemController : MonoBehaviour
{
	public GameObject heroAvatar;
	public GameObject mainPanel;
	public GameObject addHero;

	public UISprite rarity;
	public UILabel damageLabel;
	public UILabel defenseLabel;
	public UILabel rangeLabel;
	public UILabel nameLabel;
	public UILabel lvlLabel;


	public GameObject leaderContainer;

	public enum primaryStatConversor
	{
		HeroTypeAGI,
		HeroTypeLUCK,
		HeroTypeSTR,
	}

	int index;
	Deck deck;
	TowerEntityDefinition heroDefinition;
	public RenderCharacterController hero;
	
	public void Configure (TowerEntityDefinition _heroDefinition, Deck _deck, int _index, bool isLeader)
	{
		index = _index;
		deck = _deck;
		heroDefinition = _heroDefinition;

		if (_heroDefinition == null) {
			mainPanel.SetActive (false);
			addHero.SetActive (true);
		} else {
			mainPanel.SetActive (true);
			addHero.SetActive (false);

			leaderContainer.SetActive (isLeader);

			var lvl = heroDefinition.level;
			lvlLabel.text = "" + lvl;

			hero.Configure (_heroDefinition, RenderCharacterController.GetDefaultConfig ());
			rarity.spriteName = DataModel.current.Rarities [heroDefinition.rarityId].SpriteName;

			// Takes the first range, in the order Keys yields them, whose value is at least the
			// hero's range: ranges 2, 5, 9 with hero range 4 give the name of 5. If none fits, the
			// label keeps its old text.
			foreach (string t in DataModel.current.Ranges.Keys) {
				Range tower = DataModel.current.Ranges [t];

				if (heroDefinition.range <= tower.Value) {
					rangeLabel.text = tower.Name;
					break;
				}
			}

			nameLabel.text = Localization.instance.Get (_heroDefinition.templateId + "_name");
		}
	}

	#region Handlers
	public void OnTap ()
	{
		playSound ("deckSelectHeroButton");

		HeroSelectionController.Model model = new HeroSelectionController.Model ();
		model.selectedDeck = deck;
		model.cardIndex = index;
		
		SceneTransitionManager.PushToScene (SceneRegistry.Scene.HeroSelectionScene, model);
	}
	
	/// <summary>
	/// Reads heroDefinition.id, so it needs a slot configured with a hero.
	/// </summary>
	public void EditHero ()
	{
		playSound ("editHeroButton");

		HeroProfileSceneController.Model model = new HeroProfileSceneController.Model ();
		model.heroId = heroDefinition.id;
		model.deck = deck;
		model.towerDefinition = heroDefinition;
		
		SceneTransitionManager.PushToScene (SceneRegistry.Scene.HeroProfileScene, model);
	}
	#endregion

	private void playSound (string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey (keySound);
	}
}
