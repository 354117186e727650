/*
 * Builds a level's data from the quest tables: its fields, the spells taken from the user profile,
 * and a queue of WaveDefinitions ordered by wave Seq. The total enemy count is taken once at
 * construction, so it stays valid after Level drains the queue. The other methods build preview
 * lists from the waves still queued, filter achievements to the current quest, and look up
 * princess asset names by princessId, caching them on first use.
 */
using System;
using System.Collections.Generic;

public class LevelDefinition
{

	public int seq;

	public int initialCoins;

	public string princessEntityAbName;

	public bool hasHeroCoin;

	public string id;

	public string mapId;

	public string regionId;

	public string princessId;

	public string prerequisite;

	public string princessIcon;

	public string princessFrameAngryFace;

	/// <summary>
	/// -1 means not yet looked up; getPrincessEntityId fills it on the first call.
	/// </summary>
	public int princessEntityId = -1;

	public Queue<WaveDefinition> waves = new Queue<WaveDefinition>();

	public List<SpecialPowerDefinition> spells = new List<SpecialPowerDefinition>();

	/// <summary>
	/// -1 until the constructor counts every enemy entry across all waves.
	/// </summary>
	private int _enemyLevelAmount = -1;


	public LevelDefinition(string questId)
	{

		Quest quest = DataModel.current.Quests[questId];

		id = quest.Id;

		mapId = quest.MapId;

		initialCoins = quest.InitialCoins;

		prerequisite = quest.Prerequisite;

		seq = quest.Seq;

		regionId = quest.RegionId;

		hasHeroCoin = quest.HasHeroCoin;

		princessId = quest.PrincessId;

		foreach (string spellId in quest.Spells)
		{
			// Each spell id of the quest must exist in the profile's spells, or the lookup throws.
			spells.Add(Singleton<UserProfileManager>.instance.userProfile.spells[spellId]);
		}

		Dictionary<int, Wave> wavesToSort = new Dictionary<int, Wave>();

		foreach (string waveId in DataModel.current.Waves.Keys)
		{
			Wave wave = DataModel.current.Waves[waveId];

			if (wave.QuestId != questId)
				continue;

			// When two waves of the quest share a Seq, the first one enumerated is kept and later
			// ones are logged and dropped.
			if (wavesToSort.ContainsKey(wave.Seq))
			{
				UnityEngine.Debug.LogError("---> Error: Repeated Wave Id (" + wave.Id + "), or maybe same Seq (" + wave.Seq + ") for different subwaves in the same wave in :  wavesToSort.Add ( wave.Seq: " + wave.Seq + " wave.Id: " + wave.Id + " ) ");
				continue;
			}

			wavesToSort.Add(wave.Seq, wave);
		}

		// Seq values must run from 1 to N without gaps, because the loop looks up keys 1 to Count.
		// Seqs 1, 2 and 4 throw on key 3.
		for (int i = 1; i <= wavesToSort.Count; i++)
		{
			Wave wave = wavesToSort[i];

			waves.Enqueue(new WaveDefinition(wave));
		}

		this._enemyLevelAmount = 0;

		// Counts one per enemy entry, repeats included, with each wave counted once, infinite ones
		// too.
		foreach (WaveDefinition wd in this.waves)
		{
			foreach (SubWaveDefinition swd in wd.subWaves)
			{
				foreach (string ewic in swd.enemyList)
				{
					this._enemyLevelAmount++;
				}
			}
		}
	}

	/// <summary>
	/// Returns each enemy id once across the queued waves, in first-seen order. As a side effect,
	/// it stores on each subwave that subwave's own distinct enemy ids.
	/// </summary>
	public List<string> getEnemyPreviewList()
	{
		List<string> returnValue = new List<string>();

		foreach (WaveDefinition wd in this.waves)
		{
			foreach (SubWaveDefinition swd in wd.subWaves)
			{
				List<string> distinctEnemyList = new List<string>();

				foreach (string ewic in swd.enemyList)
				{
					if (!returnValue.Contains(ewic))
					{
						returnValue.Add(ewic);
					}

					if (!distinctEnemyList.Contains(ewic))
					{
						distinctEnemyList.Add(ewic);
					}
				}

				swd.setEnemiesGroupDistinct(distinctEnemyList);
			}
		}

		return returnValue;
	}

	public List<string> getTotalEnemyList()
	{
		List<string> returnValue = new List<string>();

		foreach (WaveDefinition wd in waves)
		{
			foreach (SubWaveDefinition swd in wd.subWaves)
			{
				foreach (string ewic in swd.enemyList)
				{
					returnValue.Add(ewic);
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Returns the keys of achievements whose conditions all point at the current game's quest.
	/// </summary>
	public List<string> getAchievementsPreviewList()
	{
		List<string> returnValue = new List<string>();

		foreach (KeyValuePair<string, Achievement> pair in DataModel.current.Achievements)
		{
			Achievement achievement = pair.Value;

			if (CheckQuestInAchievementConditions(achievement))
			{
				returnValue.Add(pair.Key);
			}
		}

		return returnValue;
	}

	/// <summary>
	/// True only when every OrConditions entry under every AndCondition has a QuestId equal to
	/// CurrentGame's level id, not this definition's id. An achievement with no conditions passes.
	/// </summary>
	private bool CheckQuestInAchievementConditions(Achievement achievement)
	{
		bool returnValue = true;

		for (int i = 0; i < achievement.AndConditions.Count; i++)
		{
			AndCondition andCondition = achievement.AndConditions[i];

			for (int j = 0; j < andCondition.OrConditions.Count; j++)
			{
				OrConditions orConditions = andCondition.OrConditions[j];
				string currentLeveldefinition = Singleton<CurrentGame>.instance.currentLevelDefinition.id;

				if (orConditions.QuestId != currentLeveldefinition)
				{
					returnValue = false;
					break;
				}
			}

			if (!returnValue)
			{
				break;
			}
		}

		return returnValue;
	}

	public int getLevelEnemyAmount()
	{
		return this._enemyLevelAmount;
	}

	public string getPrincessRevengeParticleName()
	{
		return DataModel.current.Princesses[this.princessId].RevengeParticleName;
	}

	/// <summary>
	/// Cached after the first lookup; while the cache is null, each call looks it up again.
	/// </summary>
	public string getPrincessIconName()
	{
		if (this.princessIcon == null)
		{
			this.princessIcon = DataModel.current.Princesses[this.princessId].IconName;
		}

		return this.princessIcon;
	}

	public string getPrincessRevengeAngryFaceName()
	{
		if (this.princessFrameAngryFace == null)
		{
			this.princessFrameAngryFace = DataModel.current.Princesses[this.princessId].RevengeAngryFaceName;
		}

		return this.princessFrameAngryFace;
	}

	public int getPrincessEntityId()
	{
		if (this.princessEntityId == -1)
		{
			this.princessEntityId = DataModel.current.Princesses[princessId].AssetBundleId;
		}

		return this.princessEntityId;
	}

	public string getPrincessEntityAbName()
	{
		// Stays null when the princess asset bundle table has no entry for the princess's bundle
		// id.
		if (this.princessEntityAbName == null && DataModel.current.AssetBundleDefinitions["princessEntityAsset"].AssetBundles.ContainsKey(this.getPrincessEntityId()))
		{
			this.princessEntityAbName = DataModel.current.AssetBundleDefinitions["princessEntityAsset"].AssetBundles[getPrincessEntityId()].AssetName;
		}

		return this.princessEntityAbName;
	}
}
