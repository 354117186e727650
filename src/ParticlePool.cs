/*
 * Pools particle effect instances by particle id. CreateParticle loads the prefab from Resources
 * once, caches it, and adds MaxInstances inactive copies to that id's list. GetParticle hands out
 * the first inactive copy, activated and reset to the prefab's local transform, and
 * DestroyParticle returns a copy to the pool by deactivating it. Clean destroys every pooled
 * instance but keeps the cached prefabs, so CreateParticle must run again before that id yields
 * particles.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ParticlePool : Singleton<ParticlePool>
{
	/// <summary>
	/// Instance lists per particle id. An instance counts as free while it is inactive in the
	/// hierarchy.
	/// </summary>
	private Dictionary<string, List<GameObject>> particles = new Dictionary<string, List<GameObject>>(); // <Particle Id, Gameobject List>
	/// <summary>
	/// Loaded prefabs per id, kept across Clean. GetParticle copies their local transform onto
	/// handed-out instances.
	/// </summary>
	private Dictionary<string, GameObject> particlesInitialPrefab = new Dictionary<string, GameObject>(); // <Particle Id, Gameobject>
	
	public ParticlePool()
	{
	}

	public static void ResetInstanceTransform(Transform destination, Transform t)
	{
		destination.localPosition = t.localPosition;
		destination.localRotation = t.localRotation;
		destination.localScale = t.localScale;
	}

	public void Clean()
	{
		this.CleanParticles();
		// Runs after the instances are destroyed, so Unity can release assets that are no longer
		// referenced.
		Resources.UnloadUnusedAssets();	
	}

    private void CleanParticles()
    {

        foreach (KeyValuePair<string, List<GameObject>> pair in particles)
        { 
            foreach (GameObject a in pair.Value)
            {
                UnityEngine.Object.Destroy(a);
            }

            pair.Value.Clear();
        }

        particles.Clear();
    }

	public bool ContainsParticle(string particleId)
	{
		return Singleton<ParticlePool>.instance.particles.ContainsKey(particleId);
	}

	public void CreateParticle(string particleId)
	{
		string particlePrefabPath = "ParticlesPrefabs/" + particleId;

		GameObject particlePrefab = null;

		// Load the parent only once per particle type - this way all the instances created can be parented to the same game object
		if (!(Singleton<ParticlePool>.instance.particlesInitialPrefab.ContainsKey(particleId)))
		{
			particlePrefab = Resources.Load(particlePrefabPath, typeof(GameObject)) as GameObject;

			if (particlePrefab == null)
			{
				Log.Warning("ERROR: Couldn't load particle with id: " + particleId);

				return;
			}

			Singleton<ParticlePool>.instance.particlesInitialPrefab.Add(particleId, particlePrefab);
		}
		else
		{
			particlePrefab = Singleton<ParticlePool>.instance.particlesInitialPrefab[particleId];
		}

		// Create instances and add them to particle dictionary
		GameObject particleInstance = null;

		// Calling CreateParticle again for the same id appends another batch instead of replacing
		// the list, so the pool grows by MaxInstances each time.
		if (!(Singleton<ParticlePool>.instance.particles.ContainsKey(particleId)))
		{
			Singleton<ParticlePool>.instance.particles.Add(particleId, new List<GameObject>());
		}

		// The batch size comes from the ParticlesAssets entry in DataModel for this id.
		for (int i = 0; i < DataModel.current.ParticlesAssets[particleId].MaxInstances; i++)
		{
			particleInstance = GameObject.Instantiate(particlePrefab) as GameObject;
			// All instances should start the pool "deactivated"
			particleInstance.SetActive(false);
			Singleton<ParticlePool>.instance.particles[particleId].Add(particleInstance);
		}
	}
	
	/// <summary>
	/// Destroys nothing: deactivating makes the instance free for the next GetParticle.
	/// </summary>
	public static void DestroyParticle(GameObject particle)
	{
		particle.SetActive(false);
	}

	/// <summary>
	/// Returns null when the id was never created or all of its instances are active. A destroyed
	/// entry is skipped with a warning and stays in the list.
	/// </summary>
	public GameObject GetParticle(string particleId)
	{
        if (particles.ContainsKey(particleId))
        {
            for (int i = 0; i < particles[particleId].Count; i++)
            {
                if (particles[particleId][i] == null)
                {
                    Log.Warning("ERROR: One of the particles instances has been destroyed | key: " + particleId);
                    continue;
                }
                if (!particles[particleId][i].activeInHierarchy)
                {
                    particles[particleId][i].SetActive(true);
                    ResetInstanceTransform(particles[particleId][i].transform, Singleton<ParticlePool>.instance.particlesInitialPrefab[particleId].transform);
                    return (particles[particleId][i]);
                }
            }
        }

		return null;
	}

	/// <summary>
    /// Gets the particle.
    /// </summary>
    /// <returns>The particle.</returns>
    /// <param name="prefabName">Prefab name.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="usePrefabTransform">If set to <c>true</c>, transform is overriden to the one from prefab, if set to  <c>false</c> don't override the transform.</param>
	public GameObject GetParticle(string prefabName, Transform parent, bool usePrefabTransform = false)
	{
		GameObject particle = GetParticle(prefabName);

        if (particle == null)
            return particle;

        // When usePrefabTransform is true, the properties are taken from the particle after
        // GetParticle has reset it to prefab values, and they are reapplied after parenting.
        // Otherwise the local transform becomes zero position, identity rotation and unit scale.
        AssetFactory.TransformProperties transformProperties = usePrefabTransform ? new AssetFactory.TransformProperties(particle.transform) : null;

        SetParentAndProperties ( particle, parent, transformProperties );
        
		return particle;
	}

	public GameObject GetParticle(string prefabName, Transform parent, AssetFactory.TransformProperties transformProperties = null)
	{
		GameObject particle = GetParticle(prefabName);

        if (particle == null)
        {
            return particle;
        }

        SetParentAndProperties ( particle, parent, transformProperties );
        
		return particle;
	}

	private void SetParentAndProperties(GameObject target, Transform parent, AssetFactory.TransformProperties transformProperties)
	{
		// A missing parent leaves the current parent in place.
		if (parent)
		{
			// Reparenting keeps the world pose, which changes the local values, so the local
			// transform is written after this step.
			target.transform.parent = parent;
		}
		
		if (transformProperties != null)
		{
			target.transform.localPosition = transformProperties.localPosition;
			target.transform.localRotation = transformProperties.localRotation;
			target.transform.localScale    = transformProperties.localScale;
		}
		else
		{
			target.transform.localPosition = Vector3.zero;
			target.transform.localRotation = Quaternion.identity;
			target.transform.localScale = Vector3.one;
		}
	}

}
