/*
 * Plain data holders for asset references and achievement progress, plus a parser that turns a
 * server JSON record into an UnlockedAchievementsDataModel whose conditions are indexed by
 * condition id.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class AssetInfo
{
	public string assetName;
	public int bundleId;
	
	public AssetInfo(string _assetName, int _bundleId)
	{
		assetName = _assetName;
		bundleId = _bundleId;
	}
}

public class AchievementAndConditions
{
	public string id;
	public int status;
	public int currentAmount;
	
	public AchievementAndConditions(string _id, int _status, int _currentAmount)
	{
		id = _id;
		status = _status;
		currentAmount = _currentAmount;
	}
}

public class UnlockedAchievementsDataModel
{
	public string id;
	public int status;
	/// <summary>
	/// Keyed by each condition's _id. Only ParseFromJson fills it, so a model built with the bare
	/// constructor leaves this null.
	/// </summary>
	public Dictionary<string, AchievementAndConditions> conditions;  
    public long timeStampAchievement;
	public UnlockedAchievementsDataModel()
	{
	}
	
	public static UnlockedAchievementsDataModel ParseFromJson(LitJson.JsonData json)
	{
		UnlockedAchievementsDataModel model = new UnlockedAchievementsDataModel();
		model.conditions = new Dictionary<string,AchievementAndConditions>();
		
		model.id = (string)json["_id"];
		model.status = json["status"].GetInt();
        model.timeStampAchievement = json["timeStampAchievement"].GetLong();

		LitJson.JsonData conditions = json["conditions"];
		// Null condition entries are skipped. A repeated _id makes Dictionary.Add throw
		// ArgumentException, which aborts the whole parse.
		for (int i = 0; i < conditions.Count; ++i)
		{
			LitJson.JsonData json_condition = conditions[i].GetJsonData();
			
			if (json_condition != null)
			{
				AchievementAndConditions achiv = new AchievementAndConditions(json_condition["_id"].GetString(), json_condition["status"].GetInt(), json_condition["currentAmount"].GetInt());
				model.conditions.Add (json_condition["_id"].GetString(), achiv);
			}
		}
		
		return model;
	} 
}
