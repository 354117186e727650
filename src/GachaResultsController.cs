/*
 * Plays the gacha reveal for one hero card, then returns to the previous scene or the main menu.
 * Start waits for online readiness and takes the card from the scene model. It then preloads the
 * hero prefab and particles, fills the labels, starts the animation and mutes the music under the
 * gacha sounds. Once assetBundleLoaded is set, Update steers the camera from animated path objects
 * every frame and releases the hero when the crane path drops far enough. heroReleased, shared by
 * Update, skipAnimation and OnContinueButton, stops that steering and decides whether a press
 * skips the animation or leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GachaResultsController : SceneController {
	public UILabel cardNameLabel;
	public UILabel attackNumberLabel;
	public UILabel defenseNumberLabel;
	public UILabel rangeLevel;
	public UILabel skillName;
	public UILabel skillDescription;
	public UISprite SkillSprite;
	public UILabel buttonLabel;
	
	/// <summary>
	/// Start takes this from sceneModel, or builds it around the first owned card.
	/// </summary>
	GachaResultsController.Model model;
	/// <summary>
	/// Set by the first press that passes the skip check, so later presses return early.
	/// </summary>
	private bool wasSkipped = false;
	/// <summary>
	/// Once true, Update does nothing.
	/// </summary>
	private bool heroReleased = false;
	public UICamera sceneCamera;
	public Animator animator;
	/// <summary>
	/// Divisor for the camera zoom in Update.
	/// </summary>
	public int factorZ;
	/// <summary>
	/// Update leaves the camera alone until Start has finished loading.
	/// </summary>
	private bool assetBundleLoaded = false;
	public GameObject hero;
	public GameObject animationCameraPath;
	public GameObject kraneAnimationPath;
	public GameObject ropeKrane;
	private string _continueText;
	
	/// <summary>
	/// Saved in Start before muting, and restored by playGachaMusic or playOldMusic.
	/// </summary>
	private float oldVolume;
	private AudioClip oldMusicClip;
	private AudioSource gachaAnimationMusic;
	private AudioSource gachaAnimationSfx;
	private TowerEntityDefinition cardDefinition;
	
	IEnumerator Start () {		
		heroReleased = false;
		assetBundleLoaded = false;
		
		// Polls every frame until the state is OnlineReady.
		while (Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady) {			
			yield return 0;
		}
		
		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;	
		
		model = sceneModel as GachaResultsController.Model;
		
		// Without a model, the first card in ownedHeroCards' enumeration order is shown.
		if (model == null) {
			model = new GachaResultsController.Model();
			
			foreach (TowerEntityDefinition card in userProfile.ownedHeroCards.Values) {
				model.cardId = card.id;
				break;
			}
		}
		
		foreach (TowerEntityDefinition card in userProfile.ownedHeroCards.Values) {
			if (card.id == model.cardId) {
				sendGachaExecData(card);
				break;
			}
		}	
		
		// The card's own definition fills the labels and the render. Its templateId gives the
		// template definition used to load assets.
		this.cardDefinition = userProfile.ownedHeroCards[model.cardId];
		
		TowerEntityDefinition heroDef = Singleton<EntityDefinitionFactory>.instance.getTowerEntityDefinition(cardDefinition.templateId);

		
		//FIND HERO ASSETBUNDLE
		if (heroDef.assetBundleId > 0 && !(Singleton<CurrentGame>.instance.characterPrefabs.ContainsKey(heroDef.assetBundleId))) {
			// The bundle is fetched only when the template has a bundle id above zero and
			// characterPrefabs has no entry for it. Start waits for the load.
			yield return StartCoroutine(Singleton<AssetBundleManager>.instance.GetEntityPrefabFromAssetBundle(DataModel.current.AssetBundleDefinitions["heroes"].AssetBundles[heroDef.assetBundleId].AssetName, heroDef.assetBundleId));
		}
		
		//FIND HERO PARTICLE EFFECTS
		TowerEntityDefinition def = heroDef;
		
		// Each of the skill's damage, self and target prefabs is pooled once, only when skillId is
		// non-empty and that prefab is set.
		if (def.towerTemplate.skillId != null && !def.towerTemplate.skillId.Equals(string.Empty) && DataModel.current.Skills[def.towerTemplate.skillId].Asset.DamagePrefab != null) {
			string particleId = DataModel.current.Skills[def.towerTemplate.skillId].Asset.DamagePrefab;
			if (!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
				Singleton<ParticlePool>.instance.CreateParticle(particleId);
			}
		}

		if (def.towerTemplate.skillId != null && !def.towerTemplate.skillId.Equals(string.Empty) && DataModel.current.Skills[def.towerTemplate.skillId].Asset.SelfPrefab != null) {
			string particleId = DataModel.current.Skills[def.towerTemplate.skillId].Asset.SelfPrefab;
			if (!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
				Singleton<ParticlePool>.instance.CreateParticle(particleId);
			}
		}

		if (def.towerTemplate.skillId != null && !def.towerTemplate.skillId.Equals(string.Empty) && DataModel.current.Skills[def.towerTemplate.skillId].Asset.TargetPrefab != null) {
			string particleId = DataModel.current.Skills[def.towerTemplate.skillId].Asset.TargetPrefab;
			if (!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
				Singleton<ParticlePool>.instance.CreateParticle(particleId);
			}
		}

		string particlesId = def.towerTemplate.particlesId;
		
		// Every non-empty particle id listed for the template's particlesId is pooled if not
		// already present.
		foreach (KeyValuePair<int,ParticleReference> keyValue in DataModel.current.EntityParticles[particlesId].Particles) {
			ParticleReference particleRef = keyValue.Value;
			if (particleRef.ParticleId != null && !particleRef.ParticleId.Equals(string.Empty) && !Singleton<ParticlePool>.instance.ContainsParticle(particleRef.ParticleId)) {
				Singleton<ParticlePool>.instance.CreateParticle(particleRef.ParticleId);
			}
		}
		
		setTextOnLabels(cardDefinition);
		// This also starts StartAnimationCoroutine.
		renderCharacter(cardDefinition);
		
		assetBundleLoaded = true;
		
		oldVolume = Singleton<AudioManager>.instance.MusicVolume;
		oldMusicClip = Singleton<AudioManager>.instance.CurrentMusic();
		
		gachaAnimationMusic = Singleton<AudioManager>.instance.playSoundFromStringKey("gachaAnimationMusic");
		gachaAnimationSfx = Singleton<AudioManager>.instance.playSoundFromStringKey("gachaAnimationSfx");
		
		// Music is muted while the gacha tracks play. oldVolume brings it back later.
		Singleton<AudioManager>.instance.MusicVolume = 0;

		LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);
	}
	
	private void sendGachaExecData(TowerEntityDefinition card) {
		// The first argument is always the string "1".
		Reporting.GachaExecData((1).ToString(), card.templateId, card.id, card.skillId);
	}
	
	private void setTextOnLabels(TowerEntityDefinition cardDefinition) {
		cardNameLabel.text = Localization.instance.Get(cardDefinition.localizedName);
		
		skillName.text = Localization.instance.Get(cardDefinition.towerTemplateId + "_special_name");
		skillDescription.text = Localization.instance.Get(cardDefinition.towerTemplateId + "_special");
		string skillId = cardDefinition.skillId;
		SkillSprite.spriteName = DataModel.current.Skills[skillId].Asset.Icon;

		// Ranges are scanned in dictionary enumeration order, and the first whose Value is at or
		// above the card's range names the level. For example, values enumerated 3, 6, 9 with
		// range 5 pick the 6 entry. If none matches, rangeLevel keeps its text.
		foreach (string rangeId in DataModel.current.Ranges.Keys) {
			Range range = DataModel.current.Ranges[rangeId];
			
			if (cardDefinition.range <= range.Value) {
				rangeLevel.text = range.Name;
				break;
			}
		}
		
		// buttonLabel shows this once the hero is released or the animation is skipped.
		_continueText = "Continue";
	}
	
	private void renderCharacter(TowerEntityDefinition cardDefinition) {		
		RenderCharacterController.RenderCharacterConfig config = RenderCharacterController.GetDefaultConfig();
		config.dragAnimation = true;
		
		hero.GetComponent<RenderCharacterController>().Configure(cardDefinition, config);
		
		StartCoroutine(StartAnimationCoroutine());
	}
	
	private IEnumerator StartAnimationCoroutine() {
		// Waits while any LoadingPopupController exists, then hides the hero and flags heroCreated
		// on the animator.
		while (FindObjectOfType<LoadingPopupController>() != null) {
			yield return 0;
		}
		
		hero.gameObject.SetActive(false);
		animator.SetBool("heroCreated", true);
	}
		
	public void OnContinueButton() {
		Singleton<AudioManager>.instance.playSoundFromStringKey("okPopupButton");
		// Before any skip, a press while the hero is still held skips the animation and returns. A
		// press after the release falls through.
		if (!animator.GetBool("animationSkipped")) {
			if (heroReleased) {
				
			}
			else {
				skipAnimation();
				return;
			}
		}
		if (!wasSkipped) {
			wasSkipped = true;
		}
		else {
			return;
		}
		playOldMusic();
		 
		// While the tutorial is unfinished, step 18 is reported after step 17 or with fewer than
		// two quest entries. The tutorial then advances and the scene pops to the main menu
		// instead.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
			
			if (Reporting.GetLastStep() == Reporting.TUT_STEP_17 || Singleton<UserProfileManager>.instance.userProfile.questsProgress.Count < 2) {
				Reporting.StepCompletion(Reporting.TUT_STEP_18);
			}
			
			TutorialState.Advance();
			StartCoroutine(PopToMainMenuCoroutine());
			return;
		}
		
		// At GachaPostTutorial2 the step advances and its new name goes to the server. The reply
		// is ignored.
		if (GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial2) {
			GachaPostTutorialState.Advance();					
			Singleton<SessionManager>.instance.GachaNextStepPostTutorial(
				GachaPostTutorialState.CurrentStep.ToString(),
				delegate(ServerUtilities.BaseResponse resp){ 
				}
			);			
		}
		
		// Steps 42 and 56 are reported only right after 41 and 55.
		if (Reporting.GetLastStep() == Reporting.TUT_STEP_41) {
			Reporting.StepCompletion(Reporting.TUT_STEP_42);
		}
		
		if (Reporting.GetLastStep() == Reporting.TUT_STEP_55) {
			Reporting.StepCompletion(Reporting.TUT_STEP_56);
		}
		
		Singleton<CurrentGame>.instance.longLock = false;
		StartCoroutine(PopSceneCoroutine());
	}
	
	private IEnumerator PopToMainMenuCoroutine() {
		// The popup id reaches MainMenuSceneController through its static popupId. The pop waits
		// until the curtain reports FINISHED.
		MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
		
		while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED){
			yield return 0;
		}
		SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
	}
	
	private IEnumerator PopSceneCoroutine() {
		// The popup id isn't kept here. The pop still waits for the curtain.
		LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
		
		while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED){
			yield return 0;
		}
		SceneTransitionManager.PopScene();
	}
	
	private void playGachaMusic() {
		Singleton<AudioManager>.instance.MusicVolume = oldVolume;
		Singleton<AudioManager>.instance.PlayMusic(Singleton<AudioManager>.instance.createAudioClipFromStringKey("gachaMustProtectThePrincessAfterGacha"));
	}
	private void playOldMusic() {
		Singleton<AudioManager>.instance.MusicVolume = oldVolume;
		Singleton<AudioManager>.instance.PlayMusic(oldMusicClip);
	}
	
	private void playCrowd() {
		// Random.Range with int bounds excludes the maximum, so randomInt is 1, 2 or 3 and the key
		// ends "01", "02" or "03".
		int randomInt = int.Parse(Random.Range(1, 4).ToString());
		Singleton<AudioManager>.instance.playSoundFromStringKey("gachaCrowdCheerIntensity0" + randomInt.ToString());
	}
			
	/// <summary>
	/// Jumps straight to the end state. It stops the gacha audio and shows the hero idle under the
	/// rope crane's parent at a fixed spot. It also fixes the camera pose in place of the per-frame
	/// tracking.
	/// </summary>
	private void skipAnimation() {
		animator.SetBool("animationSkipped", true);
		heroReleased = true;
		gachaAnimationMusic.Stop();
		gachaAnimationSfx.Stop();
		playGachaMusic();
		playCrowd();
		hero.gameObject.SetActive(true);
		hero.transform.parent = ropeKrane.transform.parent;
		hero.transform.localPosition = new Vector3(0.006421595f, -0.09814753f, 0.1047862f);
		sceneCamera.transform.localPosition = new Vector3(-45, -520, 0);
		sceneCamera.camera.orthographicSize = 0.97125f;
		CharacterAssetController characterAssetController = this.gameObject.GetComponentInChildren<CharacterAssetController>();
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.idle);
		
		buttonLabel.text = _continueText;
	}
		
	public override void Update() {
		if (heroReleased) {
			return;
		}
		if (!assetBundleLoaded) {
			return;
		}

		// x stays at -45. y maps the path's height and divides by last frame's orthographicSize,
		// because the size changes on the next line. For example, a path y of -0.127 gives 0 *
		// 1655 / size - 520 = -520.
		sceneCamera.transform.localPosition = new Vector3(-45, (animationCameraPath.transform.localPosition.y + 0.127f)* 1655 / sceneCamera.camera.orthographicSize - 520, sceneCamera.transform.localPosition.z);
		// Zoom shrinks as the path's z passes 0.36. For example, z 0.36 gives size 1, and with
		// factorZ 2, z 0.56 gives 1 - 0.2/2 = 0.9.
		sceneCamera.camera.orthographicSize = 1 - (animationCameraPath.transform.localPosition.z - 0.36f) / factorZ;
		
		// After heroCreated, the hero appears once the rope is below 0.598 in y and below zero in
		// z.
		if (animator.GetBool("heroCreated")) {
			if (ropeKrane.transform.localPosition.y < 0.598) {
				if (ropeKrane.transform.localPosition.z < 0) {
					hero.gameObject.SetActive(true);
				}
			}
		}
		
		if (!heroReleased) {
			// The release happens once, because heroReleased makes Update return early afterwards.
			if (kraneAnimationPath.transform.localPosition.y < -0.045) {
				heroReleased = true;
				buttonLabel.text = _continueText;
				StartCoroutine(releaseHero());
			}
		}
	}
		
	private IEnumerator releaseHero() {
		playGachaMusic();
		
		CharacterAssetController characterAssetController = this.gameObject.GetComponentInChildren<CharacterAssetController>();
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.incapacitated);
		
		yield return new WaitForSeconds(1.5f);
		
		// The particle keyed 7 in the template's entity particle list plays on the hero, so that
		// key must exist.
		characterAssetController.PlayParticle(DataModel.current.EntityParticles[cardDefinition.towerTemplate.particlesId].Particles[7].ParticleId,1);
		hero.transform.localPosition = new Vector3(0,-0.049f, 0);
		
		yield return new WaitForSeconds(0.75f);
		
		playCrowd();
		characterAssetController.showSpecialAbility(cardDefinition);
	}
	
	/// <summary>
	/// Scene model carrying the id of the card to reveal.
	/// </summary>
	public class Model : SceneModel {
		public string cardId;
	}
}
