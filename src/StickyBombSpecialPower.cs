/*
 * Area power that sticks enemies inside its radius. Init sizes the range detector from the
 * definition and subscribes to enter and exit events, which are ignored until Apply sets
 * isApplied. Apply clears the placement particles, hides the range, spawns the explosion and
 * sticks every entity already in range. Later arrivals are stuck too and leavers are freed. End
 * unsubscribes, frees those still in range and destroys the sticky particles.
 */
using System.Collections.Generic;
using UnityEngine;

public class StickyBombSpecialPower : SpecialPower
{
    bool isApplied;

    public Transform particlesContainer;
    public GameObject explodeParticlePrefab;
    public GameObject stickyParticlePrefab;

    List<GameObject> particlesList;
    /// <summary>
    /// Maps each stuck enemy to its Status so that same status can be removed on exit or at End.
    /// </summary>
    Dictionary<CharacterEntity, Status> charactersAffectedDictionary = new Dictionary<CharacterEntity, Status>();

    public override void Init()
    {
        rangeDetector.Configure((def as SpecialPowerStickyBombDefinition).radius, true, Color.green);
        rangeDetector.onEntityEnter += HandleonEntityEnter;
        rangeDetector.onEntityExit += HandleonEntityExit;

        if (particlesList == null)
        {
            particlesList = new List<GameObject>();
        }
    }

    void HandleonEntityEnter(Entity e)
    {
        ApplyEffect(e);
    }

    void HandleonEntityExit(Entity e)
    {
        UnapplyEffect(e);
    }

    void ApplyEffect(Entity e)
    {
        if (isApplied == false)
            return;

        EnemyEntity enemyEntity = e as EnemyEntity;
        if (enemyEntity == null)
            return;

        // No afectamos a los npc enemigos!
        NPCEnemyEntity npc = enemyEntity as NPCEnemyEntity;
        if (npc != null)
            return;

        // Each affected enemy gets the fixed status_1 status and a sticky particle under its own
        // particles container. The particle is tracked in particlesList for End to destroy.
        charactersAffectedDictionary.Add(enemyEntity, StatusFactory.instance.AddStatus(enemyEntity, 
            "status_1"));

        var go = Singleton<AssetFactory>.instance.CreateAsset(
            stickyParticlePrefab,
            enemyEntity.characterAssetController.particlesContainer,
            new AssetFactory.TransformProperties(stickyParticlePrefab.transform));

        particlesList.Add(go);
    }

    void UnapplyEffect(Entity e)
    {
        if (isApplied == false)
            return;

		EnemyEntity enemyEntity = e as EnemyEntity;
		if (enemyEntity == null)
			return;
		
        if (charactersAffectedDictionary.ContainsKey(enemyEntity))
        {
            StatusFactory.instance.RemoveStatus(enemyEntity, charactersAffectedDictionary[enemyEntity]);
        }
        // Remove on a missing key does nothing, so exits by unaffected entities, such as NPC
        // enemies, are harmless.
        charactersAffectedDictionary.Remove(enemyEntity);
    }

    public override void Apply()
    {
        isApplied = true;

        // This runs before the explosion is created in the same container, so only the pre-apply
        // particles are removed.
        foreach (Transform t in particlesContainer)
        {
            Destroy(t.gameObject);
        }

        // Se oculta la zona de explota.
        if (rangeDetector != null)
        {
            rangeDetector.DestroyRangeIndicator();
        }

        // Se crea la explosión.
        Singleton<AssetFactory>.instance.CreateAsset(
            explodeParticlePrefab,
            particlesContainer,
            new AssetFactory.TransformProperties(explodeParticlePrefab.transform));

        // Se aplica el estado "Pegado"
        foreach(Entity e in rangeDetector.entitiesInRange)
        {
            ApplyEffect(e);
        }

        base.Apply();
    }

    protected override void End()
    {
        rangeDetector.onEntityEnter -= HandleonEntityEnter;
        rangeDetector.onEntityExit -= HandleonEntityExit;

        // UnapplyEffect returns early once isApplied is false, so this loop has to run before the
        // flag is cleared.
        foreach(Entity e in rangeDetector.entitiesInRange)
        {
            UnapplyEffect(e);
        }
        // Cleared only once the bomb ends, so one enemy's exit does not stop it for the rest.
        isApplied = false;

        foreach (GameObject go in particlesList)
        {
            Destroy(go);
        }

        base.End();
    }
}
