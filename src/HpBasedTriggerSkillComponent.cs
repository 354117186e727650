/// <summary>
/// Trigger that fires the skill when the caster's current hp drops to or below a threshold. Init
/// sets the threshold from the data model, as a flat value or a fraction of the caster's hp, and
/// subscribes to onModifiedHp. Non-character casters log an error and never subscribe. triggerLock
/// blocks repeat firing until hp rises back above the threshold, so each dip fires once; for
/// example, hp 100 at 0.3 fires at 30 or less.
/// </summary>
public sealed class HpBasedTriggerSkillComponent : TriggerSkillComponent {
	private float thresholdHp; //Target Hp Value
	private bool triggerLock;
    public override void Init()
    {
    	if(!(skill.executerEntity is CharacterEntity)) {
    		Log.Error("HpBasedTrigger is only for CharacterEntities");
    		return;
    	}
        base.Init();
        CharacterEntity characterEntity = skill.executerEntity as CharacterEntity;
        if (skill.datamodel.Amount.Type == SkillAmountDataModelType.QUANTITY) {
            thresholdHp = skill.datamodel.Amount.Value;
        } else if (skill.datamodel.Amount.Type == SkillAmountDataModelType.PERCENTAGE) {
            thresholdHp = skill.datamodel.Amount.Value * characterEntity.hp;
        }
        characterEntity.onModifiedHp += HandleonModifiedHp;
    }
    void HandleonModifiedHp (float deltaHp, CharacterEntity.HP_MODIFY_ORIGIN flag)
    {
    	if(!(skill.executerEntity is CharacterEntity)) {
    		Log.Error("HPBased Trigger is only for character Entities");
    		return;
    	}
    	CharacterEntity characterEntity = skill.executerEntity as CharacterEntity;
    	if (!triggerLock && characterEntity.currentHp <= thresholdHp) {
    		Trigger();
    		triggerLock = true;
    	} else {
    		if(characterEntity.currentHp > thresholdHp) {
    			triggerLock = false;
    		}
    	}
    }
}
