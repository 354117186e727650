/*
 * Shows the princess portrait and her HP labels, keeping the remaining HP, rounded, in princessHP.
 */
using System;
using UnityEngine;
using System.Collections;

public class PrincessStatusController : MonoBehaviour
{
	public UILabel totalHp;
	public UILabel currentHp;
	public UISprite facePrincess;
	public UITexture facePrincessTexture;
	public float princessHP;
	
	void Start ()
	{
	}
	
	public void SetPrincessIcon ()
	{
		StartCoroutine(_setPrincessIcon());
	}
	
	/// <summary>
	/// Uses the level's icon name, or a default when it is null. If the name is listed in the
	/// princessIcons bundle group, it copies the texture from the preloaded material; otherwise it
	/// loads a material from Resources.
	/// </summary>
	IEnumerator _setPrincessIcon()
	{
		var spriteName = DisposableSingleton<Level>.instance.Definition.getPrincessIconName();
		if (spriteName == null)
		{
			spriteName = "head_PiratePrincess";
		}

		if (DataModel.current.AssetBundleHashGroups["princessIcons"].AssetBundleHashes.ContainsKey(spriteName))
		{
			// Disabled while the material and texture are swapped, then marked changed a frame
			// later so the widget is redrawn.
			facePrincessTexture.enabled = false;
			facePrincessTexture.material = new Material(facePrincessTexture.shader);
			facePrincessTexture.mainTexture = Singleton<CurrentGame>.instance.princessIconMaterials[spriteName].mainTexture;
			facePrincessTexture.enabled = true;
			yield return 0;
			facePrincessTexture.MarkAsChanged();
		}
		else
		{
			// Fallback mechanism...
			facePrincessTexture.material = Resources.Load("UI/PrincessIcons/" + spriteName, typeof(Material)) as Material;
		}
		yield break;
	}
	
	public void SetLifeToPrincess (float hp)
	{
		// Rounds before storing, so 12.6 shows 13 in both labels.
		hp = (float)Math.Round(hp);
		princessHP = hp;
		totalHp.text = hp.ToString();
		currentHp.text = hp.ToString();
	}
	
	public void SetAnimationDamage (float hp)
	{
		// Damage larger than the remaining HP clamps to zero: with HP 10, damage 12 gives 0, while
		// damage 3.4 gives 6.6, rounded to 7.
		if (hp > princessHP)
		{
			currentHp.text = 0.ToString();
			princessHP = 0;
		}
		else
		{
			princessHP = princessHP - hp;
			princessHP = (float)Math.Round(princessHP);
			currentHp.text = princessHP.ToString();
		}
	}
}
