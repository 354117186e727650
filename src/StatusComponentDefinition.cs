/*
 * Keeps the raw JSON so subclasses can read their own fields from it.
 */
using LitJson;


public class StatusComponentDefinition 
{
    public JsonData jsonData;

    public StatusComponentDefinition (JsonData data)
    {
        jsonData = data;
    }
}
