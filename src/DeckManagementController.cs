/*
 * Scene for paging through the player's decks. Start waits for online-ready initialization, then
 * takes or creates its scene model. It fills the decks and current deck id from the profile only
 * where the model lacks them, and opens the scrollable list at that deck. Paging records the
 * visible deck's id in the model. Back sends the decks to the session manager, waits for the
 * response, then pops to the main menu or one scene back.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeckManagementController : SceneController
{
	public class Model : SceneModel
	{
		public string currentDeckId;
		public List<Deck> decks;
	}

	public CenteredScrollableList decksList;
	Model model;

	IEnumerator Start ()
	{
		while (Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady) {
			yield return 0;
		}


		model = sceneModel as Model;
		if (model == null) {
			model = new Model ();
			SceneTransitionManager.ReplaceCurrentSceneModel (model);
		}

		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
	
		// Filling only an empty model lets a model that returns to this scene keep its decks.
		if (model.decks == null) {
			model.decks = new List<Deck> ();
			foreach (var deck in userProfile.decks.Values) {
				model.decks.Add (deck.Clone ());
			}
		}

		if (string.IsNullOrEmpty (model.currentDeckId)) {
			model.currentDeckId = userProfile.currentDeckId;
		}

		// Stays 0 when no deck matches the id, so the list opens at the first deck.
		int deckIndex = 0;
		for (int i = 0; i < model.decks.Count; i++) {
			var deck = model.decks [i];
			if (model.currentDeckId == deck.id) {
				deckIndex = i;
				break;
			}
		}

		decksList.SetConfigureInstanceDelegate (ConfigureInstance);
		decksList.ReloadData (model.decks.Count);
		decksList.GotoRow (deckIndex, false);
		decksList.pageChanged += OnPageChanged;
	}

	void ConfigureInstance(Transform row, int i) {
		Deck item = model.decks[i];
		DeckListItemController itemController = row.gameObject.GetComponent<DeckListItemController>();
		itemController.Configure(item, i, model.decks.Count);			
	}

	public override void OnBackButton ()
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey ("redBackButton");
		StartCoroutine (OnBackButtonCoroutine ());
	}

	private void OnPageChanged(int index)
	{
		model.currentDeckId = model.decks[index].id;
	}
	
	public IEnumerator OnBackButtonCoroutine ()
	{
		bool waiting = true;
		int popupId = LoadingPopupManager.ShowLoadingPopup (0.0f, SceneRegistry.Scene.LoadingPopUPScene.ToString ());

		string before = Singleton<UserProfileManager>.instance.userProfile.currentDeckId;

		Singleton<SessionManager>.instance.UpdateDecks (model.decks, response => {
			// Puts back the current deck id read before the request, so the profile keeps its
			// previous current deck. Paging only changes the model's id, which is not passed to
			// UpdateDecks.
			Singleton<UserProfileManager>.instance.userProfile.currentDeckId = before;
			waiting = false;
		});

		while (waiting) {
			yield return 0;
		}

		if (compareToPreviousScene (SceneRegistry.Scene.MainMenuScene)) {
			MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup (0.0f, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
			SceneTransitionManager.PopToScene (SceneRegistry.Scene.MainMenuScene);
		} else {
			LoadingPopupManager.ClearLoadingPopup (popupId);
			SceneTransitionManager.PopScene ();
		}
	}
}
