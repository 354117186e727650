/*
 * Models of rewards a player has earned, each parsed from server JSON by its own ParseFromJson.
 * Trophy and gacha records are an id plus an amount, and EarnedRewardsPlayerData gathers its item
 * entries into a dictionary keyed by item id.
 */
using System.Collections.Generic;
using LitJson;



public class EarnedTrophiesPlayerData
{
	public string id;
	public int amount;
	
	public EarnedTrophiesPlayerData ()
	{
	}

	public static EarnedTrophiesPlayerData ParseFromJson (LitJson.JsonData json)
	{
		EarnedTrophiesPlayerData model = new EarnedTrophiesPlayerData();

		model.id = (string)json["_id"];
		model.amount = json["amount"].GetInt();

        return model;

	} 
}

public class EarnedGachas
{
	public string id;
	public int amount;
	
	public EarnedGachas ()
	{
	}
	
	public static EarnedGachas ParseFromJson (LitJson.JsonData json)
	{
		EarnedGachas model = new EarnedGachas();
		
		model.id = (string)json["_id"];
		model.amount = json["amount"].GetInt();
		
		return model;
		
	} 
}


public class EarnedRewardsPlayerDataItem
{
	public string itemId;
	public int amount;

	public EarnedRewardsPlayerDataItem()
	{
	}
}

public class EarnedRewardsPlayerData
{
	public string id;
	public Dictionary<string, EarnedRewardsPlayerDataItem> items = new Dictionary<string, EarnedRewardsPlayerDataItem>();
	
	public EarnedRewardsPlayerData ()
	{
	}
	
	public static EarnedRewardsPlayerData ParseFromJson (LitJson.JsonData json)
	{
		EarnedRewardsPlayerData model = new EarnedRewardsPlayerData();
		
		model.id = (string)json["_id"];

		LitJson.JsonData earnItems = json["items"].GetJsonData();

		// A null items value leaves the dictionary empty instead of failing.
		if (earnItems == null)
		{
			return model;
		}
		else
		{
			for(int i=0; i<earnItems.Count; ++i)
			{
				
				// Null entries are skipped. A repeated _id makes Dictionary.Add throw
				// ArgumentException.
				if(earnItems[i] != null)
				{
					EarnedRewardsPlayerDataItem reward = new EarnedRewardsPlayerDataItem();
					
					LitJson.JsonData rewardData = earnItems[i].GetJsonData();
					
					reward.itemId = (string)rewardData["_id"];
					reward.amount = rewardData["amount"].GetInt();
					
					model.items.Add(reward.itemId, reward);
				}
				
			}
		}

		return model;
	} 

}
