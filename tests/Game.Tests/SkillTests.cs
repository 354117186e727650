namespace GameTests;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static BattleWorld;

// Skills on quest R001L01 (see BattleTests), played in the map's bottom rows, away from the road,
// before the first wave walks in. Knight: 120 HP, 12 attack, skill timer 10 s; Archer: 80 HP, 8
// attack; Goblin 30 HP, Orc 80 HP (heals half its HP once at half HP or below).
public class SkillTriggerTests
{
	[Fact]
	public void OnHitSkillReplacesAnAttackNowAndThen()
	{
		Battle();
		TowerEntity archer = Hero(0, 0, 1);
		EnemyEntity orc = Enemy(Config.Orc, 1, 0);
		OnHitTriggerSkillComponent trigger = archer.skills.GetComponent<OnHitTriggerSkillComponent>();
		// One attack in ten is the skill (the orc, the archer and the princess, whom the wave walks
		// to, kept at full HP until then): half the archer's attack.
		Until(() =>
		{
			if (trigger.target == null)
			{
				foreach (CharacterEntity c in new CharacterEntity[] { orc, archer, EntityFactory.instance.princessEntity })
				{
					c.setCurrentHP(c.hp, CharacterEntity.HP_MODIFY_ORIGIN.NONE);
				}
			}
			return trigger.target != null;
		}, 6000);
		float hp = orc.currentHp;
		Until(() => orc.currentHp < hp);
		Assert.Same(orc, trigger.target);
		Assert.Equal(hp - 4, orc.currentHp);
	}

	[Fact]
	public void TimeBasedSkillFiresWhenItsTimerRunsOut()
	{
		Battle();
		TowerEntity knight = Hero(9, 0);
		knight.ApplyDamage(100);
		AddSkill(knight, "sk_range");
		Seconds(9);
		Assert.Equal(20f, knight.currentHp);
		Seconds(2);
		Assert.Equal(80f, knight.currentHp);
	}

	[Fact]
	public void HpBasedSkillFiresOnceHpFallsToItsThreshold()
	{
		Battle();
		EnemyEntity orc = Enemy(Config.Orc, 0, 0);
		orc.ApplyDamage(30);
		Seconds(1);
		Assert.Equal(50f, orc.currentHp);
		orc.ApplyDamage(20);
		Seconds(1);
		Assert.Equal(70f, orc.currentHp);
	}

	[Fact]
	public void PlayerActivatedSkillFiresWhenActivated()
	{
		Battle();
		EnemyEntity goblin = Enemy(Config.Goblin, 5, 2);
		Interactive("CannonLeft").skills.GetComponent<PlayerActivatedTriggerSkillComponent>().activateSkill();
		Assert.Equal(30f, goblin.currentHp);
		Seconds(1);
		Assert.Equal(20f, goblin.currentHp);
	}
}

public class SkillEffectTests
{
	// The skill's effect run on its scope's targets, as its trigger does.
	static void Cast(Entity executer, string skill, CharacterEntity target = null)
	{
		Seconds(0.1f);
		AddSkill(executer, skill, target).effect.Excecute();
	}

	[Fact]
	public void HealAddsHalfTheHealersHp()
	{
		Battle();
		TowerEntity knight = Hero(0, 0);
		knight.ApplyDamage(100);
		Cast(knight, "sk_range");
		Assert.Equal(80f, knight.currentHp);
	}

	// ATTACK: half the archer's 8 attack; DAMAGE: a flat 10.
	[Theory]
	[InlineData("sk_last", 1, 26)]
	[InlineData("sk_splash", 0, 20)]
	public void AttackAndDamageHurtTheTarget(string skill, int button, float hp)
	{
		Battle();
		TowerEntity hero = Hero(0, 0, button);
		EnemyEntity goblin = Enemy(Config.Goblin, 1, 0);
		Cast(hero, skill, goblin);
		Assert.Equal(hp, goblin.currentHp);
	}

	[Fact]
	public void KnockbackSendsTheEnemyBackAlongItsPathAndHurtsIt()
	{
		Battle();
		TowerEntity knight = Hero(9, 0);
		EnemyEntity goblin = Enemy(Config.Goblin, 6, 2);
		goblin.speedFactor = 1;
		Until(() => goblin.getPathNumber() >= 2);
		int step = goblin.getPathNumber();
		AddSkill(knight, "sk_target").effect.Excecute();
		Assert.Equal(step - 1, goblin.getPathNumber());
		Assert.Equal(10f, goblin.speedFactor);
		// 0.5 of damage counts as 1.
		Assert.Equal(29f, goblin.currentHp);
		Until(() => goblin.speedFactor == 1, 30);
	}

