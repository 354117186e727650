/*
 * Tower-side entity type used for NPCs. A static helper builds a fixed NPCEntityDefinition from
 * JSON assembled in code, and the class also overrides range detector setup and offers an idle
 * animation helper.
 */
using LitJson;
using UnityEngine;

public class NPCEntity : TowerEntity
{
	
	#region Public Methods
	public NPCEntity() : base(){
		
	}

	/// <summary>
	/// Builds the JSON in the shape NPCEntityDefinition reads; for example hp 174 and attackDamage
	/// 25 come out of _setValues as 174 and 25f, while keys it does not read are left to the base
	/// parsing.
	/// </summary>
	public static NPCEntityDefinition GetPlaceholderDef()
	{
		JsonData json = new JsonData();
		json["id"] = "53203ab1200ca7464a186d45";
		JsonData baseStats = new JsonData();
		baseStats["strength"] = 2;
		baseStats["agility"] = 2;
		baseStats["intelligence"] = 1;
		json["baseStats"] = baseStats;
		JsonData levelStats = new JsonData();
		levelStats["strength"] = 0;
		levelStats["agility"] = 0;
		levelStats["intelligence"] = 0;
		json["levelStats"] = levelStats;
		json["xp"] = 0;
		json["level"] = 0;
		json["skillId"] = null;
		json["attackDamage"] = 25;
		json["hp"] = 174;
		json["block"] = 0.05;
		json["dodge"] = 0.09;
		json["attackSpeed"] = 0.33;
		json["criticalHitChance"] = 0.05;
		json["abilityProcChance"] = 0.05;
		json["salePrice"] = 90;
		json["range"] = 1.5;
		json["criticalDamage"] = 2;
		json["defenseRating"] = 14;
		json["attackRating"] = 8;
		json["assetName"] = "Entities/Heroes/h_jalapeno/h_jalapeno";
		json["type"] = "npc";
		json["templateId"] = "1001300043";
		NPCEntityDefinition definition = new NPCEntityDefinition(json);
		return definition;
	}
	
	protected override void ConfigureRangeDetector()
	{
		rangeDetector.Configure(range, false, default(Color));
	}

	public void playDefaultAnimation()
	{
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.idle);
	}
	#endregion
}
