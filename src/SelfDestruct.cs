/*
 * Destroys its GameObject lifeTime seconds after Start runs.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour {
	public float lifeTime;

	void Start () {
		Destroy(gameObject, lifeTime);
	}

}
