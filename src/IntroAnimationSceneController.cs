/*
 * Plays a three-part intro animation, hands control to the tutorial flow, and then moves to the
 * minigame scene. Start shows the first clip and starts animationCoroutine. That coroutine polls
 * each Animation until it stops, then switches to the next object, clip and music track. Either
 * the natural end or skipAnimation reaches nextStep, which reports the end and advances the
 * tutorial state unless the tutorial is already done. OnPostIntro then waits for the curtain
 * behind the loading popup before clearing scene history and pushing the minigame scene.
 */
using System.Collections;
using Vellarix.Localization.LocalizationLanguage;
using UnityEngine;
using UnityEngine.Video;

public class IntroAnimationSceneController : SceneController
{
    #region Members

    private const string _showIntroVideoKey = "showIntroVideoKey";

    public UIButton skipButton;
    private bool _skipAnimation = false;
    public GameObject anim1GameObject;
    public GameObject anim2GameObject;
    public GameObject anim3GameObject;


    public Animation anim1;
    public Animation anim2;
    public Animation anim3;
    public AudioClip musicAnimation1;
    public AudioClip musicAnimation2;


    #endregion

    private bool _isPlayingAnim = true;

    private void Start()
    {
        // Clears the loading popup last opened, by its stored id, so the intro is not covered.
        LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);

        playAnimation();
        // Started by name so that skipAnimation can stop it with StopCoroutine and the same
        // string; Unity can only stop a coroutine by name if it was started by name.
        StartCoroutine("animationCoroutine");
    }

    public override void Awake()
    {
        base.Awake();
    }

    void playAnimation()
    {
        AudioManager.instance.PlayMusic(musicAnimation1);

        anim1GameObject.SetActive(true);
        anim2GameObject.SetActive(false);
        anim3GameObject.SetActive(false);

        // WrapMode.Once makes isPlaying turn false after one pass, which is what each polling loop
        // in animationCoroutine waits for.
        anim1.wrapMode = WrapMode.Once;
        anim1.Play();
        anim3.wrapMode = WrapMode.Once;
        anim2.wrapMode = WrapMode.Once;

        Reporting.IntroMovieStart();
    }

    public void skipAnimation()
    {
        _skipAnimation = true;
        anim1GameObject.SetActive(false);
        anim2GameObject.SetActive(false);
        anim3GameObject.SetActive(false);
        anim1.Stop();
        anim2.Stop();
        anim3.Stop();

        LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        // Stopping the sequence before calling nextStep keeps the coroutine from reaching nextStep
        // a second time.
        StopCoroutine("animationCoroutine");
        nextStep();
    }

    IEnumerator animationCoroutine()
    {
        while (anim1.isPlaying)
        {
            yield return 0;
        }

        anim1GameObject.SetActive(false);
        anim2GameObject.SetActive(true);
        anim2.Play();
        AudioManager.instance.PlayMusic(musicAnimation2);

        while (anim2.isPlaying)
        {
            yield return 0;
        }

        anim2GameObject.SetActive(false);
        anim3GameObject.SetActive(true);
        anim3.Play();
        while (anim3.isPlaying)
        {
            yield return 0;
        }

        nextStep();
    }

    void nextStep()
    {
        Reporting.IntroMovieEnd();
        // A player whose tutorial is already done gets no tutorial advance here.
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

    void Router()
    {
        StartCoroutine(ToMinigameCoroutine());
    }

    IEnumerator ToMinigameCoroutine()
    {
        LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        // The scene push waits, checking once per frame, until the curtain reports FINISHED.
        while (CurtainController.instance.status != CurtainController.CurtainStatus.FINISHED)
        {
            yield return 0;
        }

        SceneTransitionManager.ClearHistory();
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.MiniGameScene);
    }
}
