/*
 * Carries one upgrade stage; factors of 1.0 leave stats unchanged when multiplied.
 */
using UnityEngine;
using SimpleJSON;


public class EntityUpgradeDefinition
{
	public string 		id				= null;
	public int			upgradeStage	= 0;
	public float		attackDamageFactor	= 1.0f;
	public float 		hpFactor 		= 1.0f;
	public HeroStatUpgrade hpStat;
	public HeroStatUpgrade attackDamageStat;
}
