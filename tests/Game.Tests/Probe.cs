namespace GameTests;

using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Probe
{
	readonly ITestOutputHelper o;
	public Probe(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Run()
	{
		BattleWorld.Battle();
		foreach (var ie in InteractiveEntityFactory.instance.interactiveEntities) o.WriteLine("ie " + ie.getType() + " " + ie.tile.point.x + "," + ie.tile.point.z);
		o.WriteLine("spells " + SpecialPowerUI.instance.spells.Count);
		TowerEntity k = BattleWorld.Place(9, 0, 0);
		var g = (EnemyEntity)EntityFactory.instance.CreateEntity(Singleton<EntityDefinitionFactory>.instance.getEnemyEntityDefinition(Config.Orc), Level.instance.characterContainer, new Point(9, 1));
		g.speedFactor = 0;
		k.enabled = false;
		BattleWorld.Seconds(0.1f);
		o.WriteLine("k range: " + string.Join(",", k.rangeDetector.entitiesInRange.Select(e => e.name)));
		o.WriteLine("g range: " + string.Join(",", g.rangeDetector.entitiesInRange.Select(e => e.name)));
		o.WriteLine("k hp " + k.currentHp);
		StatusFactory.instance.AddStatus(g, "st_stun");
		BattleWorld.Seconds(2f);
		o.WriteLine("k hp " + k.currentHp + " stunned " + g.isStunned);
		BattleWorld.Seconds(3f);
		o.WriteLine("k hp " + k.currentHp + " stunned " + g.isStunned + " as " + g.attackSpeed);
	}
}
