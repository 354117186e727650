/// <summary>
/// Enumerates trigger kinds; NONE, listed first, is the default zero value.
/// </summary>
public enum NPCEnemyTriggers
{
	NONE,
	WAVE_SPAWNED,
	FINAL_WAVE_SPAWNED,
	RANDOM_TIME_BASED,
	ON_DEAD,
	ON_TENTACLE_SLAIN,
	ON_EXCECUTE_SKILL		
}
