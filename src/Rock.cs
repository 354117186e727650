/*
 * Breakable rock. A tap plays a select sound. Use shows the pickaxe, then after one second spawns
 * dust, frees the tile and destroys the owning entity's GameObject.
 */
using UnityEngine;
using System.Collections;

public class Rock : MonoBehaviour
{
	public CapsuleCollider _collider;
	public GameObject pickaxe;
	public GameObject dustParticles;
	
	public InteractiveEntity father;
	public Tile		tile;
	public bool		isOnUse;
	
	public void onTap()
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey("selectRock");	
	}
	public void onUse()
	{
		// isOnUse turns away a second use while the pickaxe second runs.
		if (isOnUse) 
			return;
		isOnUse = true;
		Singleton<AudioManager>.instance.playSoundFromStringKey("picaxeRock");
		StartCoroutine(destroyCouroutine());
	}

	public IEnumerator destroyCouroutine()
	{
		pickaxe.SetActive(true);
		yield return new WaitForSeconds(1);
		AssetFactory.TransformProperties tp = new AssetFactory.TransformProperties(dustParticles.transform);
		GameObject dustPart = Singleton<AssetFactory>.instance.CreateAsset(dustParticles, transform, tp);
		// Unparented so the dust survives the destruction of the owning entity's GameObject.
		dustPart.transform.parent = null;

		tile.UnOccupy();
		GameObject.DestroyObject(father.gameObject);
		Singleton<AudioManager>.instance.playSoundFromStringKey("destroyRock");	
		isOnUse = false;
	}
}