	[Fact]
	public void ApplyStatusStunsTheTarget()
	{
		Battle();
		TowerEntity knight = Hero(0, 0);
		EnemyEntity goblin = Enemy(Config.Goblin, 1, 0);
		goblin.speedFactor = 1;
		Seconds(0.1f);
		Cast(knight, "sk_chain");
		Seconds(0.5f);
		Assert.True(goblin.isStunned);
		Assert.Equal(0f, goblin.speedFactor);
	}
}

public class SkillScopeTests
{
	static string Names(IEnumerable<Entity> targets, Dictionary<string, Entity> names)
	{
		return string.Join(" ", targets.Select(t => names.First(n => n.Value == t).Key).Distinct().OrderBy(n => n));
	}

	// In a row: Archer A, Knight K (at half HP), Goblins G1 and G2, then Orc O, Goblins G3 and G4 two
	// tiles apart. Knight's range reaches one tile, Archer's three; the chain jumps three times.
	[Theory]
	[InlineData("K", "sk_range", "A G1 K")]
	[InlineData("A", "sk_last", "G2")]
	[InlineData("K", "sk_splash", "G1 G2")]
	[InlineData("O", "sk_self", "O")]
	[InlineData("A", "sk_weakest", "K")]
	[InlineData("K", "sk_target", "G1")]
	[InlineData("K", "sk_chain", "G1 G2 G3 O")]
	public void ScopeChoosesItsTargets(string executer, string skill, string targets)
	{
		Battle();
		var names = new Dictionary<string, Entity> { { "A", Hero(0, 0, 1) }, { "K", Hero(1, 0) }, { "G1", Enemy(Config.Goblin, 2, 0) }, { "G2", Enemy(Config.Goblin, 3, 0) }, { "O", Enemy(Config.Orc, 5, 0) }, { "G3", Enemy(Config.Goblin, 7, 0) }, { "G4", Enemy(Config.Goblin, 9, 0) } };
		((CharacterEntity)names["K"]).ApplyDamage(60);
		Seconds(0.1f);
		// The on-hit target of LAST and SPLASH: the goblin next to the executer.
		CharacterEntity hit = (CharacterEntity)names[executer == "A" ? "G2" : "G1"];
		Assert.Equal(targets, Names(AddSkill(names[executer], skill, hit).scope.entityList, names));
	}

	// The cannon's ray (scope 1) looks left along its row; a ray of scope 3 looks back (lower z)
	// along its column, and one of scope 4 forward.
	[Fact]
	public void RayHitsTheNearestEnemyInTheCannonsRow()
	{
		Battle();
		var names = new Dictionary<string, Entity> { { "far", Enemy(Config.Goblin, 3, 2) }, { "near", Enemy(Config.Goblin, 6, 2) }, { "off", Enemy(Config.Goblin, 8, 1) }, { "back", Enemy(Config.Goblin, 9, 1) }, { "forward", Enemy(Config.Goblin, 9, 4) } };
		InteractiveEntity cannon = Interactive("CannonLeft");
		Assert.Equal("near", Names(cannon.skills.GetComponent<Skill>().scope.entityList, names));
		SkillDataModel row = DataModel.current.Skills["sk_ray"];
		foreach ((int scope, string target) in new[] { (3, "back"), (4, "forward") })
		{
			Skill ray = cannon.skills.AddComponent<Skill>();
			ray.executerEntity = cannon;
			ray.Init(new SkillDataModel { Trigger = row.Trigger, Effect = row.Effect, Amount = row.Amount, Asset = row.Asset, Scope = new SkillScopeDataModel { Type = SkillScopeDataModelType.RAY, Value = scope } });
			Assert.Equal(target, Names(ray.scope.entityList, names));
		}
	}

	[Fact]
	public void BeamHitsEverythingOnTheLineToTheFirstTarget()
	{
		Battle();
		TowerEntity archer = Hero(9, 0, 1);
		var names = new Dictionary<string, Entity> { { "first", Enemy(Config.Goblin, 9, 1) }, { "next", Enemy(Config.Goblin, 9, 3) }, { "beyond", Enemy(Config.Goblin, 9, 6) }, { "off", Enemy(Config.Goblin, 8, 1) } };
		Seconds(0.1f);
		Assert.Equal("beyond first next", Names(AddSkill(archer, "sk_beam").scope.entityList, names));
	}
}
