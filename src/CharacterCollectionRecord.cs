/*
 * Holds one character collection entry, read from server JSON: the _id becomes templateId and
 * viewed is copied as a boolean.
 */
using LitJson;

public class CharacterCollectionRecord
{
	public string templateId;
	public bool viewed;
	
	public CharacterCollectionRecord()
	{
    }

	public static CharacterCollectionRecord ParseFromJson (LitJson.JsonData json)
	{
        CharacterCollectionRecord model = new CharacterCollectionRecord();

		model.templateId = (string)json["_id"];
        model.viewed = json["viewed"].GetBoolean();

        return model;
	}
}
