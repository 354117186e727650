namespace GameTests;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static BattleWorld;

// Statuses of the configuration, each lasting 3 s: percentages of 0.3, DOT and HOT 6 points over
// three ticks a second apart (see SkillTests for the units).
public class StatusTests
{
	// SLOW scales the speed, FROZEN, STUN and DASH replace it.
	[Theory]
	[InlineData("st_slow", 0.15f)]
	[InlineData("st_frozen", 0f)]
	[InlineData("st_stun", 0f)]
	[InlineData("st_dash", 0.3f)]
	public void SpeedChangesWhileTheStatusLastsAndIsRestoredAfter(string status, float speed)
	{
		Battle();
		EnemyEntity goblin = Enemy(Config.Goblin, 9, 0);
		goblin.speedFactor = 0.5f;
		StatusFactory.instance.AddStatus(goblin, status);
		Seconds(2.5f);
		Assert.Equal(speed, goblin.speedFactor, 4);
		Seconds(1);
		Assert.Equal(0.5f, goblin.speedFactor, 4);
	}

	// ATTACK scales the attack; RANGE changes nothing.
	[Theory]
	[InlineData("st_attack", 3)]
	[InlineData("st_range", 12)]
	public void AttackChangesWhileTheStatusLastsAndIsRestoredAfter(string status, float attack)
	{
		Battle();
		TowerEntity knight = Hero(0, 0);
		StatusFactory.instance.AddStatus(knight, status);
		Assert.Equal(attack, knight.attackDamage);
		Assert.Equal(1.5f, knight.range);
		Seconds(3.5f);
		Assert.Equal(12f, knight.attackDamage);
	}

	// Frenzy acts on its own knight alone, though both knights share their card's definition, and
	// heals it.
	[Fact]
	public void FrenzyDoublesTheAttackSpeedAndRaisesTheHpOfItsUnitUntilItEnds()
	{
		Battle();
		TowerEntity knight = Hero(0, 0), other = Hero(9, 0);
		StatusFactory.instance.AddStatus(knight, "st_frenzy");
		Assert.Equal(2f, knight.attackSpeed);
		Assert.Equal(180f, knight.hp);
		Assert.Equal(180f, knight.currentHp);
		Assert.Equal(120f, other.hp);
		Seconds(3.5f);
		Assert.Equal(1f, knight.attackSpeed);
		Assert.Equal(120f, knight.hp);
		Assert.Equal(120f, knight.currentHp);
	}

	// Two orcs share their kind's definition, as a wave's do: a stun stops the stunned one alone,
	// and both attack again once overlapping stuns have ended.
	[Fact]
	public void StunStopsTheStunnedEnemyAloneUntilItEnds()
	{
		Battle();
		TowerEntity knight = Hero(9, 0);
		knight.enabled = false;
		EnemyEntity orc = Enemy(Config.Orc, 9, 1), other = Enemy(Config.Orc, 8, 0);
		var hitBy = new List<Entity>();
		knight.onModifiedHp += (delta, flag) => hitBy.Add(knight.attacker);
		StatusFactory.instance.AddStatus(orc, "st_stun");
		Seconds(1);
		StatusFactory.instance.AddStatus(other, "st_stun");
		Assert.Equal(new Entity[] { other }, hitBy.Distinct());
		Seconds(3.5f);
		hitBy.Clear();
		Seconds(2);
		Assert.Equal(2, hitBy.Distinct().Count());
	}

	// DOT hurts a goblin, HOT heals a hurt knight: a third at once, the rest on the next ticks.
	[Theory]
	[InlineData("st_dot", 28, 24)]
	[InlineData("st_hot", 102, 106)]
	public void OverTimeStatusSplitsItsAmountOverItsTicks(string status, float first, float last)
	{
		Battle();
		TowerEntity knight = Hero(9, 0);
		knight.enabled = false;
		knight.ApplyDamage(20);
		CharacterEntity target = status == "st_dot" ? Enemy(Config.Goblin, 0, 0) : knight;
		StatusFactory.instance.AddStatus(target, status, knight);
		Assert.Equal(first, target.currentHp);
		Seconds(1.5f);
		Assert.Equal((first + last) / 2, target.currentHp);
		Seconds(2);
		Assert.Equal(last, target.currentHp);
	}
}
