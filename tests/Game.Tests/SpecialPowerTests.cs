/*
 * Plays spells from the player's stock and the map's objects and Kraken in live battles built by
 * the statically imported BattleWorld helpers, then checks hit points, speeds, coins, tiles and
 * server stock. Cast drives a spell through the same button, drag and placement steps as a player
 * would. StockIs polls the server's copy of the profile, because each use is taken from the stock
 * there.
 */
namespace GameTests;

using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static BattleWorld;

// The spells of the player's stock (2 mines, 2 sticky bombs, 1 frenzy), dragged from their buttons
// onto a tile of quest R001L01 (see BattleTests); each use is taken from the stock on the server.
public class SpecialPowerTests
{
	/// <summary>
	/// Pressing the spell's button makes InputManager hold a dragged power, which is moved over the
	/// tile and placed; the placed power is returned.
	/// </summary>
	static SpecialPower Cast(string spell, int x, int z)
	{
		SpecialPowerUI.instance.spells.Find(b => b.GetComponent<SpecialPowerButtonBehaviour>().def.id == spell).SendMessage("OnPress", false);
		SpecialPower power = InputManager.instance.draggedSpecialPower;
		// Scaling by (1, 0, 1) keeps the x and z of the tile's world position and sets y to zero.
		power.transform.localPosition = Vector3.Scale(Vector3.one - Vector3.up, Grid.TileCoordToWorldPos(x, z));
		Seconds(0.1f);
		InputManager.instance.SendMessage("PlaceSpecialPower");
		return power;
	}

	static void StockIs(string spell, int amount)
	{
		// Reads the spells array of the server's profile and compares the amount of the entry
		// whose spellId matches; First throws if no entry has that spell.
		Until(() => (int)((JsonData)ServerUser["profile"]["spells"]).Cast<JsonData>().First(s => (string)s["spellId"] == spell)["amount"] == amount, 2000, 5);
	}

	[Fact]
	public void MineHurtsTheEnemiesInItsRadiusAndFreesItsTile()
	{
		Battle();
		EnemyEntity tentacle = Enemy(Config.Tentacle, 6, 2), goblin = Enemy(Config.Goblin, 6, 5);
		Cast(Config.Mine, 6, 2);
		// The mine holds its tile until it goes off, and the tile is free again afterwards.
		Assert.False(Scenario.instance.GetTile(new Point(6, 2)).isFree);
		Until(() => tentacle.currentHp < 200, 60);
		Assert.Equal(150f, tentacle.currentHp);
		// The goblin three tiles away is outside the radius and keeps its 30 hp.
		Assert.Equal(30f, goblin.currentHp);
		Assert.True(Scenario.instance.GetTile(new Point(6, 2)).isFree);
		// Stock of 2 mines minus this use.
		StockIs(Config.Mine, 1);
	}

	[Fact]
	public void FrenzyDoublesTheHerosAttackSpeedForTheSpellsDuration()
	{
		Battle();
		TowerEntity knight = Hero(0, 0);
		Cast(Config.Frenzy, 0, 0);
		Assert.Equal(2f, knight.attackSpeed);
		// The only frenzy of the stock is used up.
		StockIs(Config.Frenzy, 0);
		Seconds(6.5f);
		Assert.Equal(1f, knight.attackSpeed);
		Assert.Empty(knight.statusList);
	}

	[Fact]
	public void StickyBombSlowsTheEnemiesInItsRadius()
	{
		Battle();
		EnemyEntity inside = Enemy(Config.Goblin, 4, 2), outside = Enemy(Config.Goblin, 4, 5);
		inside.speedFactor = outside.speedFactor = 0.01f;
		Cast(Config.StickyBomb, 4, 2);
		// Inside the radius the speed drops from 0.01 to 0.003, which is 0.3 of it.
		Assert.Equal(0.003f, inside.speedFactor, 5);
		Assert.Equal(0.01f, outside.speedFactor);
		StockIs(Config.StickyBomb, 1);
		// One enemy leaving the radius does not end the bomb for one that walks in after it.
		inside.position2D = VectorUtils.GetPosition2D(Grid.TileCoordToWorldPos(4, 8));
		Seconds(0.1f);
		outside.position2D = VectorUtils.GetPosition2D(Grid.TileCoordToWorldPos(4, 2));
		Seconds(0.1f);
		Assert.Equal(0.003f, outside.speedFactor, 5);
	}
}

