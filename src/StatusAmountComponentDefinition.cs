/*
 * Reads an amount's type, value and duration from JSON, passing NONE to ParseEnum as the default
 * type.
 */
using LitJson;

public class StatusAmountComponentDefinition : StatusComponentDefinition 
{
    public enum TYPE { NONE, QUANTITY, PERCENTAGE }	
    
    public StatusAmountComponentDefinition.TYPE type;
    public float value;
    public float duration;
    
    public StatusAmountComponentDefinition(JsonData data) : base(data)
    {
        type = ParseUtils.ParseEnum<StatusAmountComponentDefinition.TYPE>(
            (string)jsonData["type"], StatusAmountComponentDefinition.TYPE.NONE, false);

        value = (float)jsonData["value"];
        duration = (float)jsonData["duration"];
    }
}
