namespace GameTests;

using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static BattleWorld;

public class Probe
{
	readonly ITestOutputHelper o;
	public Probe(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Run()
	{
		Battle();
		var b = SpecialPowerUI.instance.spells.Find(x => x.GetComponent<SpecialPowerButtonBehaviour>().def.id == Config.Mine);
		o.WriteLine("button " + b + " drag " + b.GetComponent<SpecialPowerButtonBehaviour>().def.draggable);
		b.SendMessage("OnPress", false);
		SpecialPower power = InputManager.instance.draggedSpecialPower;
		o.WriteLine("power " + power);
		power.transform.localPosition = Vector3.Scale(Vector3.one - Vector3.up, Grid.TileCoordToWorldPos(6, 2));
		o.WriteLine("pos " + power.transform.position + " tile " + Grid.WorldPosToTileCoord(power.transform.position));
		EnemyEntity near = Enemy(Config.Goblin, 5, 5);
		Seconds(0.1f);
		var tnt = Interactive("TNT");
		o.WriteLine("tnt " + tnt.transform.position + " trig " + tnt.skills.GetComponent<PlayerActivatedTriggerSkillComponent>() + " in range " + string.Join(",", tnt.GetComponentInChildren<TNT>().rangeDetector.entitiesInRange.Select(e => e.name)));
	}
}
