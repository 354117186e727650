/*
 * Runs the store's main scene. Awake fills the AP and coin labels from the user profile. Start
 * waits for online initialisation, reads the optional scene model and may open the hero-scroll
 * popup at once. The buttons play a sound and open the matching store popup. Back returns to the
 * main menu with a loading popup when that was the previous scene, and otherwise pops one scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SceneTransitionContextAPI;
using MiniJSON;

public class StoreMainSceneController : SceneController

{
    public class StoreMainSceneModel : SceneModel
    {
        /// <summary>
        /// When true, the scene opens the hero-scroll popup as soon as it is online-ready.
        /// </summary>
        public bool _startOnGasha;

        public StoreMainSceneModel(bool startOnGasha)
        {
            _startOnGasha = startOnGasha;
        }
    }

    [SerializeField] public GameObject eventSpecial;
    [SerializeField] public GameObject heroScrolls;
    [SerializeField] public GameObject potions;

    public override void Awake()
    {
        base.Awake();
        apPoints.text = "" + Singleton<UserProfileManager>.instance.userProfile.apAmount;
        userMobacoins.text = "" + Singleton<UserProfileManager>.instance.userProfile.userMobacoins;
    }

    [SerializeField] public UILabel numberOfGachas;
    [SerializeField] public GameObject freeGachaContainer;

    IEnumerator Start()
    {
        // Nothing below runs until initialisation reaches OnlineReady; the check repeats once per
        // frame.
        while (Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady)
        {
            yield return 0;
        }


        StoreMainSceneModel model = sceneModel as StoreMainSceneModel;
        if (model == null)
        {
            // Without a model of this type, the scene behaves as if opened without the gasha
            // request.
            model = new StoreMainSceneModel(false);
        }

        if (model._startOnGasha == true)
        {
            // The flag is cleared on the shared model before opening the popup, so the popup opens
            // only once.
            model._startOnGasha = false;
            OnClickHeroScroll();
        }

        // Only the UIButton component is disabled; the event object itself stays visible.
        eventSpecial.GetComponent<UIButton>().enabled = false;

        yield return 0;
    }

    [SerializeField] public UILabel apPoints;
    [SerializeField] public UILabel userMobacoins;

    public void ShowAPPopUp()
    {
        PopupManager.ShowPopup(SceneRegistry.Scene.StoreApPointsPopup);
    }

    public void OnClickEvent()
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey("eventButton");

    }

    public void OnClickAtributePoints()
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey("attributePointsButton");
        PopupManager.ShowPopup(SceneRegistry.Scene.StoreApPointsPopup);
    }

    public void OnClickHeroScroll()
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey("heroScrollsButton");

        PopupManager.ShowPopup(SceneRegistry.Scene.StoreHeroesPopup);
    }

    public override void OnBackButton()
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
        if (compareToPreviousScene(SceneRegistry.Scene.MainMenuScene))
        {
            // The loading popup id is stored on MainMenuSceneController so the main menu can close
            // it after the pop.
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0,SceneRegistry.Scene.LoadingPopUPScene.ToString());
            SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
        }
        else
        {
            SceneTransitionManager.PopScene();
        }
    }
}
