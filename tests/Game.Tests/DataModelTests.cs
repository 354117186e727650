namespace GameTests;

using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;
using Xunit;

// The data-model job: the configuration written with TBinaryProtocol, as the backend serves it, and
// read back as the game loads it.
public class DataModelTests
{
	static byte[] Write(DataModel model)
	{
		TMemoryBuffer buffer = new TMemoryBuffer();
		model.Write(new TBinaryProtocol(buffer));
		return buffer.GetBuffer();
	}

	static DataModel Read(byte[] bytes)
	{
		DataModel model = new DataModel();
		model.Read(new TBinaryProtocol(new TMemoryBuffer(bytes)));
		return model;
	}

	static DataModel Sample()
	{
		DataModel model = new DataModel(new ConfigDataModel { Version = 3 });
		model.Quests = new Dictionary<string, Quest> { { "q1", new Quest { Id = "q1", MapId = "m1", InitialCoins = 120, Seq = 1, Spells = new List<string> { "mine" }, Trophies = new List<ItemTrophy> { new ItemTrophy { Condition = 0.5f } } } } };
		model.Waves = new Dictionary<string, Wave> { { "w1", new Wave { Id = "w1", QuestId = "q1", Seq = 1, FactorHP = 1.5f, IsInfinite = true } } };
		model.Subwaves = new Dictionary<string, Subwave> { { "s1", new Subwave { Id = "s1", WaveId = "w1", SpawnPointId = "SPAWNPOINT1", EnemyList = new List<string> { "e1", "e1" }, SpawnDelay = 2f } } };
		model.Heroes = new Dictionary<string, Hero> { { "h1", new Hero { Id = "h1", Hp = 300, DeckCost = 4, EvoCost = new Dictionary<string, int> { { "2", 50 } } } } };
		model.Enemies = new Dictionary<string, Enemy> { { "e1", new Enemy { Id = "e1", Hp = 80, Speed = 1.2f, PathfinderMask = 2 } } };
		model.Maps = new Dictionary<string, Map> { { "m1", new Map { Width = 3, Height = 2, Tilewidth = 32, Tileheight = 32,
			Layers = new List<LevelLayer> { new LevelLayer { Type = "tilelayer", Name = "TERRAIN", Data = new List<long> { 1, 2, 3, 4, 2147483653L, 6 } },
				new LevelLayer { Type = "objectgroup", Name = "CHARACTERS", Objects = new List<LevelObject> { new LevelObject { X = 64, Y = 32, Gid = 9 } } } },
			Tilesets = new List<TileSet> { new TileSet { Firstgid = 1, Name = "ground", Imagewidth = 64, Imageheight = 64, Tilewidth = 32, Tileheight = 32 } } } } };
		model.Skills = new Dictionary<string, SkillDataModel> { { "k1", new SkillDataModel {
			Effect = new SkillEffectDataModel { Type = SkillEffectDataModelType.HEAL, Value = "10" },
			Scope = new SkillScopeDataModel { Type = SkillScopeDataModelType.CHAIN, Value = 2f, Jumps = 3 },
			Trigger = new SkillTriggerDataModel { Type = SkillTriggerDataModelType.TIMEBASED, Value = 5f } } } };
		model.Statuses = new Dictionary<string, skillStatus> { { "st1", new skillStatus { Id = "st1", Effect = new statusEffect { Type = statusEffectType.SLOW } } } };
		model.Spells = new Dictionary<string, Spell> { { "mine", new Spell { Type = "mine", Radius = 1.5f, IsDraggable = true } } };
		model.ItemPacks = new Dictionary<string, ItemPack> { { "p1", new ItemPack { Id = "p1", AccPrice = 100, Contents = new List<ItemPackContent> { new ItemPackContent { Id = "ap", Amount = 5 } } } } };
		return model;
	}

	[Fact]
	public void WrittenModelReadsBackFieldByField()
	{
		byte[] bytes = Write(Sample());
		DataModel back = Read(bytes);
		Assert.Equal(3, back.ConfigDM.Version);
		Assert.Equal(120, back.Quests["q1"].InitialCoins);
		Assert.Equal("mine", back.Quests["q1"].Spells[0]);
		Assert.Equal(0.5f, back.Quests["q1"].Trophies[0].Condition);
		Assert.True(back.Waves["w1"].IsInfinite);
		Assert.Equal(new List<string> { "e1", "e1" }, back.Subwaves["s1"].EnemyList);
		Assert.Equal(50, back.Heroes["h1"].EvoCost["2"]);
		Assert.Equal(2, back.Enemies["e1"].PathfinderMask);
		Assert.Equal(2147483653L, back.Maps["m1"].Layers[0].Data[4]);
		Assert.Equal(9, back.Maps["m1"].Layers[1].Objects[0].Gid);
		Assert.Equal(SkillScopeDataModelType.CHAIN, back.Skills["k1"].Scope.Type);
		Assert.Equal(3, back.Skills["k1"].Scope.Jumps);
		Assert.Equal(statusEffectType.SLOW, back.Statuses["st1"].Effect.Type);
		Assert.True(back.Spells["mine"].IsDraggable);
		Assert.Equal(5, back.ItemPacks["p1"].Contents[0].Amount);
		Assert.Null(back.Regions);
		Assert.Equal(bytes, Write(back));
	}

	[Fact]
	public void ModelWithoutConfigIsRefused()
	{
		DataModel model = Sample();
		TMemoryBuffer buffer = new TMemoryBuffer();
		TBinaryProtocol protocol = new TBinaryProtocol(buffer);
		// Only field 2 onwards: write a model and cut the ConfigDM field out by writing a fresh struct.
		protocol.WriteStructBegin(new TStruct("DataModel"));
		protocol.WriteFieldBegin(new TField("Quests", TType.Map, 9));
		protocol.WriteMapBegin(new TMap(TType.String, TType.Struct, 0));
		protocol.WriteMapEnd();
		protocol.WriteFieldEnd();
		protocol.WriteFieldStop();
		protocol.WriteStructEnd();
		Assert.Throws<TProtocolException>(() => Read(buffer.GetBuffer()));
	}
}
