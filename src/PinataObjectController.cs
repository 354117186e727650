/*
 * Drives one pinata in the daily gacha scene. On Start it takes a number from a static counter,
 * gives the box a random skin, sets a random rope speed and finds the rope_attach bone; Update
 * then keeps the box at that bone every frame. Clicks go to DailyGachaSceneController with the
 * pinata's number unless it is opened or all pinatas are blocked. OnTap and OnExplode start
 * coroutines that play the tap or explode Spine animation and wait for its Complete event. The tap
 * then returns to the idle loop; the explode reveals the reward given through setReward.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class PinataObjectController : MonoBehaviour {
    public enum AnimationId {
        loop_pinata,
        tap,
        explode
    }
    public Transform dailyGachaBoxTransform;
    public SkeletonComponent ropeSkeleton;
    public SkeletonComponent dailyGachaSkeleton;
    public DailyGachaSceneController dailyGachaSceneController;
    public GameObject rewardComponent;
    public UISprite rewardSprite;
    public UILabel amountOfReward;
    public ParticleSystem littleConfeti;
    public ParticleSystem bigConfeti;
    public GameObject pinataExplodeObject;
    public Animator rewardAnimator;
    /// <summary>
    /// Bone on the rope whose position the box copies each frame; found in Start.
    /// </summary>
    private Bone _spawnPointBone;
    private SkeletonAnimation _skeletonAnimation;
    private int _instanceNumber;
    private bool _pinataOpened = false;
    /// <summary>
    /// Shared by the tap and explode coroutines; a Spine Complete handler clears it to end their
    /// waiting loops.
    /// </summary>
    private bool _waitingAnims = true;
    /// <summary>
    /// Skin names for the box skeleton, one picked at random per instance.
    /// </summary>
    private string[] _boxSkins = new string[] { "atakactus", "batpig", "croc", "kraken", "pigulon", "yeti" };
    /// <summary>
    /// Static, so it counts across all instances; each pinata takes the current value as its number
    /// in Start.
    /// </summary>
    private static int _instanceCounter = 0;

    public SkeletonAnimation skeletonAnimation {
        // Looked up in the children on first use and cached; if none is found, an error is logged
        // and null is returned.
        get {
            if(_skeletonAnimation == null) {
                _skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
                if(_skeletonAnimation == null) {
                    Log.Error("ERROR: ASSET WITHOUT AN SKELETONANIMATION!");
                }
                return _skeletonAnimation;
            }
            else
                return _skeletonAnimation;
        }
        set {
            _skeletonAnimation = value;
        }
    }

    public void Start() {                
        _instanceNumber = _instanceCounter;
        _instanceCounter++;
        _configureBoxes();
        _configureRopeAttachBones();
    }

    private void _configureRopeAttachBones() {
        // A random speed between 0.8 and 1.2 gives each rope its own swing pace.
        ropeSkeleton.timeScale = UnityEngine.Random.Range(0.8f, 1.2f);
        _spawnPointBone = ropeSkeleton.skeleton.FindBone("rope_attach");
    }
    private void _configureBoxes() {
        int skinIndex = UnityEngine.Random.Range(0, _boxSkins.Length);
        dailyGachaSkeleton.skeleton.SetSkin(_boxSkins[skinIndex]);
    }
    public void OnClick() {
        // Opened pinatas and blocked scenes ignore clicks; otherwise the scene controller receives
        // this pinata's number and the pinata itself.
        if (_pinataOpened || dailyGachaSceneController.getAllPinatasBlocked())
            return;
        dailyGachaSceneController.userTapOnBox(_instanceNumber, this);
    }
    public void OnTap() {
        StartCoroutine(_onTapCR());
    }
    public void OnExplode() {
        StartCoroutine(_onExplodeCR());
    }
    public void Update() {
        // Copies the bone's WorldX and WorldY into the box's local position and keeps its z, so
        // the box follows the rope as it swings.
        Vector3 targetLocalPosition = new Vector3(_spawnPointBone.WorldX,_spawnPointBone.WorldY, dailyGachaBoxTransform.localPosition.z);
        dailyGachaBoxTransform.localPosition = targetLocalPosition;
    }

    private IEnumerator _onTapCR() {
        _loopIddleAnimation();
        _waitingAnims = false;
        littleConfeti.Play();
        string animation = AnimationId.tap.ToString();
        // Non-looping, so Complete fires when the tap animation ends.
        skeletonAnimation.loop = false;
        skeletonAnimation.animationName = animation.ToString();
        _playOnTapSound();
        
        _waitingAnims = true;

        // Clears the wait flag when the skeleton's current animation completes.
        EventHandler<CompleteArgs> onComplete = delegate(object sender, CompleteArgs e) {
            _waitingAnims = false;
            return;
        };

        skeletonAnimation.state.Complete += onComplete;

        // Checks once per frame until Complete has fired.
        while (_waitingAnims)
            yield return 0;

        // Removed so that later completions no longer reach this handler.
        skeletonAnimation.state.Complete -= onComplete;
        // If the pinata exploded meanwhile, the explode animation is left in place instead of the
        // idle loop.
        if (!_pinataOpened)
            _loopIddleAnimation();

        yield break;
    }
    private void _loopIddleAnimation() {
        string animation = AnimationId.loop_pinata.ToString();
        skeletonAnimation.loop = true;
        skeletonAnimation.animationName = animation.ToString();
    }
    
    private IEnumerator _onExplodeCR() {
        // Only the first explosion runs; any later call ends at once.
        if (_pinataOpened) {
            yield break;
        }
        
        // Tutorial reporting moves to step 58 only when step 57 is the last one reached.
        if (Reporting.GetLastStep() == Reporting.TUT_STEP_57) {
            Reporting.StepCompletion(Reporting.TUT_STEP_58);
        }
        // Set before the animation plays, so clicks that arrive during it are already ignored by
        // OnClick.
        _pinataOpened = true;
       
        _loopIddleAnimation();
        _waitingAnims = false;
        bigConfeti.Play();
        pinataExplodeObject.SetActive(true);

        string animation = AnimationId.explode.ToString();
        skeletonAnimation.loop = false;
        // Non-looping, so Complete marks the end of the explosion.
        skeletonAnimation.animationName = animation.ToString();
        _playOnExplodeSound();
        
        _waitingAnims = true;

        EventHandler<CompleteArgs> onComplete = delegate(object sender, CompleteArgs e) {
            _waitingAnims = false;
            return;
        };

        skeletonAnimation.state.Complete += onComplete;

        while (_waitingAnims)
            yield return 0;

        skeletonAnimation.state.Complete -= onComplete;
        
        // The prize appears only after the explode animation has completed.
        StartCoroutine(_showPrize());
        
        yield break;
    }
    
    private IEnumerator _showPrize() {
        float alphaTransitionTime = 0.5f;
        // Fades the reward in over 0.5 s while it scales to 3x over 1 s with a bounce; after 1.5 s
        // it slides to y 1600 over 0.3 s, keeping its x and z.
        TweenAlpha.Begin(rewardComponent, alphaTransitionTime, 1).method = UITweener.Method.EaseIn;
        TweenScale.Begin(rewardComponent, 1.0f, new Vector3(3, 3, 1)).method = UITweener.Method.BounceIn;
        rewardAnimator.SetBool("showAnim", true);
        yield return new WaitForSeconds(1.5f);
        TweenPosition.Begin(rewardComponent, 0.3f, new Vector3(rewardComponent.transform.position.x, 1600, rewardComponent.transform.localPosition.z)).method = UITweener.Method.EaseIn;
        yield break;
    }
    
    public void setReward(EarnedReward reward ) {
        rewardSprite.spriteName = reward.spriteName;
        
        // The amount gets an x prefix, so 5 becomes x5.
        amountOfReward.text = "x"+reward.amount;
    }
    
    private void _playOnTapSound() {
        Singleton<AudioManager>.instance.playSoundFromStringKey("sfxMeleeHit");
    }
    
    private void _playOnExplodeSound() {
        Singleton<AudioManager>.instance.playSoundFromStringKey("mineExplosion");
    }
}
