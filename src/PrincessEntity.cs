/*
 * Princess character on the player team whose death ends the minigame as a loss. It scales its
 * render container by the quest's PrincessLookAt, reports each hit to the UI, restores itself when
 * the minigame continues, and caches sound paths from the princess sound table.
 */
using UnityEngine;
using SimpleJSON;
using LitJson;

public class PrincessEntity : CharacterEntity
{
    private PrincessSound _dSound;
    private string _beingHitSoundPath;
    private string _deathSoundPath;

    public PrincessEntityDefinition princessEntityDefinition
    {
        get { return entityDefinition as PrincessEntityDefinition; }
    }

    protected override void _Configure(EntityDefinition def)
    {
        team = Entity.TEAM.PLAYER;
        base._Configure(def);
        // PrincessLookAt scales x: -1 mirrors the render horizontally, and 1 leaves it as it is.
        float lookAt = 1.0f * DataModel.current.Quests[DisposableSingleton<MinigameManager>.instance.levelDefinitionId].PrincessLookAt;
        Transform renderTransform = entityPrefabBehaviour.renderContainer.transform;
        renderTransform.localScale = new Vector3(renderTransform.localScale.x * lookAt, renderTransform.localScale.y, renderTransform.localScale.z);
    }

    protected override void OnMinigameContinueHandler()
    {
        // Re-registers as the factory's princess, sets current HP back to hp and clears deadFlag
        // so play can resume.
        DisposableSingleton<EntityFactory>.instance.princessEntity = this;
        setCurrentHP(hp, CharacterEntity.HP_MODIFY_ORIGIN.NONE);
        deadFlag = false;
    }

    public override void OnDead(bool playDeathAnimation)
    {
        // HP is forced to 0 and the loss is reported whatever the argument.
        setCurrentHP(0.0f, CharacterEntity.HP_MODIFY_ORIGIN.NONE);
        deadFlag = true;
        DisposableSingleton<MinigameManager>.instance.OnPlayerLost();
    }

    public string getEntityDefinitionId()
    {
        return entityDefinition.id;
    }

    private PrincessSound getSoundDictionary()
    {
        if (_dSound == null)
        {
            string soundSuffix = "_sound";
            string definitionId = getEntityDefinitionId();
            // The key is the definition id plus "_sound", so "p1" gives "p1_sound". The row is
            // cached after the first lookup.
            _dSound = DataModel.current.PrincessesSounds[definitionId + soundSuffix];
        }
        return _dSound;
    }

    public override string getBeingHitSoundPath()
    {
        if (_beingHitSoundPath == null)
        {
            PrincessSound sound = getSoundDictionary();
            // Cached on first call; a null path is looked up again on each call.
            _beingHitSoundPath = sound.ReceiveHit;
        }
        return _beingHitSoundPath;
    }

    public override string getDeathSoundPath()
    {
        if (_deathSoundPath == null)
        {
            PrincessSound sound = getSoundDictionary();
            _deathSoundPath = sound.Death;
        }
        return _deathSoundPath;
    }

    protected override int ApplyDamage(float damage, CharacterEntity attackerCharacterEntity)
    {
        // The base call returns the damage actually applied as an int. That value goes to the UI,
        // then the attack animation plays.
        int appliedDamage = base.ApplyDamage(damage, attackerCharacterEntity);
        DisposableSingleton<UIManager>.instance.ApplyDamageToPrincess(appliedDamage);
        characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.attack, null);
        return appliedDamage;
    }

    protected override void ConfigureRangeDetector()
    {
        // Sized by range, with no visible indicator.
        rangeDetector.Configure(range, false, UnityEngine.Color.clear);
    }

    public void playDefaultAnimation()
    {
        characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.idle, null);
    }
}
