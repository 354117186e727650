/*
 * Loads a particle prefab by Resources path, instantiates it under the given container at a local
 * position, and attaches and returns a new EntityParticle component.
 */
using UnityEngine;

public class EntityParticleFactory : DisposableSingleton<EntityParticleFactory> {

	public EntityParticleFactory(){

	}
	
	public EntityParticle CreateParticle (string prefabName, Transform particleContainer, Vector3 particlePosition) {

		GameObject particlePrefab = Resources.Load(prefabName,typeof(GameObject)) as GameObject;
		GameObject particle = Instantiate(particlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// Parenting first means particlePosition is applied as an offset local to the container.
		particle.transform.parent = particleContainer;
		particle.transform.localPosition = particlePosition;

		EntityParticle entityParticle = particle.AddComponent<EntityParticle>();
		return entityParticle;
	}
}
