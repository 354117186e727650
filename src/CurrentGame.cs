/*
 * Holds the game's session state as a singleton: wave spawn and reward ids, the current region and
 * level, caches of prefabs and materials keyed by int or string ids, and the active spells.
 * Assigning currentLevelDefinition is the reset point. It stores the level, clears the wave
 * tracking and spells, empties the particle and entity pools and unloads unused assets. levels and
 * getLevelBySeq both read currentRegionDefinition, so a region must be set before they are used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
//--------------------------------
public class CurrentGame : Singleton<CurrentGame>
//--------------------------------
{
    public bool longLock = false;

    /// <summary>
    /// Set to an empty string by Clean on every level change.
    /// </summary>
    public string lastWaveIdSpawned;
    /// <summary>
    /// Cleared together with waveRewardedIds whenever a level is assigned, so each level starts
    /// with no waves marked as spawned or rewarded.
    /// </summary>
    public List<string> waveSpawnedIds = new List<string>();
    public List<string> waveRewardedIds = new List<string>();
    public string questStartId = String.Empty;

    public string currentLevelTrophie;
    public RegionDefinition currentRegionDefinition;

    public Dictionary<int, GameObject> heroesPrefabs = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> enemiesPrefabs = new Dictionary<int, GameObject>(); 
    public Dictionary<int, GameObject> characterPrefabs = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> comicsPrefab = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> regionPrefabs = new Dictionary<int, GameObject>();
    public Dictionary<string, GameObject> princessRevengeParticlesPrefabs = new Dictionary<string, GameObject>();
    public Dictionary<string , GameObject> heroIconAtlas = new Dictionary<string , GameObject>(); 
    public Dictionary<int, Material> achievementMaterials = new Dictionary<int, Material>();
    public Dictionary<int, Material> regionMaterials = new Dictionary<int, Material>();
    public Dictionary<int, Material> gachaMenu = new Dictionary<int, Material>();
    public Dictionary<string, Material> tileSetMaterials = new Dictionary<string, Material>();
    public Dictionary<string, Material> dialogMaterials = new Dictionary<string, Material>();
    public Dictionary<string, Material> princessIconMaterials = new Dictionary<string, Material>();
    public Dictionary<string, Material> princessAngryFacesMaterials = new Dictionary<string, Material>();
    public Dictionary<string, Material> princessRevengeParticles = new Dictionary<string, Material>();

    private bool _LoadingLock = false;
    /// <summary>
    /// Every assignment, including setting it to true, starts a coroutine that forces the flag back
    /// to false one second later. The lock is therefore a short timed hold, not a flag that stays
    /// set until released. Setting it at t=0 and again at t=0.5 clears it at t=1, when the first
    /// timer ends.
    /// </summary>
    public bool LoadingLock
    {
        get
        {
            return _LoadingLock;
        }
        set
        {
            _LoadingLock = value;

           StartCoroutine(unLockLoadingCoroutine());
        }
    }

    private IEnumerator unLockLoadingCoroutine()
    {
        // WaitForSeconds counts scaled time, so the lock stays set while Time.timeScale is 0.
        yield return new WaitForSeconds(1);
        _LoadingLock = false;
    }

    private LevelDefinition _currentLevelDefinition;
    public LevelDefinition currentLevelDefinition
    {
        get { return _currentLevelDefinition; }
        set
        {
            // The value is stored before the clean-up runs. Assigning the same level again still
            // wipes wave state, spells and both pools.
            _currentLevelDefinition = value;
            Clean();
            ParticlePool.instance.Clean();
            EntityPool.instance.Clean();
        }
    }

    private void Clean()
    {
        lastWaveIdSpawned = "";
        waveSpawnedIds.Clear();
        waveRewardedIds.Clear();
        // A new list is assigned instead of clearing the old one, so any code still holding the
        // previous list keeps its contents.
        activeSpells = new List<SpecialPowerDefinition>();
        // The unload runs asynchronously and is not awaited here; the pools clean up right after
        // it is requested.
        Resources.UnloadUnusedAssets();
    }

    public virtual List<LevelDefinition> levels
    {
        get
        {
            // Without a region there is no level list to return, and the error is logged.
            if (currentRegionDefinition == null)
            {
                Log.Error("Region Definition not found");
                return null;
            }

            return currentRegionDefinition.levels;
        }
    }

    public List<SpecialPowerDefinition> activeSpells;

    /// <summary>
    /// Returns the first level whose seq equals the argument and whose regionId matches the current
    /// region, or null if none does. For example, seq 3 with region id 2 skips any seq-3 entries
    /// tagged with another region.
    /// </summary>
    public LevelDefinition getLevelBySeq(int seq)
    {
        foreach (var _level in levels)
        {
            if (_level.seq == seq && _level.regionId == currentRegionDefinition.id)
            {
                return _level;
            }
        }

        return null;
    }
}
