/*
 * Floating number that shows an HP change or an amount. It rises to the top anchor's height,
 * returns to its start over 0.5 seconds, and then destroys itself. The label's colour comes from a
 * damage type.
 */
using UnityEngine;

public class DamagePlayerDisplayItem : PlayerDisplayItem
{
	public enum DamageType {
		Normal,
		Heal,
		Critical,
		ElementalDouble,
		ElementalHalf,
		Special,
		Miss,
		Block
	}
	public UILabel label;
	
	public Transform top;
	public Transform bottom;
	public Transform right;
	public Transform left;
	
	private Vector3[] path = new Vector3[3];
	
	void Start()
	{
		path[0] = transform.position;
		path[2] = transform.position;
		
		// Both path ends are the start, so the midpoint keeps the start's x and z and takes the
		// top anchor's y.
		path[1] = Vector3.Scale(path[0]+(path[2]-path[0])/2, Vector3.one - Vector3.up) + Vector3.up*top.position.y;
		
		System.Action onCompleted = delegate () { this.End(); };
		
        iTween.MoveTo(gameObject, iTween.Hash(
			"path", path,
			"time", 0.5f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", onCompleted
		));
	}
	
	public void setDamage(int coins)
	{
		label.text = coins.ToString();
		setDamageColor(DamageType.Normal);
	}
	
	public void setDamage(float deltaHp, CharacterEntity.HP_MODIFY_ORIGIN flag)
	{
		// Changes with no origin, regeneration ticks and zero changes show nothing; the item
		// removes itself at once.
		if(flag == CharacterEntity.HP_MODIFY_ORIGIN.NONE 
				|| flag == CharacterEntity.HP_MODIFY_ORIGIN.REGENERATION || deltaHp == 0.0f)
		{
			End();
			return;
		}
		
		// Shows the rounded size without a sign, so -12.6 shows as "13".
		label.text = Mathf.Abs(Mathf.Round(deltaHp)).ToString();
		
		// Healing-skill changes show in green. Every other accepted origin uses the Normal orange.
		if(flag == CharacterEntity.HP_MODIFY_ORIGIN.HEALING_SKILL)
		{
			setDamageColor(DamageType.Heal);
			return;
		}
		
		setDamageColor(DamageType.Normal);
	}
	
	private void setDamageColor(DamageType selectedDamageType)
	{
		Color damageColor;
		// Critical and both elemental types share red. The default branch matches Normal's orange.
		switch (selectedDamageType){
			case DamageType.Heal 								: damageColor = new Color(0 , 1, 0); break;
			case DamageType.Critical 							: damageColor = Color.red; break;
			case DamageType.ElementalDouble 				: damageColor = Color.red; break;
			case DamageType.ElementalHalf 				: damageColor = Color.red; break;
			case DamageType.Special 							: damageColor = Color.yellow; break;
			case DamageType.Miss			 				: damageColor = Color.white; break;
			case DamageType.Block		 					: damageColor = Color.gray; break;
			case DamageType.Normal		 					: damageColor = new Color(1.0f, 0.72f, 0.0f); break;
			default 												: damageColor = new Color(1.0f, 0.72f, 0.0f); break;
		}
		label.color = damageColor;
	}
	
	private void End()
	{
		Destroy(gameObject);
	}
	
	void OnDrawGizmos()
	{
		iTween.DrawPath(path, Color.red);
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(path[0], 0.1f);
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(path[1], 0.1f);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(path[2], 0.1f);
	}
	
}
