/// <summary>
/// Three named values; NONE is 0, so a field left unset holds NONE.
/// </summary>
public enum SkillAmountDataModelType
{
	NONE,
	QUANTITY,
	PERCENTAGE,
}
