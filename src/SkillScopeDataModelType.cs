/// <summary>
/// Ten named values; NONE is 0, so a field left unset holds NONE.
/// </summary>
public enum SkillScopeDataModelType
{
	NONE,
	RANGE,
	LAST,
	SPLASH,
	SELF,
	WEAKEST,
	RAY,
	TARGET,
	BEAM,
	CHAIN,
}
