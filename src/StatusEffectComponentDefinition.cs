/*
 * Reads the effect type named by the JSON "type" string into TYPE, passing NONE to ParseEnum as
 * the default.
 */
using LitJson;

public class StatusEffectComponentDefinition : StatusComponentDefinition 
{
	public enum TYPE { NONE, ATTACK, SLOW, FROZEN, FRENZY, RANGE, STUN, DOT, DASH }	
	
	public StatusEffectComponentDefinition.TYPE type;
	
	public StatusEffectComponentDefinition(JsonData data) : base(data)
	{
		parseType((string)jsonData["type"]);
	}

	private void parseType(string s)
	{
		type = ParseUtils.ParseEnum<StatusEffectComponentDefinition.TYPE>(s, StatusEffectComponentDefinition.TYPE.NONE, false);
	}
}
