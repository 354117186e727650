using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bars and numbers over one character (PlayerDisplayFactory adds the items): it follows the
/// character, shows its HP changes, skill cooldown and weak hits, and goes when it dies.
/// </summary>
public class PlayerDisplay : MonoBehaviour
{
	public CharacterEntity target;
	public List<PlayerDisplayItem> items = new List<PlayerDisplayItem>();

	// Called by PlayerDisplayFactory as it sets the target, so the display hears what the character
	// does in the frame it is placed.
	public void Listen()
	{
		target.onModifiedHp += HandleonModifiedHp;
		target.onSkillCooldown += HandleonSkillCooldown;
		target.onDeath += HandleonDeath;
	}

	void LateUpdate()
	{
		if (target == null)
		{
			Destroy(gameObject);
			return;
		}
		transform.position = target.transform.position;
	}

	T Item<T>() where T : PlayerDisplayItem
	{
		return items.Find(i => i is T) as T;
	}

	void HandleonModifiedHp(float deltaHp, CharacterEntity.HP_MODIFY_ORIGIN flag)
	{
		HpPlayerDisplayItem hpBar = Item<HpPlayerDisplayItem>();
		if (hpBar != null)
		{
			hpBar.updateChangeHp(deltaHp, true);
		}
		var damage = PlayerDisplayFactory.instance.AddPlayerDisplayItem(this, PlayerDisplayItem.TYPES.MODIFIED_HP) as DamagePlayerDisplayItem;
		items.Remove(damage);
		damage.setDamage(deltaHp, flag);
	}

	void HandleonSkillCooldown(float timeToRespan)
	{
		CooldownPlayerDisplayItem cooldown = Item<CooldownPlayerDisplayItem>();
		if (cooldown != null)
		{
			cooldown.coolDownTime(timeToRespan);
		}
	}

	void HandleonDeath(bool playDeathAnimation)
	{
		Destroy(gameObject);
	}

	public void TargetMaxHpUpdated()
	{
		HpPlayerDisplayItem hpBar = Item<HpPlayerDisplayItem>();
		if (hpBar != null)
		{
			hpBar.updateChangeHp(0f, false);
		}
	}

	public void HandleonWeak(CharacterEntity character)
	{
		items.Remove(PlayerDisplayFactory.instance.AddPlayerDisplayItem(this, PlayerDisplayItem.TYPES.CHANCES_WEAK));
	}

	public void KeepShowingHPBar()
	{
		Item<HpPlayerDisplayItem>().ShowAndNotFade();
	}

	public void StopShowingHPBar()
	{
		Item<HpPlayerDisplayItem>().StopShowAndNotFade();
	}
}
