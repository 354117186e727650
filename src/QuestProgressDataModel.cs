/*
 * Records the trophies earned in one quest, parsed from server JSON: _id becomes id and
 * earnTrophies fills trophyIds.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class QuestProgressDataModel
{
	public string id;
	public List<string> trophyIds = new List<string>();
	
	public QuestProgressDataModel()
	{

    }

	public static QuestProgressDataModel ParseFromJson (LitJson.JsonData json)
	{
        QuestProgressDataModel model = new QuestProgressDataModel();

		model.id = (string)json["_id"];
		
		
		LitJson.JsonData trophyIds = json["earnTrophies"].GetJsonData();
		for(int i=0; i<trophyIds.Count; ++i)
		{
			// Null entries are stored as null, so list positions match the JSON array.
			if (trophyIds[i] != null)
			{
				model.trophyIds.Add(trophyIds[i].GetString());
			}
			else
			{
				model.trophyIds.Add(null);
			}
		}

        return model;
	} 
}
