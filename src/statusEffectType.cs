/// <summary>
/// Ten named values; NONE is 0, so a field left unset holds NONE.
/// </summary>
public enum statusEffectType
{
	NONE,
	ATTACK,
	DASH,
	DOT,
	HOT,
	FRENZY,
	FROZEN,
	RANGE,
	SLOW,
	STUN,
}
