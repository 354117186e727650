/*
 * Holds inspector-assigned child containers and sound clips for an entity prefab; PrincessEntity
 * scales its renderContainer.
 */
using UnityEngine;

public class EntityPrefabBehaviour : MonoBehaviour {
	public Transform	actionsContainer;
	public Transform	skillsContainer;
	public Transform 	statusesContainer;
	public Transform 	renderContainer;
	
	public AudioClip	attackRangeSFX;
	public AudioClip	attackMeeleSFX;
	public AudioClip	beingHitSFX;
	public AudioClip	tapSFX;
	public AudioClip	untapSFX; 

	public GameObject container;
}
