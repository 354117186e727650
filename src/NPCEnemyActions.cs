/// <summary>
/// Enumerates action kinds; NONE is first, so it is the default zero value.
/// </summary>
public enum NPCEnemyActions
{
	NONE,
	ATTACK_ANIMATION,
	BECOME_NORMAL,
	HIDE_OR_SHOW,
	STOP_INFINITE_WAVE,
	DAMAGE_ANIMATION,
	SKILL_ANIMATION,
	DEATH_ANIMATION
	
}