// The map's rock (tile 1,4), TNT (5,4) and left cannon (9,2), used from the tap panel, the
// environment power on tile 3,5, and the Kraken of quest R002L01 (tile 9,3).
public class ObjectAndNpcTests
{
	/// <summary>
	/// Tapping the entity opens the panel, and tapping the panel uses the object.
	/// </summary>
	static void Use(InteractiveEntity entity)
	{
		UIManager.instance.onInteractiveObjectTapped(entity);
		UIManager.instance.tapInteractiveObjectPanel.tap();
	}

	[Fact]
	public void RockIsPaidForAndFreesItsTileForAHero()
	{
		Battle();
		// The rock's tile takes no hero until the rock is paid for and about a second has passed.
		Assert.Null(Place(1, 4, 0));
		Use(Interactive("Rock"));
		Assert.Equal(440, Wallet.instance.coins);
		Seconds(1.1f);
		Assert.NotNull(Place(1, 4, 0));
	}

	[Fact]
	public void TntHurtsTheEnemiesInItsRadius()
	{
		Battle();
		EnemyEntity near = Enemy(Config.Goblin, 5, 5), far = Enemy(Config.Goblin, 5, 1);
		Seconds(0.1f);
		Use(Interactive("TNT"));
		Use(Interactive("TNT"));
		Assert.Equal(430, Wallet.instance.coins);
		Assert.True(Scenario.instance.GetTile(new Point(5, 4)).isFree);
		Seconds(1);
		Assert.Equal(20f, near.currentHp);
		Assert.Equal(30f, far.currentHp);
	}

	[Fact]
	public void CannonHitsTheNearestEnemyInItsRowAndCoolsDown()
	{
		Battle();
		EnemyEntity goblin = Enemy(Config.Goblin, 6, 2);
		InteractiveEntity cannon = Interactive("CannonLeft");
		Use(cannon);
		Assert.Equal(435, Wallet.instance.coins);
		Seconds(1);
		Assert.Equal(20f, goblin.currentHp);
		// Reopening the panel right after firing shows its use button disabled during the
		// cooldown.
		UIManager.instance.onInteractiveObjectTapped(cannon);
		Seconds(0.1f);
		UIButton button = UIManager.instance.tapInteractiveObjectPanel.buttonUse.GetComponent<UIButton>();
		Assert.False(button.enabled);
		Seconds(4.5f);
		Assert.True(button.enabled);
	}

	[Fact]
	public void HeroOnAnEnvironmentPowerTileGetsItsStatus()
	{
		Battle();
		InputManager.instance.draggedTower = Arsenal.instance.CreatePreviewTower(TowerButtonsUI.instance.buttons[0].tdef);
		TowerEntity knight = InputManager.instance.draggedTower;
		knight.position2D = VectorUtils.GetPosition2D(Grid.TileCoordToWorldPos(3, 5));
		InputManager.instance.SendMessage("PlaceTower");
		// This is the 3 that the attack status gives the knight in StatusTests, down from its 12.
		Assert.Equal(3f, knight.attackDamage);
	}

	[Fact]
	public void KrakenHidesAndShowsAndItsDeathStopsTheInfiniteWave()
	{
		Battle("R002L01");
		NPCEnemyEntity kraken = Object.FindObjectOfType<NPCEnemyEntity>();
		// The points are compared through their text.
		Assert.Equal(new Point(9, 3).ToString(), kraken.positionPoint.ToString());
		// While hidden the Kraken is neutral and its skill is inactive; it then turns enemy with
		// the skill active.
		Until(() => kraken.team == Entity.TEAM.NEUTRAL);
		Assert.False(kraken.skills.GetComponent<Skill>().isActive);
		Until(() => kraken.team == Entity.TEAM.ENEMY, 330);
		Assert.True(kraken.skills.GetComponent<Skill>().isActive);
		Assert.True(Level.instance.allowInfinite);
		// The damage kills the Kraken, which stops the infinite wave.
		kraken.ApplyDamage(1000);
		Assert.False(Level.instance.allowInfinite);
	}
}
