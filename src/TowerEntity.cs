/*
 * Drives a player-side hero placed on the grid: each frame Update runs regeneration, waits out the
 * attack cooldown, keeps or replaces the current target, and then attacks it. Most combat stats
 * are a base or definition value multiplied by an entry of the definition's factorList, which is
 * keyed by stat id. Death does not remove the tower; OnDead starts ReviveCoroutine, which holds
 * deadFlag for stunTime and then adds back half of max hp. In preview mode only the range
 * indicator's colour and position are updated. Tap handling, upgrades and lazily cached sound
 * paths from the hero's sound entry complete the class.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Globalization;

public class TowerEntity : AttackerCharacterEntity {

	/// <summary>
	/// Target being attacked. It is cleared when it dies or leaves range, and it is swapped
	/// whenever a non-NPC enemy can replace an NPC one.
	/// </summary>
	[HideInInspector]
	CharacterEntity currentTarget;
	bool isAttacking;
    /// <summary>
    /// Seconds accumulated toward the next regeneration tick; it is reset to zero while the tower
    /// is at full health.
    /// </summary>
    float reGenTimer;

	/// <summary>
	/// Seconds between regeneration ticks, read once in Init.
	/// </summary>
	float reGenMaxTimeParameter;
	
	// Need this because range can change
	public List<Material> rangeDisplayMaterials;

	public AudioClip sfxTest;
	
	/// <summary>
	/// Each factored stat multiplies a base value by factorList[stat id]. A missing key throws
	/// KeyNotFoundException, so every stat id used here must exist in the data model's Stats.
	/// Example: a base attackSpeed of 1.2 with a factor of 1.5 gives 1.8.
	/// </summary>
	public override float attackSpeed {
		get { return base.attackSpeed * towerEntityDefinition.factorList["AttackSpeed"]; }
	}
	
	public override float dodgeChange {
		get { return base.dodgeChange * towerEntityDefinition.factorList["DodgeChance"]; }
	}
	
	public override float criticalDamage {
		get { return base.criticalDamage * towerEntityDefinition.factorList["CriticalDamage"]; }
	}

	public float characterCooldown {
		get { return towerEntityDefinition.characterCooldown * towerEntityDefinition.factorList["CharacterCoolDown"]; }
	}
	
	public float skillTimer {
		get { return towerEntityDefinition.skillTimer * towerEntityDefinition.factorList["SkillTimer"]; }
	}
	
	public float skillPower {
		get { return towerEntityDefinition.skillPower * towerEntityDefinition.factorList["SkillPower"]; }
	}

	public float stunTime {
		get { return towerEntityDefinition.stunTime * towerEntityDefinition.factorList["StunTime"]; }
	}

	public override float range {
		get { return base.range * towerEntityDefinition.factorList["Range"]; }
	}

	public override float criticalHitChance {
		get { return base.criticalHitChance * towerEntityDefinition.factorList["CriticalChance"]; }
	}
	
	/// <summary>
	/// Takes the definition's block amount directly rather than base.blockAmount before the factor
	/// is applied.
	/// </summary>
	public override float blockAmount {
		get { return towerEntityDefinition.blockAmount * towerEntityDefinition.factorList["BlockAmount"]; }
	}
	
	public override float blockChance {
		get { return base.blockChance * towerEntityDefinition.factorList["BlockChance"]; }
	}
	
	public string rarityId {
		get { return towerEntityDefinition.rarityId; }
	}
	
	public TowerEntityDefinition towerEntityDefinition {
		get { return entityDefinition as TowerEntityDefinition; }
	}

	/// <summary>
	/// Sums basePrice and the evolution cost of every stage reached, scales the total by the
	/// sellPriceFactor game parameter (parsed with invariant culture), then truncates. Example:
	/// basePrice 100, actualStage 2, evoCosts '1'=50 and '2'=80 give 230; a factor of 0.5 gives
	/// 115.
	/// </summary>
	public int sellValue {
		get {
			int columnValue = towerEntityDefinition.basePrice;
			for (int i = 1; i <= actualStage; i++) {
				columnValue += towerEntityDefinition.towerTemplate.evoCosts[i.ToString()];
			}

			int sellPrice = (int)(columnValue * float.Parse(DataModel.current.GameParameters["sellPriceFactor"].Value, CultureInfo.InvariantCulture));
			return sellPrice;
		}
	}

	/// <summary>
	/// Cost of reaching the next stage, scaled by the EvolutionCosts factor and truncated. It
	/// returns -1 when evoCosts has no entry for the next stage, which marks the last stage.
	/// Example: actualStage 1 looks up key '2'; a cost of 80 with factor 1.25 gives 100.
	/// </summary>
	public int upgradeValue {
		get {
			string key = (actualStage + 1).ToString();
			if (!towerEntityDefinition.towerTemplate.evoCosts.ContainsKey(key)) {
				return -1;
			}
			return (int)(towerEntityDefinition.towerTemplate.evoCosts[key] * towerEntityDefinition.factorList["EvolutionCosts"]);
		}
	}

	/// <summary>
	/// Debug summary of current in-match stats. The ID index is this hero's position in the current
	/// deck, so the third card gives ID_2; if the hero is absent, the index equals the deck size.
	/// Unlike the definition's version, HR shows the regen interval and CR shows the sell value.
	/// </summary>
	public string StatDescription() {
		int i = 0;
		foreach (string id in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds) {
			if (id == towerEntityDefinition.id) { break; }
			i++;
		}
		
		String retVal = String.Empty;
		retVal = "ID_" + i.ToString() + ":" + towerEntityDefinition.templateId.ToString();
		retVal += ", AD:" + attackDamage.ToString() ;
		retVal += ", AS:" + attackSpeed.ToString() ;
		retVal += ", CC:" + criticalHitChance.ToString()  ;
		retVal += ", CD:" + criticalDamage.ToString();
		retVal += ", HP:" + hp.ToString() ;
		retVal += ", HR:" + reGenMaxTimeParameter.ToString();
		retVal += ", BK:" + blockAmount.ToString();
		retVal += ", BC:" + blockChance.ToString();
		retVal += ", DG:" + dodgeChange.ToString() ;
		retVal += ", SP:" + skillPower.ToString();
		retVal += ", SC:" + skillTimer.ToString() ;
		retVal += ", CR:" + sellValue.ToString();
		retVal += ", ST:" + stunTime.ToString();
		retVal += ", HC:" + characterCooldown.ToString();
		
		return retVal as String;
	
	}

	protected override void Init() {
		base.Init();	
		
		if(DataModel.current.GameParameters.ContainsKey("hpRegenTimer")){
			// The parameter is in milliseconds, so 2500 becomes 2.5 seconds between ticks.
			reGenMaxTimeParameter = float.Parse(DataModel.current.GameParameters["hpRegenTimer"].Value, CultureInfo.InvariantCulture) / 1000f;
		}else{
			Log.Warning("Parameter 'hpRegenTimer' not found. Using default 2.5s");
			reGenMaxTimeParameter = 2.5f;	
		}
		
		// Materials are gathered once from every renderer under the range detector, so that
		// preview colouring can tint all of them.
		rangeDisplayMaterials = new List<Material>();
		var rds = rangeDetector.gameObject.GetComponentsInChildren<Renderer>();
		
		foreach (Renderer rd in rds) {
			rangeDisplayMaterials.AddRange(rd.materials);
		}

		onModifiedHp += HandleonModifiedHp;
	}
	
	/// <summary>
	/// Any HP change that leaves currentHp above zero clears deadFlag. This also ends the revive
	/// wait in ReviveCoroutine early, for example when the tower is healed while incapacitated.
	/// </summary>
	void HandleonModifiedHp (float deltaHp, HP_MODIFY_ORIGIN flag)
	{
		if(currentHp > 0){
			deadFlag = false;
		}
	}
	
	/// <summary>
	/// The team is assigned first so it is already in place when base._Configure runs.
	/// </summary>
	protected override void _Configure(EntityDefinition def)
	{
		team = Entity.TEAM.PLAYER;	
		base._Configure(def);
	}

	protected override void OnPlayerLostHandler()
	{
		// While the tower is incapacitated, the base loss handling is skipped and the current
		// target is kept.
		if(deadFlag)
			return;

		base.OnPlayerLostHandler();
		currentTarget = null;
	}

	/// <summary>
	/// The order of checks matters: dead and preview come first, then the player-lost freeze, then
	/// regeneration, which still runs while the tower is busy or cooling down, and only then
	/// targeting and attacking.
	/// </summary>
	protected void Update() {
		if (deadFlag) return;

		if (isOnPreviewMode) {
			UpdatePreviewRangeDetection();
			return;
		}

		// Do Not do anything if player Lost so that he can play Victory animation
		if (DisposableSingleton<MinigameManager>.instance.playerLost) 
			return;

        CalculateHpRegen();

		// Busy waiting (usually for special attack animations)
		if (isBusy) return;

		// Cooldown time to attack
		if(nextAttackTime > 0f) { 
			// Leaves the frame while the next attack time is still ahead of the match clock; the
			// loop body returns at once, so it acts as a single check.
			while(nextAttackTime > Singleton<MiniGameRealTime>.instance.time) {
				return; 
			}
		}
		
		UpdateCurrentTarget();
		
		// Searches again when there is no target, when the target is not on the enemy team or is
		// dead, or when it is an NPC. This lets a regular enemy in range replace an NPC target.
		if(currentTarget == null || currentTarget.team != Entity.TEAM.ENEMY || currentTarget.deadFlag || currentTarget is NPCEnemyEntity) {
			SearchForTarget();
		}
		
		if(currentTarget == null) return;
		
		UpdateNextAttackTime();
		Interact(currentTarget);
	}

    void CalculateHpRegen()
    {
        if (DisposableSingleton<MinigameManager>.instance.isPaused) return;

        // Ticks accumulate only while hp is below max. The modulo keeps the leftover seconds so
        // ticks stay evenly spaced, with at most one tick per frame. Each tick heals HPRegen
        // factor × hpRegen × max hp: hp 1000, hpRegen 0.02 and factor 1 give +20 every 2.5 s.
        if (currentHp < hp)
        {
            reGenTimer += Time.deltaTime;

            if (reGenTimer >= reGenMaxTimeParameter)
            {
                reGenTimer %= reGenMaxTimeParameter;

                //Mid game hp regeneration
                setCurrentHP(currentHp + towerEntityDefinition.factorList["HPRegen"] * towerEntityDefinition.hpRegen * hp, HP_MODIFY_ORIGIN.REGENERATION);
            }
        }
        else
        {
            reGenTimer = 0f;
        }
    }

	/// <summary>
	/// Tile under the tower, looked up from positionPoint on every access.
	/// </summary>
	public Tile tile {
		get {
			return DisposableSingleton<Scenario>.instance.GetTile(positionPoint);
		}
	}

	/// <summary>
	/// Tints every range material green when the tile under the preview can be occupied and red
	/// otherwise. It then moves the range detector to that tile's centre, at the tower's height.
	/// </summary>
	void UpdatePreviewRangeDetection() {
		if (tile != null && tile.CanOccupy()) {
			foreach (Material rm in rangeDisplayMaterials) {
				rm.SetColor("_EmisColor", Color.green);
			}
		}
		else {
			foreach (Material rm in rangeDisplayMaterials) {
				rm.SetColor("_EmisColor", Color.red);
			}
		}

		Vector3 currentPosition = Grid.TileCoordToWorldPos(positionPoint);
		currentPosition.y = transformer.position.y;

		rangeDetector.transform.position = currentPosition;
	}

	void UpdateCurrentTarget() {
		if (currentTarget == null) {
			isAttacking = false;
			return;
		}
		
		// Drops a target that died or left range. An NPC target is then re-evaluated so that a
		// regular enemy in range can replace it.
		if(currentTarget.deadFlag || !IsInRange(currentTarget)) {
			currentTarget = null;
			isAttacking = false;
		}

		if(currentTarget is NPCEnemyEntity){
			SearchForTarget();
		}
	}

	/// <summary>
	/// Does not call the base. The tower stays on its tile, incapacitated, and the tile is told its
	/// occupant changed before the revive starts.
	/// </summary>
	public override void OnDead(bool playDeathAnimation) {
        this.deadFlag = true;
		tile.OccupantUpdated();
		StartCoroutine(ReviveCoroutine());
	}

	private IEnumerator ReviveCoroutine(){
		characterAssetController.playIncapacitatedAnimation(CharacterAssetController.AnimationId.incapacitated);
		
		foreach (Renderer renderer in renderers) {
			if (renderer != null && renderer.material != null && renderer.material.HasProperty( "_Color")) {
				renderer.material.SetColor( "_Color", Color.gray);
			}
		}
		
		float accumulatedTime = 0;
		// Waits stunTime seconds of match time, or until deadFlag is cleared by an HP change.
		while (deadFlag && accumulatedTime < stunTime) {
			yield return 0;
			accumulatedTime += Singleton<MiniGameRealTime>.instance.deltaTime;
		}
		
		this.deadFlag = false;
		// Adds half of max hp to whatever hp remains; for example, 0 of 800 becomes 400.
		setCurrentHP((currentHp + hp * 0.5f), HP_MODIFY_ORIGIN.NONE);

		foreach (Renderer renderer in renderers) {
			if (renderer != null && renderer.material != null && renderer.material.HasProperty( "_Color")) {
				renderer.material.SetColor( "_Color", Color.white);
			}
		}
		
		// The tile is notified again so it sees the tower as active.
		tile.OccupantUpdated();
		characterAssetController.stopKnockOutParticles();
		characterAssetController.PlayAnimation ();
	}

	/// <summary>
	/// Makes two passes over the entities in range. The first takes the first live enemy-team
	/// entity that is not an NPC; the second falls back to the first live NPC. If neither pass
	/// finds one, currentTarget is left unchanged.
	/// </summary>
	void SearchForTarget() {
		//This is used to check if there are existing enemies.
		foreach(Entity entity in rangeDetector.entitiesInRange) {
			if (entity != null && entity is EnemyEntity && !(entity as EnemyEntity).deadFlag && (entity as EnemyEntity).team == Entity.TEAM.ENEMY && !(entity is NPCEnemyEntity)) {
				currentTarget = entity as EnemyEntity;
				isAttacking = true;
				return;
			}
		}
		
		//This loop here is used to seek the other npc's in the map.
		foreach(Entity entity in rangeDetector.entitiesInRange) {
			if (entity != null && entity is EnemyEntity && !(entity as EnemyEntity).deadFlag && (entity as EnemyEntity).team == Entity.TEAM.ENEMY && entity is NPCEnemyEntity) {
				currentTarget = entity as NPCEnemyEntity;
				isAttacking = true;
				return;
			}
		}
	}

	/// <summary>
	/// Before the tutorial is done, taps are ignored until the deck interaction step and also
	/// during Quest112. At Quest14 the tap advances the tutorial and is then handled normally.
	/// </summary>
	public override void OnTap() {
		// Disconsider if tutorial is not ended and has not reached card interaction tutorial
		if (Singleton<UserProfileManager> .instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone 
		    && TutorialState.CurrentStep < TutorialState.Step.DeckInteraction) {
			return;
		}

		if (Singleton<UserProfileManager> .instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest112) {
			return;
		}

		if (Singleton<UserProfileManager> .instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest14) {
			TutorialState.Advance();
		}
		
		DisposableSingleton<InputManager>.instance.selectedEntity = this;
		DisposableSingleton<UIManager>.instance.OnTowerTapped(this);
		// The indicator uses the factored range.
		rangeDetector.ShowRangeIndicator(range, new Color(0, 1, 0, 1));
		playerDisplay.KeepShowingHPBar();
		playOnTapSoundFX ();
	}

	public override void OnUnTap() {
		rangeDetector.DestroyRangeIndicator();
		playerDisplay.StopShowingHPBar();
		playOnUnTapSoundFX ();
	}

	void playOnTapSoundFX() {
		Singleton<AudioManager>.instance.PlaySfx (entityPrefabBehaviour.tapSFX);
	}
	
	void playOnUnTapSoundFX() {
		Singleton<AudioManager>.instance.PlaySfx (entityPrefabBehaviour.untapSFX);
	}

	/// <summary>
	/// A null definition is ignored. The range detector is reconfigured because the new definition
	/// can change range, and the skin follows the next stage number.
	/// </summary>
	public override void Upgrade(EntityUpgradeDefinition upgradeDefinition) {

		if (upgradeDefinition == null) {
			return;
		}
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest15) {
			TutorialState.Advance();
		}

		playOnTapSoundFX ();
		characterUpgradeDefinition = upgradeDefinition;
		ConfigureRangeDetector ();		
		//PS to whoever is reading this: Yes the skin name is lv1, lv2 and so on.
		characterAssetController.SetSkin("lv" + (actualStage + 1));
		characterAssetController.playUpgradeAnimation ();

	}

	/// <summary>
	/// Skips the base hit feedback while the tower is incapacitated.
	/// </summary>
	public override IEnumerator DamageAppliedCoroutine() {

		if (deadFlag) yield break;
		
		yield return base.DamageAppliedCoroutine();
	}

	public string getEntityDefinitionId(){
		return towerEntityDefinition.towerTemplateId;
	}

    /// <summary>
    /// Loads the hero's sound entry once, keyed by the template id plus '_sound'; for example,
    /// template id 'abc' reads 'abc_sound'. A missing key throws.
    /// </summary>
    private HeroSound getSoundDictionary() {

		if (_dSound == null) {

			string heroId = string.Empty;
			string soundPathSufix = "_sound";

			heroId = getEntityDefinitionId();
			_dSound = DataModel.current.HeroSounds[heroId + soundPathSufix];
		}
        return _dSound;
    }
    
    /// <summary>
    /// Each sound path getter caches its value on the first call; a path that is null in the data
    /// is looked up again on every call.
    /// </summary>
    public override string getBeingHitSoundPath()
    {
		if (_beingHitSoundPath == null) {

			HeroSound hs = getSoundDictionary ();
			_beingHitSoundPath = hs.ReceiveHit;
		}

		return _beingHitSoundPath;
    }
    
    public override string getAttack1SoundPath()
    {
		if (_attack1SoundPath == null) {

			HeroSound hs = getSoundDictionary ();
			_attack1SoundPath = hs.Attack1;
		}

		return _attack1SoundPath;
    }
    
    public override string getAttack2SoundPath()
    {
		if (_attack2SoundPath == null) {

			HeroSound hs = getSoundDictionary ();
			_attack2SoundPath = hs.Attack2;
		}

		return _attack2SoundPath;
    }
    
    public override string getDeathSoundPath()
    {
		if (_deathSoundPath == null) {

			HeroSound hs = getSoundDictionary ();
			_deathSoundPath = hs.Death;
		}

		return _deathSoundPath;
    }
    
    public override string getExtra1SoundPath()
    {
		if (_extra1SoundPath == null) {

			HeroSound hs = getSoundDictionary ();
			_extra1SoundPath = hs.Extra1;
		}

		return _extra1SoundPath;
    }

    #region audioUtils
	/// <summary>
	/// Per-instance caches, filled by the sound getters above.
	/// </summary>
	string _beingHitSoundPath;
	string _attack1SoundPath;
	string _attack2SoundPath;
	string _deathSoundPath;
	string _extra1SoundPath;
	
	HeroSound _dSound;

    #endregion

}
