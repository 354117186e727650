/*
 * Plays the intro as a full-screen handheld movie, then follows the same tutorial handoff as the
 * animated intro. startMovie reports the start, plays the mp4 with input able to cancel it, and
 * starts nextStep. nextStep waits one frame, reports the end and advances the tutorial state.
 * Router, reached from OnPostIntro, shows the loading popup and pushes the minigame scene once the
 * curtain has finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

public class IntroVideoSceneController : SceneController
{
    #region Members
    
    private const string _videoNameUnderStreamingAssetsFolder = "introVideoTest.ogv";
    private const string _videoNameUnderStreamingAssetsFolderANDROID = "introVideoTest.mp4";

    private const string _showIntroVideoKey = "showIntroVideoKey";

    #endregion
    
    void Start () 
	{
		startMovie();
    }

    public override void Awake()
    {
        base.Awake();
    }
    
	public void startMovie () {
        Reporting.IntroMovieStart();

        FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Hidden;
		controlMode = FullScreenMovieControlMode.CancelOnInput;

        Handheld.PlayFullScreenMovie(_videoNameUnderStreamingAssetsFolderANDROID, Color.black, controlMode);
        
        StartCoroutine(nextStep());
    }

    IEnumerator nextStep()
    {
        // The one-frame wait means the end is reported only after PlayFullScreenMovie has
        // returned.
        yield return 0;

        Reporting.IntroMovieEnd();
        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            //After tutorial chose will be updated from TutorialState
            TutorialState.Advance();
        }
    }

    // The tutorial's step after the intro (PostIntro) goes on to the first battle.
    void OnPostIntro()
    {
        Router();
    }

    #region Public Methods
    public void Router()
    {
        StartCoroutine(ToMinigameCoroutine());
    }

    #endregion



    IEnumerator ToMinigameCoroutine()
    {
        LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        while (CurtainController.instance.status != CurtainController.CurtainStatus.FINISHED)
        {
            yield return 0;
        }

        SceneTransitionManager.ClearHistory();
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.MiniGameScene);
    }
}
