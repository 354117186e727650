/*
 * Builds the next upgrade stage for a rarity from the HeroesStatsUpgrades table, and returns null
 * unless both an HP row and an attack-damage row exist.
 */
using UnityEngine;
using GameScene;
using SimpleJSON;

public class EntityUpgradeManager 
{
	public static EntityUpgradeDefinition GetUpgradeDefinition(string rarity, int currentStage)
	{
		// Rows are keyed by the next stage: rarity "3" with currentStage 1 gives "HP-R3-L2" and
		// "AttackDamage-R3-L2".
		string newStage = (currentStage + 1).ToString();
		string hpKey = "HP-R" + rarity + "-L" + newStage; 

		EntityUpgradeDefinition definition = new EntityUpgradeDefinition();

		if (!DataModel.current.HeroesStatsUpgrades.ContainsKey(hpKey))
		{
			return null;
		}
		HeroStatUpgrade hpDataModel = DataModel.current.HeroesStatsUpgrades[hpKey];

		string attackKey = "AttackDamage-R" + rarity + "-L" + newStage;
		if (!DataModel.current.HeroesStatsUpgrades.ContainsKey(attackKey))
		{
			return null;
		}
		HeroStatUpgrade attackDataModel = DataModel.current.HeroesStatsUpgrades[attackKey];
		definition.upgradeStage = currentStage + 1;
		definition.hpFactor = hpDataModel.AmountMult;
		definition.attackDamageFactor = attackDataModel.AmountMult;

		definition.hpStat = hpDataModel;
		definition.attackDamageStat = attackDataModel;

		return definition;
	}

	public static bool ExistsUpgradeDefinition(string rarity, int currentStage)
	{
		// Builds a whole definition just to test that both keys exist.
		return (GetUpgradeDefinition(rarity, currentStage) != null);
	}
}
