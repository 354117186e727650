/// <summary>
/// Five named values; NONE is 0, so a field left unset holds NONE.
/// </summary>
public enum SkillTriggerDataModelType
{
	NONE,
	ONHIT,
	TIMEBASED,
	HPBASED,
	PLAYERACTIVATED,
}
