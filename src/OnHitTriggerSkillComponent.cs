/// <summary>
/// Trigger that hooks itself onto the caster's first AttackAction at Init, destroying itself if
/// there is none. Execute stores the hit target in the public target field, which scopes read, then
/// fires the skill.
/// </summary>
public sealed class OnHitTriggerSkillComponent : TriggerSkillComponent {
    public CharacterEntity target;
    public override void Init()
    {
    	if(!(skill.executerEntity is CharacterEntity)) {
    		Log.Error("OnHitTrigger is only for CharacterEntities");
    		return;
    	}
    	base.Init();
        CharacterEntity characterEntity = skill.executerEntity as CharacterEntity;
        AttackAction action = characterEntity.actionList.Find(a => a is AttackAction) as AttackAction;
        if (action == null) {
            Log.Error("ERROR: TRYING TO ATTACH AN ONHITSKILL TO A ENTITY WITHOUT ATTACKACTION!");
            Destroy(this);
            return;
        }
        action.trigger = this;

    }
	
    public void Execute(CharacterEntity a_target) {
        target = a_target;
        Trigger();
    }
}
