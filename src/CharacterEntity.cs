/*
 * A MonoBehaviour for a combat character. It works out live stats from its definition, its upgrade
 * definition and temporary spell factors, walks a list of 2D waypoints, runs interactions one at a
 * time through coroutines, and applies damage with affinity multipliers. Init attaches the attack
 * action and subscribes to MinigameManager events; OnDestroy unsubscribes them. Every change to
 * current health goes through setCurrentHP, which raises onModifiedHp. A hit that uses up all
 * health ends in OnDead, which stops all work, sets deadFlag and either destroys the object or
 * plays the death animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterEntity : Entity {

    public enum HP_MODIFY_ORIGIN {
        NONE,
        NORMAL_ATTACK,
        CRITICAL_ATTACK,
        HEALING_SKILL,
        REGENERATION,
        UPGRADE,
        SPELL
    }

    private const float DEAD_ANIMATION_DELTA_Y = -5.0f;
    private const float DEAD_ANIMATION_TIME = 1.0f;
    /// <summary>
    /// Set by ApplyDamage(float, Entity) to the last entity that hit this character, whatever its
    /// type.
    /// </summary>
    public Entity attacker = null; //Manban, MiniK, etc;

    /// <summary>
    /// Set only by OnDead. After that, ApplyDamage returns 0 at once and InteractCoroutine refuses
    /// this character as a target.
    /// </summary>
    public bool deadFlag = false;
    public float attackFactor = 1.0f; /*Used for slow effect*/
    public float attackAddition = 0.0f; /*Used for slow effect*/
    
    /***
     * Delegates/Handlers
     **/
    public delegate void ModifiedHpHandler(float deltaHp, HP_MODIFY_ORIGIN flag);
    public event ModifiedHpHandler onModifiedHp;
    public delegate void SkillCooldownHandler (float timeToRespan);
    public event SkillCooldownHandler onSkillCooldown;
    /// <summary>
    /// Kept in the range 0 to hp by setCurrentHP. OnDead and the temporal hp factor methods also
    /// change it.
    /// </summary>
    public float _currentHp; //must call setCurrentHP
    public bool skillReady = false;
    [HideInInspector]
    public bool isBusy = false;
    
    public virtual float criticalHitChance {
        get {
            return this.characterDefinition.criticalHitChance;
        }
    }

    public virtual float criticalDamage {
        get {
            // Rounded down after scaling. With attackDamage 12 and a definition multiplier of 1.5,
            // the result is 18.
            return Mathf.Floor(this.attackDamage * this.characterDefinition.criticalDamage);
        }
    }
    
    public virtual float attackSpeed {
        get {
            // The spell factor is 1 unless setAndUseTemporalAttackSpeedFactor has set another
            // value.
            return this.characterDefinition.attackSpeed * _characterAttackSpeedSpellFactor;
        }
    }
    
    public virtual float hp {
        get {
            // This is the max health, not the current one. With definition hp 100, upgrade
            // hpFactor 1.2 and temporal factor 2, it gives 240.
            return this.characterDefinition.hp * this.characterUpgradeDefinition.hpFactor * _temporalHpFactor;
        }
    }

    /// <summary>
    /// Index into path of the next waypoint. setFirstPathPosition moves it forward; goBackInPath
    /// moves it back.
    /// </summary>
    protected int pathIndex = 0;

    [HideInInspector]
    public List<InteractAction> actionList = new List<InteractAction>();
    /// <summary>
    /// Waypoints on the ground plane: x holds world x and y holds world z, as OnDrawGizmos maps
    /// them back.
    /// </summary>
    protected List<Vector2> path = new List<Vector2>();

    public virtual float range {
        get {
            return this.characterDefinition.range;
        }
    }

    public virtual float dodgeChange {
        get {
            return this.characterDefinition.chances.dodge;
        }
    }

    public virtual float blockChance {
        get {
            return this.characterDefinition.chances.block;
        }
    }

    public virtual float blockAmount {
        get {
            // Read from the game parameters on every access and parsed with invariant culture, so
            // a decimal point is needed whatever the device locale.
            return float.Parse(DataModel.current.GameParameters["blockProportion"].Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public virtual float attackDamage
    {
        get {
            // The upgrade factor is applied first, then the slow modifiers. Base 10 with factor
            // 1.2 gives 12; with attackFactor 0.5 and attackAddition 0, this returns floor(6) = 6.
            float atk = this.characterDefinition.attackDamage * this.characterUpgradeDefinition.attackDamageFactor;
            return Mathf.Floor(atk * attackFactor + attackAddition);
        }
    }

    public int actualStage
    {
        get
        {
            return this.characterUpgradeDefinition.upgradeStage;
        }
    }

    private RangeDetector _rangeDetector = null;

    public RangeDetector rangeDetector {
        get {
            if(_rangeDetector == null) {
                // Looked up once among the children and cached after the first access.
                _rangeDetector = this.GetComponentInChildren<RangeDetector>();
            }
            return _rangeDetector;
        }
    }
    
    public CharacterEntityDefinition characterDefinition {
        get {
            return this.entityDefinition as CharacterEntityDefinition;
        }
    }

    private EntityUpgradeDefinition _characterUpgradeDefinition = null;
    public EntityUpgradeDefinition characterUpgradeDefinition {
        get {
            // Falls back to a default EntityUpgradeDefinition, so hp and attackDamage can be read
            // before any upgrade is set.
            if (_characterUpgradeDefinition == null)
            {
                _characterUpgradeDefinition = new EntityUpgradeDefinition();
            }
            return _characterUpgradeDefinition;
        }
        set {
            // playerDisplay is used here, so it must be assigned before an upgrade definition is
            // set. It is told about the change before the new value is stored.
            this.playerDisplay.TargetMaxHpUpdated();
            _characterUpgradeDefinition = value;
        }
    }

    public PlayerDisplay playerDisplay { 
        get; 
        set; }

    public float currentHp
    {
        get
        {
            return _currentHp;
        }
    }

    /// <summary>
    /// Clamps the new value to the range 0 to hp and reports the actual change. With current 80 and
    /// max 100, a request of 130 stores 100 and reports +20.
    /// </summary>
    public void setCurrentHP(float a_hp, HP_MODIFY_ORIGIN flag) {
        var deltaHp = _currentHp;
        _currentHp = Mathf.Clamp(a_hp, 0, this.hp);
        if(onModifiedHp != null) {
            onModifiedHp.Invoke(_currentHp - deltaHp, flag);
        }
    }
    
    public void resetSkillCooldown() {

        // Characters in preview mode start no cooldown.
        if (this.isOnPreviewMode) {
            return;
        }

        // The default of 3 seconds holds when the definition is not a tower and its skill has no
        // Amount.
        float skillTime = 3.0f;
        if (this.characterDefinition is TowerEntityDefinition)
        {
            skillTime = (this.characterDefinition as TowerEntityDefinition).skillTimer;
        } else if (this.characterDefinition.skillDataModel.Amount != null) {
            skillTime = this.characterDefinition.skillDataModel.Amount.Value;
        }
        // Unlike onModifiedHp, this event is raised without a null check.
        onSkillCooldown.Invoke(skillTime);
    }

    public bool isStunned {
        get{
            foreach (Status status in statusList) {
                // Null entries in statusList are skipped; one stun effect is enough.
                if(status != null && status.effect is StunEffectStatusComponent) {
                    return true;
                }
            }
            return false;
        }
    }

    public List<Status> statusList = new List<Status>();

    protected override void Init ()
    {
        base.Init ();
        // Init caches renderers from Transformer/RenderContainer before anything tints. Tint loops
        // over that array, so these children must exist.
        this.transformer = gameObject.transform.FindChild("Transformer");
        
        Transform renderContainer = transform.FindChild("Transformer/RenderContainer");
        this.renderers = renderContainer.gameObject.GetComponentsInChildren<Renderer>();

        ConfigureRangeDetector();

        // Only MELEE and RANGE attach an attack action. Any other type leaves actionList as it is,
        // so CanInteract can only succeed through actions added elsewhere.
        switch (this.characterDefinition.attackType) {
            case AttackAction.AttackType.MELEE:
                DisposableSingleton<InteractActionFactory>.instance.AttachAction<AttackAction>(this);
                break;
            case AttackAction.AttackType.RANGE:
                DisposableSingleton<InteractActionFactory>.instance.AttachAction<RangeAttackAction>(this);
                break;
        }
        
        // Removed again in OnDestroy, so that a destroyed character is not called by the manager.
        DisposableSingleton<MinigameManager>.instance.onPlayerLost += OnPlayerLostHandler;
        DisposableSingleton<MinigameManager>.instance.onMinigameContinue += OnMinigameContinueHandler;

    }

    protected override void _Configure (EntityDefinition def)
    {
        base._Configure (def);
        // Runs after base configuration, so that hp already reflects the new definition; the
        // character starts at full health.
        setCurrentHP(this.hp, HP_MODIFY_ORIGIN.NONE);
    }

    protected virtual void ConfigureRangeDetector() {
        this.rangeDetector.Configure(this.range, true, new Color());
    }

    public void AddPointToPath(Vector3 p) {
        AddPointToPath(new Vector2(p.x, p.z));
    }

    public void AddPointToPath(Vector2 p) {
        this.path.Add(p);
    }

    public void ClearPathAndAddPoint(Vector3 p) {
        ClearPathAndAddPoint(new Vector2(p.x, p.z));
    }
    public void setFirstPathPosition() {
        // Puts the character on the current waypoint at once and moves the index to the next one.
        // An empty path, or an index past its end, throws here.
        Vector2 p = this.path[pathIndex++];
        this.position2D = p;
    }
    public void ClearPathAndAddPoint(Vector2 p) {
        this.path.Clear();
        AddPointToPath(p);
    }
    public void ClearAndAddPath(Queue<Point> newPath) {
        this.path.Clear();
        foreach (Point p in newPath) {
            // Moves each grid point by half a tile on both axes, so the character walks through
            // tile centres rather than tile corners.
            AddPointToPath(new Vector2(p.x+Grid.TILE_SIZE/2f, p.z+Grid.TILE_SIZE/2f));
        }
    }

    private void OnDrawGizmos() {
        if(this.path == null) return;
        // Nothing is drawn once the path is used up or empty.
        if (this.path.Count == 0 || this.pathIndex >= this.path.Count) return;

        Vector2 targetPath = this.path[this.pathIndex];
        Gizmos.DrawLine(this.transform.position, new Vector3(targetPath.x, 0.0f, targetPath.y));
    }

    public bool CanInteract(CharacterEntity targetCharacter) {
        return GetInteractionAction(targetCharacter) != null;
    }

    /**
     * Interact with a target character. Causes InteractCoroutine to start;
     **/
    public void Interact(CharacterEntity targetCharacter) {
        InteractAction iaction = GetInteractionAction(targetCharacter);
        Interact(targetCharacter, iaction);
    }

    /**
     * Interact with a target character. Causes InteractCoroutine to start;
     **/
    public void Interact(CharacterEntity targetCharacter, InteractAction iaction) {
        StartCoroutine(InteractCoroutine(targetCharacter, iaction));
    }

    private InteractAction GetInteractionAction(CharacterEntity targetCharacter) {
        // The first action in actionList order that accepts the target wins, so the order of the
        // list sets priority.
        foreach (InteractAction iaction in this.actionList) {
            if (iaction.CanInteract(targetCharacter)) {
                return iaction;
            }
        }
        return null;
    }

    private IEnumerator InteractCoroutine(CharacterEntity targetCharacter, InteractAction iaction) {

        // Waits one frame at a time until the current interaction has finished, so actions never
        // overlap.
        while (this.isBusy) {
            yield return 0;
        }

        // Checked after the wait because the target may have died or been destroyed meanwhile.
        if (targetCharacter == null || targetCharacter.deadFlag) {
            yield break;
        }
        
        if(iaction == null) {
            yield break;
        }

        // Checked again for the same reason, for example because the target may have left range.
        // If the check fails, isBusy stays false and nothing runs.
        if (iaction.CanInteract(targetCharacter)) {
            this.isBusy = true;
            this.FaceTowards(targetCharacter.position2D);
            // isBusy is cleared only when the action's coroutine ends normally. OnDead stops
            // coroutines through StopAllCoroutines.
            yield return StartCoroutine(iaction.ExecuteCoroutine(targetCharacter));
            this.isBusy = false;
        }
        yield return 0;
    }
    
    public virtual int ApplyDamage(float damage, Entity entity)
    {
        this.attacker = entity;
        // The type checks run in this order: an entity matching CharacterEntity takes the affinity
        // path even if it also matches a later type. Any unmatched type returns 0 and no damage is
        // dealt.
        if (entity is CharacterEntity) {
            return ApplyDamage(damage, entity as CharacterEntity);
        } else if (entity is InteractiveEntity) {
            return ApplyDamage(damage, entity as InteractiveEntity);
        } else if (entity is PrincessEntity) {
            return ApplyDamage(damage, entity as PrincessEntity);
        }
        return 0;
    }

    private int ApplyDamage(float damage, InteractiveEntity interactiveEntity)
    {
        // Damage from interactive entities skips the affinity multiplier.
        return ApplyDamage(damage);
    }
    
    private int ApplyDamage(float damage, PrincessEntity princessEntity)
    {
        return ApplyDamage(damage);
    }

    /// <summary>
    /// Caches the affinity multiplier for the last attacker affinity. The victim's affinity stays
    /// fixed for this character, so only the attacker's needs to be compared. -1 means nothing
    /// cached yet.
    /// </summary>
    private string lastAttackerAffinity = "0";
    private float lastDamageFactor = -1f;

    protected virtual int ApplyDamage(float damage, CharacterEntity attackerCharacterEntity)
    {
        var attAffinity = attackerCharacterEntity.characterDefinition.affinityId;
        string factor = string.Empty;
        // Looked up on every call, even when the cached factor is used.
        AffinityAttackFactor affFactor = DataModel.current.AffinityAttackFactors[attAffinity]; 

        if(attAffinity != lastAttackerAffinity || lastDamageFactor == -1f)
        {
            lastAttackerAffinity = attAffinity;

            var charAffinity = this.characterDefinition.affinityId;
            
            // Chooses the column for this character's affinity from the attacker's row of the
            // table.
            switch (charAffinity)
            {
                case "1" :
                factor = affFactor.VictimAff_1;
                break;
                case "2" :
                factor = affFactor.VictimAff_2;
                break;
                case "3" :
                factor = affFactor.VictimAff_3;
                break;
                case "4" :
                factor = affFactor.VictimAff_4;
                break;
                case "5" :
                factor = affFactor.VictimAff_5;
                break;
                case "6" :
                factor = affFactor.VictimAff_6;
                break;
            }

            // Table values may carry an "x", so "x1.5" is parsed as 1.5.
            lastDamageFactor = float.Parse(factor.Replace("x",string.Empty), System.Globalization.CultureInfo.InvariantCulture);
        }

        // With damage 10 and factor 1.5 this gives 15. Any result below 1, such as floor(0.4), is
        // raised to 1, so an affinity hit always deals at least 1.
        damage = Mathf.Floor(damage * lastDamageFactor);
        if(damage < 1) damage = 1;
        return ApplyDamage(damage);
    }
    
    public int ApplyDamage(float damage, CharacterAssetController cac)
    {
        return ApplyDamage(damage);
    }

    public int ApplyDamage(float damage)
    {
        // A dead character absorbs nothing and reports 0.
        if(this.deadFlag) return 0;

        if(damage < 1f) {
            Log.Error("DAMAGE IS LESS THAN 1!!! ({0})", damage);
        }
        // A killing blow sets health to 0 instead of subtracting, so the returned value can be
        // more than the health that was actually removed.
        if (damage >= this.currentHp)
        {
            this.setCurrentHP(0, HP_MODIFY_ORIGIN.NORMAL_ATTACK);
            //FIRE ACHIEVEMENT EVENT !!!

            if (this is EnemyEntity)
            {

                var enemyDef = (this as EnemyEntity);

                // Only enemies reward experience and report a kill event for achievements, keyed
                // by template, region and level.
                DisposableSingleton<Level>.instance.xpPool += enemyDef.xp;

                Dictionary<string, int> deadAmount = new Dictionary<string, int>();
                
                deadAmount.Add((InformationAchievementElement.distinctiveElement.deadAmount).ToString(), 1);
                
                StackEventAchievement sEA = new StackEventAchievement(enemyDef.characterDefinition.templateId, InformationAchievementElement.posibleTargetType.enemy.ToString(), Singleton<CurrentGame>.instance.currentRegionDefinition.id, DisposableSingleton<Level>.instance.getLevelId(), deadAmount);
                Singleton<AchievementsListener>.instance.AddEventAchievementTostack(sEA);
                
                // Damage particles still playing on the enemy are handed back to the pool before
                // death.
                var damageParticles = characterAssetController.particlesContainer.GetComponentsInChildren<TexturePackerAnimation>();
                foreach (var part in damageParticles) {
                    ParticlePool.DestroyParticle(part.gameObject);
                }
                
            }

            // Reached for every character that dies this way, not only enemies.
            this.OnDead(true);
        }
        else
        {
            this.setCurrentHP(this.currentHp - damage, HP_MODIFY_ORIGIN.NORMAL_ATTACK);
        }
        
        // The red flash runs on the EntityFactory instance, not on this character, whose
        // coroutines OnDead has just stopped.
        DisposableSingleton<EntityFactory>.instance.StartCoroutine(DamageAppliedCoroutine());
        PlayBeingHitSound();
        // The result is truncated, so 15.7 is reported as 15.
        return (int)damage;
    }

    public virtual IEnumerator DamageAppliedCoroutine() {
        // Flashes red for 0.1 s of the minigame's own timer, then calls Tint() to set _Color back
        // to black.
        this.Tint(MY_RED);
        yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(0.1f));
        this.Tint();
        yield break;
    }

    private static Color MY_RED = new Color(1f, .4f, .4f, 1f);

    public void Tint()
    {
        this.Tint(Color.black);
    }

    public void Tint(Color c)
    {
        foreach(Renderer r in this.renderers) {
            // Renderers that were destroyed, or whose material lacks a _Color property, are
            // skipped.
            if(r != null && r.material != null && r.material.HasProperty("_Color")) {
                r.material.SetColor("_Color", c);
            }
        }
    }

    public void ShowDamageParticle()
    {
        this.characterAssetController.playDamageParticles(this.characterAssetController.particlesContainer);
    }

    IEnumerator ShowDamageParticleCoroutine()
    {
        yield return new WaitForSeconds(1f);

            this.characterAssetController.playDamageParticles(this.characterAssetController.particlesContainer);
    }

    public delegate void DeathHandler (bool playDeathAnimation);
    public event DeathHandler onDeath;

    public virtual void OnDead(bool playDeathAnimation)
    {
        // Clears the path and stops the character's and its actions' coroutines, so that no
        // walking or attack goes on after death.
        if(this.path != null)
            this.path.Clear();
        StopAllCoroutines();
        foreach(InteractAction ia in actionList) {
            ia.StopAllCoroutines();
        }
        // Disabling the collider keeps the body from being hit or detected any more.
        this.mainCollider.enabled = false;
        // ApplyDamage has already set health to 0, so on that path this second call reports a
        // change of 0.
        setCurrentHP(0, HP_MODIFY_ORIGIN.NONE);

        this.deadFlag = true;

        if (this.onDeath != null)
        {
            // HandleAssetDestroy is called only when onDeath has at least one subscriber.
            this.characterAssetController.HandleAssetDestroy();
            this.onDeath(playDeathAnimation);
        }

        if (playDeathAnimation == false)
        {
            // Without an animation, the object is destroyed at once.
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            this.characterAssetController.playDeathAnimation(CharacterAssetController.AnimationId.death);

        }
    }

    public void FaceTowards(Vector2 targetPosition) {
        // Flips the sprite along x: a target to the left gives scale 1, one to the right gives -1,
        // and one at the same x keeps the current facing.
        if (targetPosition.x < this.position2D.x) {
            this.transform.localScale = new Vector3(1f, 1f, 1f);
        } else if (targetPosition.x > this.position2D.x) {
            this.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    public virtual bool IsInRange(CharacterEntity targetCharacter) {
        if (this.rangeDetector != null) {
            // Being in range means being in the detector's current list, not a distance check
            // against range.
            return this.rangeDetector.entitiesInRange.Contains(targetCharacter);
        }
        return false;
    }

    public virtual void Upgrade(EntityUpgradeDefinition upgradeDefinition)
    {
        
    }

    private float lastCurrentHp;
    private float _temporalHpFactor = 1f;

    /// <summary>
    /// Scales this unit's max health. The current health is left untouched. With hp 100 and
    /// factor 2, max becomes 200 while current stays the same, and the event reports a delta of 0.
    /// </summary>
    public void setAndUseTemporalHpFactor(float temporalHpFactor) {
        this.lastCurrentHp = this.currentHp;
        this._temporalHpFactor = temporalHpFactor;

        if(onModifiedHp != null) {
            onModifiedHp.Invoke(this.currentHp - this.lastCurrentHp , HP_MODIFY_ORIGIN.NONE);
        }
        this.playerDisplay.TargetMaxHpUpdated();
    }

    public void removeTemporalHpFactor () {

        // Undoes the scaling: with current health 150 and factor 2, the event reports 75 - 150 =
        // -75, current health becomes 75, and the factor goes back to 1.
        this.lastCurrentHp = this.currentHp / this._temporalHpFactor;

        if(onModifiedHp != null) {
            onModifiedHp.Invoke(this.lastCurrentHp  - this.currentHp, HP_MODIFY_ORIGIN.NONE);
        }

        this._currentHp = this.currentHp / this._temporalHpFactor;
        this._temporalHpFactor = 1f;
        this.playerDisplay.TargetMaxHpUpdated();
    }

    private float _characterAttackSpeedSpellFactor = 1f;
    private Dictionary<string, EntityParticle> particles = new Dictionary<string, EntityParticle>();

    public void setAndUseTemporalAttackSpeedFactor(float temporalAttackSpeedFactor) {

        this._characterAttackSpeedSpellFactor = temporalAttackSpeedFactor;
    }
    
    public void removeTemporalAttackSpeedFactor () {
        this._characterAttackSpeedSpellFactor = 1f;
    }

    private float _characterSizeSpellFactor = 1f;

    /// <summary>
    /// Interpolates the asset's scale from its current value towards finalScale, one step per
    /// frame, over about one second of Time.deltaTime.
    /// </summary>
    private IEnumerator SizeCoroutine(Vector3 finalScale)
    {
        bool done = false;
        Vector3 startScale = this.characterAssetController.gameObject.transform.localScale;
        float delta = 0;
        while (!done)
        {
            this.characterAssetController.gameObject.transform.localScale = Vector3.Lerp(startScale, finalScale, delta); 
            delta += Time.deltaTime;
            if (delta >= 1f)
            {
                done = true;
            }
            yield return 0;
        }
    }

    public void goBackInPath(int n) {
        // Clamped at 0, so an index of 3 moved back 5 becomes 0.
        this.pathIndex-=n;
        if(this.pathIndex < 0) this.pathIndex = 0;
    }

    public int getPathNumber() {
        return this.pathIndex;
    }

    public void setAndUseTemporalSizeFactor(float temporalSizeFactor) {

        this._characterSizeSpellFactor = temporalSizeFactor;

        // The target is the current scale times the factor: with scale 1 and factor 1.5 it is 1.5.
        // removeTemporalSizeFactor divides by the same stored factor to return to 1.
        Vector3 finalScale = this.characterAssetController.gameObject.transform.localScale * this._characterSizeSpellFactor;

        StartCoroutine(SizeCoroutine(finalScale));
    }
    
    public void removeTemporalSizeFactor () {

        Vector3 finalScale = this.characterAssetController.gameObject.transform.localScale / this._characterSizeSpellFactor;

        StartCoroutine(SizeCoroutine(finalScale));
    }

    public void setAndUseTemporalColorFactor()
    {
        // Tints the skeleton to red 1, green 0, blue 0.25; removeTemporalColorFactor sets all
        // three channels back to 1.
        this.characterAssetController.skeletonAnimation.skeleton.R = 1f;
        this.characterAssetController.skeletonAnimation.skeleton.B = 0.25f;
        this.characterAssetController.skeletonAnimation.skeleton.G = 0f;
    }

    public void removeTemporalColorFactor()
    {
        this.characterAssetController.skeletonAnimation.skeleton.R = 1f;
        this.characterAssetController.skeletonAnimation.skeleton.B = 1f;
        this.characterAssetController.skeletonAnimation.skeleton.G = 1f;
    }

    private static Dictionary<string, int> abj = null;

    [HideInInspector]
    protected Transform transformer = null;
    protected Renderer[] renderers = null;

    public AudioClip tapSFX;
    public AudioClip untapSFX;

    #region HIT_SFX_CODE  

    private AudioClip _soundAttack1;
    private AudioClip _soundAttack2;
    private AudioClip _soundDeath;
    private AudioClip _soundExtra1;
    private AudioClip _soundBeingHit;
    private AudioClip _soundSpecialAttack;


    public void PlayBeingHitSound()
    {
        // Each sound clip is created from its path the first time it plays, then cached in its
        // field and reused.
        if (this._soundBeingHit == null)
        {
            string soundPath = this.getBeingHitSoundPath();
            this._soundBeingHit = Singleton<AudioManager>.instance.createAudioClipFromPath(soundPath);
        }

        Singleton<AudioManager>.instance.PlaySfx(this._soundBeingHit);
    }

    public void PlayAttack1Sound()
    {
        if (this._soundAttack1 == null)
        {
            string soundPath = this.getAttack1SoundPath();
            this._soundAttack1 = Singleton<AudioManager>.instance.createAudioClipFromPath(soundPath);
        }

        Singleton<AudioManager>.instance.PlaySfx(this._soundAttack1);
    }

    public void PlayAttack2Sound()
    {
        if (this._soundAttack2 == null)
        {
            string soundPath = this.getAttack2SoundPath();
            this._soundAttack2 = Singleton<AudioManager>.instance.createAudioClipFromPath(soundPath);
        }

        Singleton<AudioManager>.instance.PlaySfx(this._soundAttack2);
    }

    public void PlayDeathSound()
    {
        if (this._soundDeath == null)
        {
            string soundPath = this.getDeathSoundPath();
            this._soundDeath = Singleton<AudioManager>.instance.createAudioClipFromPath(soundPath);
        }

        Singleton<AudioManager>.instance.PlaySfx(this._soundDeath);
    }

    public void PlayExtra1Sound()
    {
        if (this._soundExtra1 == null)
        {
            string soundPath = this.getExtra1SoundPath();
            this._soundExtra1 = Singleton<AudioManager>.instance.createAudioClipFromPath(soundPath);
        }

        Singleton<AudioManager>.instance.PlaySfx(this._soundExtra1);
    }


    /// <summary>
    /// The base class returns an empty path for every sound, so subclasses override these to give
    /// real clips.
    /// </summary>
    public virtual string getBeingHitSoundPath()
    {
        return string.Empty;
    }

    public virtual string getAttack1SoundPath()
    {
        return string.Empty;
    }

    public virtual string getAttack2SoundPath()
    {
        return string.Empty;
    }

    public virtual string getExtra1SoundPath()
    {
        return string.Empty;
    }

    public virtual string getDeathSoundPath()
    {
        return string.Empty;
    }
    #endregion

    public GameObject characterHit;

    //forcing a Dispose, ignoring components job
    void OnDestroy()
    {
        // Only detaches when the manager instance still exists.
        if (DisposableSingleton<MinigameManager>.instance != null)
        {
            DisposableSingleton<MinigameManager>.instance.onPlayerLost -= OnPlayerLostHandler;
            DisposableSingleton<MinigameManager>.instance.onMinigameContinue -= OnMinigameContinueHandler;
        }
    }

    protected virtual void OnMinigameContinueHandler()
    {
    }

    protected virtual void OnPlayerLostHandler()
    {
        // Losing clears the path and cancels the current animation, so characters stop moving and
        // attacking.
        if (this.path != null)
        {
            this.path.Clear();
        }

        if (this.characterAssetController != null)
        {
            this.characterAssetController.CancelCurrentAnimation();
        }
    }
}
