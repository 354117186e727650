/*
 * Holds a set of keyed tables and lists of game data records, plus one required ConfigDataModel,
 * and converts all of them to and from the Apache Thrift wire format through a TProtocol. Read
 * walks the incoming struct one field at a time. It matches each numeric field ID to a single
 * property, builds a fresh Dictionary or List for it, and lets each element struct read its own
 * fields. Write emits the same IDs in ascending order: field 1 is always written, and every other
 * field only when its value is non-null and its __isset flag is true. Property setters are the
 * only place those flags are raised, so Read, the constructors and outside callers all share that
 * state through the properties. A static current reference holds one instance, which SetCurrent
 * replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Marks the class for .NET runtime serialization, a path independent of the Thrift Read and Write
/// methods below, which identify members by numeric field ID rather than by member name; the nested
/// Isset struct carries the same attribute.
/// </summary>
[Serializable]
	public class DataModel : TAbstractBase, TBase
	{
		/// <summary>
		/// Shared instance reachable through the type from any code; it is null until SetCurrent
		/// assigns it, and since it holds a reference, changes made through it change that same
		/// object rather than a copy.
		/// </summary>
		public static DataModel current;

		/// <summary>
		/// Backing field for Affinities. Like every collection field here, it stays null until its
		/// property setter runs, and inside this class it is assigned only through that property,
		/// so the matching __isset flag is always raised together with it.
		/// </summary>
		private Dictionary<string, Affinity> _affinities;

		/// <summary>
		/// Lists such as this one keep their elements in the order received, and Write emits them
		/// in the same order, so a Read followed by a Write preserves both sequence and repeated
		/// elements, which the keyed tables cannot.
		/// </summary>
		private List<CodeReward> _codeRewards;

		/// <summary>
		/// The property that exposes this field shares its name with the element type; in type
		/// positions such as new DefaultUser() the name resolves to the type, while
		/// this.DefaultUser names the property.
		/// </summary>
		private List<DefaultUser> _defaultUser;

		private Dictionary<string, GameParameter> _gameParameters;

		/// <summary>
		/// Keyed by string like most tables here; because Read fills it through the indexer, a key
		/// that appears twice in one incoming map keeps only its last value.
		/// </summary>
		private Dictionary<string, Hero> _heroes;

		private List<HeroLevel> _heroLevels;

		private List<Region> _regions;

		private Dictionary<string, Quest> _quests;

		private Dictionary<string, Subwave> _subwaves;

		private Dictionary<string, Wave> _waves;

		private Dictionary<string, Enemy> _enemies;

		private Dictionary<string, UpgradeDefinition> _upgradeDefinitions;

		private Dictionary<string, CommonString> _commonStrings;

		private List<CommonDialog> _commonDialogs;

		private List<QuestDialog> _questDialogs;

		private Dictionary<string, QuestString> _questStrings;

		private List<LotFreeHero> _lotFreeHeroes;

		private Dictionary<string, Range> _ranges;

		private Dictionary<string, Achievement> _achievements;

		private Dictionary<string, ApCost> _apCosts;

		private Dictionary<string, HeroProgression> _heroProgressions;

		private Dictionary<string, AffinityAttackFactor> _affinityAttackFactors;

		private Dictionary<string, Princess> _princesses;

		private Dictionary<string, HeroSound> _heroSounds;

		private Dictionary<string, PrincessSound> _princessesSounds;

		private Dictionary<string, EnemySound> _enemySounds;

		private Dictionary<string, Item> _items;

		private Dictionary<string, ItemPack> _itemPacks;

		private Dictionary<string, Trophy> _trophies;

		private Dictionary<string, Spell> _spells;

		private Dictionary<string, HeroUpgradeDataModel> _heroUpgrades;

		private Dictionary<string, Reward> _rewards;

		private Dictionary<string, SkillDataModel> _skills;

		private Dictionary<string, GameSoundDefinition> _gameSoundDefinitions;

		private Dictionary<string, Rarity> _rarities;

		private Dictionary<string, InteractiveObject> _interactiveObjects;

		private Dictionary<string, Stat> _stats;

		private Dictionary<string, HeroStatUpgrade> _heroesStatsUpgrades;

		private Dictionary<string, Speed> _speeds;

		private Dictionary<string, NPC> _NPCs;

		private Dictionary<string, NPCEnemy> _NPCEnemies;

		private Dictionary<string, FreeGachaPack> _freeGachaPacks;

		/// <summary>
		/// The only table keyed by int. Read takes its keys with ReadI32 and Write declares
		/// TType.I32 as the key type, so both sides must change together if the key type ever
		/// changes.
		/// </summary>
		private Dictionary<int, AssetBundleDataModel> _assetBundles;

		private Dictionary<string, AssetBundleDefinitionList> _assetBundleDefinitions;

		private Dictionary<string, skillStatus> _statuses;

		private Dictionary<string, Map> _maps;

		private Dictionary<string, TileSetHash> _tileSetHashs;

		private Dictionary<string, UserLevel> _userLevels;

		private Dictionary<string, Role> _roles;

		private Dictionary<string, AssetBundleHashGroup> _assetBundleHashGroups;

		private Dictionary<string, Gift> _gifts;

		private Dictionary<string, ParticleAsset> _particlesAssets;

		private Dictionary<string, EntityParticles> _entityParticles;

		private Dictionary<string, Comic> _comics;

		private Dictionary<string, HintDataModel> _hints;

		/// <summary>
		/// The second list near the end of the field set; like the other lists it is written as
		/// TType.List of TType.Struct, with no key per element.
		/// </summary>
		private List<GachaMenuItem> _gachaMenu;

		private Dictionary<string, DailyGachaPack> _dailyGachaPacks;

		/// <summary>
		/// Public flags consulted by Write. A fresh object has every flag false, because bool
		/// fields of a struct default to false. Since the struct is a public mutable field, a
		/// caller can clear one flag to keep a field out of Write without touching its value.
		/// </summary>
		public Isset __isset;
		/// <summary>
		/// One bool per collection property, named after its wire field; ConfigDM has no flag
		/// because it is always written and its presence on Read is tracked by a local variable
		/// instead.
		/// </summary>
		[Serializable]
		public struct Isset {
			public bool affinities;
			public bool codeRewards;
			public bool defaultUser;
			public bool gameParameters;
			public bool heroes;
			public bool heroLevels;
			public bool regions;
			public bool quests;
			public bool subwaves;
			public bool waves;
			public bool enemies;
			public bool upgradeDefinitions;
			public bool commonStrings;
			public bool commonDialogs;
			public bool questDialogs;
			public bool questStrings;
			public bool lotFreeHeroes;
			public bool ranges;
			public bool achievements;
			public bool apCosts;
			public bool heroProgressions;
			public bool affinityAttackFactors;
			public bool princesses;
			public bool heroSounds;
			public bool princessesSounds;
			public bool enemySounds;
			public bool items;
			public bool itemPacks;
			public bool trophies;
			public bool spells;
			public bool heroUpgrades;
			public bool rewards;
			public bool skills;
			public bool gameSoundDefinitions;
			public bool rarities;
			public bool interactiveObjects;
			public bool stats;
			public bool heroesStatsUpgrades;
			public bool speeds;
			/// <summary>
			/// Flag names follow the wire field names exactly, so NPCs and NPCEnemies keep their
			/// upper-case spelling while the other flags are camel case.
			/// </summary>
			public bool NPCs;
			public bool NPCEnemies;
			public bool freeGachaPacks;
			/// <summary>
			/// Raised by the AssetBundles setter; Write tests it together with a null check before
			/// emitting the int-keyed map as field 44.
			/// </summary>
			public bool assetBundles;
			public bool assetBundleDefinitions;
			public bool statuses;
			public bool maps;
			public bool tileSetHashs;
			public bool userLevels;
			public bool roles;
			public bool assetBundleHashGroups;
			public bool gifts;
			public bool particlesAssets;
			public bool entityParticles;
			public bool comics;
			public bool hints;
			public bool gachaMenu;
			public bool dailyGachaPacks;
		}

		/// <summary>
		/// Leaves ConfigDM null and every flag false. Read fills ConfigDM, but ConfigDM must be
		/// assigned before Write is called, because Write calls ConfigDM.Write unconditionally.
		/// </summary>
		public DataModel() {
		}

		/// <summary>
		/// Chains to the parameterless constructor and sets only the required ConfigDM, so a Write
		/// straight after construction emits field 1 followed by the stop marker and nothing else.
		/// </summary>
		public DataModel(ConfigDataModel configDM) : this() {
			this.ConfigDM = configDM;
		}


		public void PostProcess()
		{

		}

		/// <summary>
		/// Replaces the shared instance by reference; passing null clears it, and any caller that
		/// earlier copied the old reference keeps using the old object.
		/// </summary>
		public static void SetCurrent(DataModel dataModel)
		{
			current = dataModel;
		}


		/// <summary>
		/// Field 1 on the wire, a struct and the one required member. It is a plain auto-property
		/// with no isset tracking, and Read throws TProtocolException if the stream never supplies
		/// it.
		/// </summary>
		public ConfigDataModel ConfigDM {get;set;}

		/// <summary>
		/// Field 2, a map from string to struct. The getter returns the live dictionary, so callers
		/// can edit its entries without raising any flag. The setter raises the flag even for null,
		/// but Write also requires a non-null value, so null is never written.
		/// </summary>
		public Dictionary<string, Affinity> Affinities {
			get {
				return this._affinities;
			}
			set {
				this.__isset.affinities = true;
				this._affinities = value;
			}
		}

		/// <summary>
		/// Field 3, a list of structs. Assigning a new list raises the flag, while adding to the
		/// existing list leaves the flag as it already was.
		/// </summary>
		public List<CodeReward> CodeRewards {
			get {
				return this._codeRewards;
			}
			set {
				this.__isset.codeRewards = true;
				this._codeRewards = value;
			}
		}

		/// <summary>
		/// Field 4, a list of structs; it follows the same set-and-flag pattern as the other
		/// properties, and its own name matches its element type.
		/// </summary>
		public List<DefaultUser> DefaultUser {
			get {
				return this._defaultUser;
			}
			set {
				this.__isset.defaultUser = true;
				this._defaultUser = value;
			}
		}

		/// <summary>
		/// Field 5, map from string to struct; an empty dictionary is still written, as a map
		/// header with count 0.
		/// </summary>
		public Dictionary<string, GameParameter> GameParameters {
			get {
				return this._gameParameters;
			}
			set {
				this.__isset.gameParameters = true;
				this._gameParameters = value;
			}
		}

		/// <summary>
		/// Field 6, map from string to struct. Assigning a new dictionary replaces the whole table;
		/// entries from the previous one are not merged in.
		/// </summary>
		public Dictionary<string, Hero> Heroes {
			get {
				return this._heroes;
			}
			set {
				this.__isset.heroes = true;
				this._heroes = value;
			}
		}

		/// <summary>
		/// Field 7, a list of structs, written and read in index order.
		/// </summary>
		public List<HeroLevel> HeroLevels {
			get {
				return this._heroLevels;
			}
			set {
				this.__isset.heroLevels = true;
				this._heroLevels = value;
			}
		}

		/// <summary>
		/// Field 8, a list of structs.
		/// </summary>
		public List<Region> Regions {
			get {
				return this._regions;
			}
			set {
				this.__isset.regions = true;
				this._regions = value;
			}
		}

		/// <summary>
		/// Field 9, a map from string to struct.
		/// </summary>
		public Dictionary<string, Quest> Quests {
			get {
				return this._quests;
			}
			set {
				this.__isset.quests = true;
				this._quests = value;
			}
		}

		/// <summary>
		/// Field 10, a map from string to struct.
		/// </summary>
		public Dictionary<string, Subwave> Subwaves {
			get {
				return this._subwaves;
			}
			set {
				this.__isset.subwaves = true;
				this._subwaves = value;
			}
		}

		/// <summary>
		/// Field 11, a map from string to struct.
		/// </summary>
		public Dictionary<string, Wave> Waves {
			get {
				return this._waves;
			}
			set {
				this.__isset.waves = true;
				this._waves = value;
			}
		}

		/// <summary>
		/// Field 12, a map from string to struct.
		/// </summary>
		public Dictionary<string, Enemy> Enemies {
			get {
				return this._enemies;
			}
			set {
				this.__isset.enemies = true;
				this._enemies = value;
			}
		}

		/// <summary>
		/// Field 13, a map from string to struct.
		/// </summary>
		public Dictionary<string, UpgradeDefinition> UpgradeDefinitions {
			get {
				return this._upgradeDefinitions;
			}
			set {
				this.__isset.upgradeDefinitions = true;
				this._upgradeDefinitions = value;
			}
		}

		/// <summary>
		/// Field 14, a map from string to struct.
		/// </summary>
		public Dictionary<string, CommonString> CommonStrings {
			get {
				return this._commonStrings;
			}
			set {
				this.__isset.commonStrings = true;
				this._commonStrings = value;
			}
		}

		/// <summary>
		/// Field 15, a list of structs.
		/// </summary>
		public List<CommonDialog> CommonDialogs {
			get {
				return this._commonDialogs;
			}
			set {
				this.__isset.commonDialogs = true;
				this._commonDialogs = value;
			}
		}

		/// <summary>
		/// Field 16, a list of structs.
		/// </summary>
		public List<QuestDialog> QuestDialogs {
			get {
				return this._questDialogs;
			}
			set {
				this.__isset.questDialogs = true;
				this._questDialogs = value;
			}
		}

		/// <summary>
		/// Field 17, a map from string to struct.
		/// </summary>
		public Dictionary<string, QuestString> QuestStrings {
			get {
				return this._questStrings;
			}
			set {
				this.__isset.questStrings = true;
				this._questStrings = value;
			}
		}

		/// <summary>
		/// Field 18, a list of structs.
		/// </summary>
		public List<LotFreeHero> LotFreeHeroes {
			get {
				return this._lotFreeHeroes;
			}
			set {
				this.__isset.lotFreeHeroes = true;
				this._lotFreeHeroes = value;
			}
		}

		/// <summary>
		/// Field 19, a map from string to struct; the element type named Range is the one visible
		/// to this file, resolved through its using directives.
		/// </summary>
		public Dictionary<string, Range> Ranges {
			get {
				return this._ranges;
			}
			set {
				this.__isset.ranges = true;
				this._ranges = value;
			}
		}

		/// <summary>
		/// Field 20, a map from string to struct.
		/// </summary>
		public Dictionary<string, Achievement> Achievements {
			get {
				return this._achievements;
			}
			set {
				this.__isset.achievements = true;
				this._achievements = value;
			}
		}

		/// <summary>
		/// Field 21, a map from string to struct.
		/// </summary>
		public Dictionary<string, ApCost> ApCosts {
			get {
				return this._apCosts;
			}
			set {
				this.__isset.apCosts = true;
				this._apCosts = value;
			}
		}

		/// <summary>
		/// Field 22, a map from string to struct.
		/// </summary>
		public Dictionary<string, HeroProgression> HeroProgressions {
			get {
				return this._heroProgressions;
			}
			set {
				this.__isset.heroProgressions = true;
				this._heroProgressions = value;
			}
		}

		/// <summary>
		/// Field 23, a map from string to struct.
		/// </summary>
		public Dictionary<string, AffinityAttackFactor> AffinityAttackFactors {
			get {
				return this._affinityAttackFactors;
			}
			set {
				this.__isset.affinityAttackFactors = true;
				this._affinityAttackFactors = value;
			}
		}

		/// <summary>
		/// Field 24, a map from string to struct.
		/// </summary>
		public Dictionary<string, Princess> Princesses {
			get {
				return this._princesses;
			}
			set {
				this.__isset.princesses = true;
				this._princesses = value;
			}
		}

		/// <summary>
		/// Field 25, a map from string to struct.
		/// </summary>
		public Dictionary<string, HeroSound> HeroSounds {
			get {
				return this._heroSounds;
			}
			set {
				this.__isset.heroSounds = true;
				this._heroSounds = value;
			}
		}

		/// <summary>
		/// Field 26, a map from string to struct; its wire name is princessesSounds, matching the
		/// flag name.
		/// </summary>
		public Dictionary<string, PrincessSound> PrincessesSounds {
			get {
				return this._princessesSounds;
			}
			set {
				this.__isset.princessesSounds = true;
				this._princessesSounds = value;
			}
		}

		/// <summary>
		/// Field 27, a map from string to struct.
		/// </summary>
		public Dictionary<string, EnemySound> EnemySounds {
			get {
				return this._enemySounds;
			}
			set {
				this.__isset.enemySounds = true;
				this._enemySounds = value;
			}
		}

		/// <summary>
		/// Field 28, a map from string to struct.
		/// </summary>
		public Dictionary<string, Item> Items {
			get {
				return this._items;
			}
			set {
				this.__isset.items = true;
				this._items = value;
			}
		}

		/// <summary>
		/// Field 29, a map from string to struct.
		/// </summary>
		public Dictionary<string, ItemPack> ItemPacks {
			get {
				return this._itemPacks;
			}
			set {
				this.__isset.itemPacks = true;
				this._itemPacks = value;
			}
		}

		/// <summary>
		/// Field 30, a map from string to struct.
		/// </summary>
		public Dictionary<string, Trophy> Trophies {
			get {
				return this._trophies;
			}
			set {
				this.__isset.trophies = true;
				this._trophies = value;
			}
		}

		/// <summary>
		/// Field 31, a map from string to struct.
		/// </summary>
		public Dictionary<string, Spell> Spells {
			get {
				return this._spells;
			}
			set {
				this.__isset.spells = true;
				this._spells = value;
			}
		}

		/// <summary>
		/// Field 32, a map from string to struct.
		/// </summary>
		public Dictionary<string, HeroUpgradeDataModel> HeroUpgrades {
			get {
				return this._heroUpgrades;
			}
			set {
				this.__isset.heroUpgrades = true;
				this._heroUpgrades = value;
			}
		}

		/// <summary>
		/// Field 33, a map from string to struct.
		/// </summary>
		public Dictionary<string, Reward> Rewards {
			get {
				return this._rewards;
			}
			set {
				this.__isset.rewards = true;
				this._rewards = value;
			}
		}

		/// <summary>
		/// Field 34, a map from string to struct.
		/// </summary>
		public Dictionary<string, SkillDataModel> Skills {
			get {
				return this._skills;
			}
			set {
				this.__isset.skills = true;
				this._skills = value;
			}
		}

		/// <summary>
		/// Field 35, a map from string to struct.
		/// </summary>
		public Dictionary<string, GameSoundDefinition> GameSoundDefinitions {
			get {
				return this._gameSoundDefinitions;
			}
			set {
				this.__isset.gameSoundDefinitions = true;
				this._gameSoundDefinitions = value;
			}
		}

		/// <summary>
		/// Field 36, a map from string to struct.
		/// </summary>
		public Dictionary<string, Rarity> Rarities {
			get {
				return this._rarities;
			}
			set {
				this.__isset.rarities = true;
				this._rarities = value;
			}
		}

		/// <summary>
		/// Field 37, a map from string to struct.
		/// </summary>
		public Dictionary<string, InteractiveObject> InteractiveObjects {
			get {
				return this._interactiveObjects;
			}
			set {
				this.__isset.interactiveObjects = true;
				this._interactiveObjects = value;
			}
		}

		/// <summary>
		/// Field 38, a map from string to struct.
		/// </summary>
		public Dictionary<string, Stat> Stats {
			get {
				return this._stats;
			}
			set {
				this.__isset.stats = true;
				this._stats = value;
			}
		}

		/// <summary>
		/// Field 39, a map from string to struct; the property and flag use the plural
		/// heroesStatsUpgrades, while the element type is HeroStatUpgrade.
		/// </summary>
		public Dictionary<string, HeroStatUpgrade> HeroesStatsUpgrades {
			get {
				return this._heroesStatsUpgrades;
			}
			set {
				this.__isset.heroesStatsUpgrades = true;
				this._heroesStatsUpgrades = value;
			}
		}

		/// <summary>
		/// Field 40, a map from string to struct.
		/// </summary>
		public Dictionary<string, Speed> Speeds {
			get {
				return this._speeds;
			}
			set {
				this.__isset.speeds = true;
				this._speeds = value;
			}
		}

		/// <summary>
		/// Field 41, a map from string to struct.
		/// </summary>
		public Dictionary<string, NPC> NPCs {
			get {
				return this._NPCs;
			}
			set {
				this.__isset.NPCs = true;
				this._NPCs = value;
			}
		}

		/// <summary>
		/// Field 42, a map from string to struct.
		/// </summary>
		public Dictionary<string, NPCEnemy> NPCEnemies {
			get {
				return this._NPCEnemies;
			}
			set {
				this.__isset.NPCEnemies = true;
				this._NPCEnemies = value;
			}
		}

		/// <summary>
		/// Field 43, a map from string to struct.
		/// </summary>
		public Dictionary<string, FreeGachaPack> FreeGachaPacks {
			get {
				return this._freeGachaPacks;
			}
			set {
				this.__isset.freeGachaPacks = true;
				this._freeGachaPacks = value;
			}
		}

		/// <summary>
		/// Field 44, a map from i32 to struct; unlike every other table, its keys are numbers, so
		/// lookups must use int values.
		/// </summary>
		public Dictionary<int, AssetBundleDataModel> AssetBundles {
			get {
				return this._assetBundles;
			}
			set {
				this.__isset.assetBundles = true;
				this._assetBundles = value;
			}
		}

		/// <summary>
		/// Field 45, a map from string to struct.
		/// </summary>
		public Dictionary<string, AssetBundleDefinitionList> AssetBundleDefinitions {
			get {
				return this._assetBundleDefinitions;
			}
			set {
				this.__isset.assetBundleDefinitions = true;
				this._assetBundleDefinitions = value;
			}
		}

		/// <summary>
		/// Field 46, a map from string to struct, holding skillStatus values.
		/// </summary>
		public Dictionary<string, skillStatus> Statuses {
			get {
				return this._statuses;
			}
			set {
				this.__isset.statuses = true;
				this._statuses = value;
			}
		}

		/// <summary>
		/// Field 47, a map from string to struct.
		/// </summary>
		public Dictionary<string, Map> Maps {
			get {
				return this._maps;
			}
			set {
				this.__isset.maps = true;
				this._maps = value;
			}
		}

		/// <summary>
		/// Field 48, a map from string to struct.
		/// </summary>
		public Dictionary<string, TileSetHash> TileSetHashs {
			get {
				return this._tileSetHashs;
			}
			set {
				this.__isset.tileSetHashs = true;
				this._tileSetHashs = value;
			}
		}

		/// <summary>
		/// Field 49, a map from string to struct.
		/// </summary>
		public Dictionary<string, UserLevel> UserLevels {
			get {
				return this._userLevels;
			}
			set {
				this.__isset.userLevels = true;
				this._userLevels = value;
			}
		}

		/// <summary>
		/// Field 50, a map from string to struct.
		/// </summary>
		public Dictionary<string, Role> Roles {
			get {
				return this._roles;
			}
			set {
				this.__isset.roles = true;
				this._roles = value;
			}
		}

		/// <summary>
		/// Field 51, a map from string to struct.
		/// </summary>
		public Dictionary<string, AssetBundleHashGroup> AssetBundleHashGroups {
			get {
				return this._assetBundleHashGroups;
			}
			set {
				this.__isset.assetBundleHashGroups = true;
				this._assetBundleHashGroups = value;
			}
		}

		/// <summary>
		/// Field 52, a map from string to struct.
		/// </summary>
		public Dictionary<string, Gift> Gifts {
			get {
				return this._gifts;
			}
			set {
				this.__isset.gifts = true;
				this._gifts = value;
			}
		}

		/// <summary>
		/// Field 53, a map from string to struct.
		/// </summary>
		public Dictionary<string, ParticleAsset> ParticlesAssets {
			get {
				return this._particlesAssets;
			}
			set {
				this.__isset.particlesAssets = true;
				this._particlesAssets = value;
			}
		}

		/// <summary>
		/// Field 54, a map from string to struct; the property shares its name with its element
		/// type EntityParticles, and the type still resolves in new EntityParticles() inside Read.
		/// </summary>
		public Dictionary<string, EntityParticles> EntityParticles {
			get {
				return this._entityParticles;
			}
			set {
				this.__isset.entityParticles = true;
				this._entityParticles = value;
			}
		}

		/// <summary>
		/// Field 55, a map from string to struct.
		/// </summary>
		public Dictionary<string, Comic> Comics {
			get {
				return this._comics;
			}
			set {
				this.__isset.comics = true;
				this._comics = value;
			}
		}

		/// <summary>
		/// Field 56, a map from string to struct.
		/// </summary>
		public Dictionary<string, HintDataModel> Hints {
			get {
				return this._hints;
			}
			set {
				this.__isset.hints = true;
				this._hints = value;
			}
		}

		/// <summary>
		/// Field 57, a list of structs.
		/// </summary>
		public List<GachaMenuItem> GachaMenu {
			get {
				return this._gachaMenu;
			}
			set {
				this.__isset.gachaMenu = true;
				this._gachaMenu = value;
			}
		}

		/// <summary>
		/// Field 58, the highest ID, a map from string to struct; a new field would take the next
		/// free ID, with a case in Read and a block in Write.
		/// </summary>
		public Dictionary<string, DailyGachaPack> DailyGachaPacks {
			get {
				return this._dailyGachaPacks;
			}
			set {
				this.__isset.dailyGachaPacks = true;
				this._dailyGachaPacks = value;
			}
		}

		/// <summary>
		/// Fills this object from one Thrift struct on the protocol. It loops until the stop marker
		/// and dispatches on field ID, so fields may arrive in any order. An ID it does not know,
		/// or a known ID with an unexpected wire type, is skipped. Properties whose fields are
		/// absent keep their current values, so reading into a used object merges rather than
		/// resets. Example: a stream with field 1, field 6 holding two entries, an unknown field
		/// 99, then stop yields ConfigDM, a two-entry Heroes with its flag raised, and everything
		/// else untouched.
		/// </summary>
		public void Read(TProtocol iprot)
		{
			// Tracks whether field 1 arrived with the struct type; only this field is required,
			// and the check is made after the loop has consumed the whole struct.
			bool isset_configDM = false;
			TField field;
			// Opens the struct; it must be paired with the ReadStructEnd after the loop so the
			// protocol stays positioned for whatever follows.
			iprot.ReadStructBegin();
			while (true)
			{
				// Each field header gives an ID and a wire type; the name is not used for
				// dispatch, so renaming a property does not affect reading.
				field = iprot.ReadFieldBegin();
				// The stop marker ends the struct; no ReadFieldEnd is called for it, matching the
				// way Write ends with WriteFieldStop.
				if (field.Type == TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					// ID 1: a fresh ConfigDataModel replaces any previous one and reads itself;
					// only a struct type counts, so a mismatched type is skipped and leaves the
					// required flag false.
					case 1:
						if (field.Type == TType.Struct) {
							this.ConfigDM = new ConfigDataModel();
							this.ConfigDM.Read(iprot);
							isset_configDM = true;
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 2: builds a new Affinities dictionary and assigns it through the property
					// first, so the flag is raised even when the incoming map is empty or a later
					// element fails to read.
					case 2:
						if (field.Type == TType.Map) {
							{
								this.Affinities = new Dictionary<string, Affinity>();
								// The map header supplies the entry count. The loop reads keys as
								// strings and values as structs regardless of the header's
								// declared types, so a writer must send exactly that shape.
								TMap _map15 = iprot.ReadMapBegin();
								// Reads exactly Count pairs; a count of 0 leaves an empty
								// dictionary, which is still flagged and so is written back as an
								// empty map.
								for( int _i16 = 0; _i16 < _map15.Count; ++_i16)
								{
									string _key17;
									Affinity _val18;
									// Key and value are consumed strictly in that order, because
									// each pair is laid out key first on the wire.
									_key17 = iprot.ReadString();
									_val18 = new Affinity();
									_val18.Read (iprot);
									// Indexer assignment rather than Add, so a repeated key
									// overwrites instead of throwing: incoming keys a, b, a with
									// count 3 produce a dictionary of Count 2 holding the second
									// value for a.
									this.Affinities[_key17] = _val18;
								}
								// Closes the map so the protocol can finish the field; every map
								// and list case pairs its Begin with an End in the same way.
								iprot.ReadMapEnd();
							}
						} else { 
							// A field with the right ID but the wrong type is consumed by Skip so
							// the next field header can be read; the property and its flag stay as
							// they were.
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 3: a list of CodeReward. Elements are appended in order, and duplicates
					// are kept, since a List does no key check.
					case 3:
						if (field.Type == TType.List) {
							{
								this.CodeRewards = new List<CodeReward>();
								TList _list19 = iprot.ReadListBegin();
								for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
								{
									CodeReward _elem21;
									_elem21 = new CodeReward();
									_elem21 = new CodeReward();
									// Each element reads its own nested struct from the same
									// protocol, so elements must be read one after another in
									// stream order.
									_elem21.Read (iprot);
									// Add preserves position, so index 0 here is the first element
									// sent.
									this.CodeRewards.Add(_elem21);
								}
								// Ends the list after exactly the header's Count elements; a count
								// of 0 leaves an empty, flagged list.
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 4: a list of DefaultUser, read the same way as the other lists.
					case 4:
						if (field.Type == TType.List) {
							{
								this.DefaultUser = new List<DefaultUser>();
								TList _list22 = iprot.ReadListBegin();
								for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
								{
									DefaultUser _elem24;
									_elem24 = new DefaultUser();
									_elem24 = new DefaultUser();
									_elem24.Read (iprot);
									this.DefaultUser.Add(_elem24);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 5: fills GameParameters as string-keyed structs; later duplicate keys
					// win.
					case 5:
						if (field.Type == TType.Map) {
							{
								this.GameParameters = new Dictionary<string, GameParameter>();
								TMap _map25 = iprot.ReadMapBegin();
								for( int _i26 = 0; _i26 < _map25.Count; ++_i26)
								{
									string _key27;
									GameParameter _val28;
									_key27 = iprot.ReadString();
									_val28 = new GameParameter();
									_val28.Read (iprot);
									this.GameParameters[_key27] = _val28;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 6: fills Heroes; a field 6 sent with a list type is skipped, leaving
					// Heroes null on a fresh object.
					case 6:
						if (field.Type == TType.Map) {
							{
								this.Heroes = new Dictionary<string, Hero>();
								TMap _map29 = iprot.ReadMapBegin();
								for( int _i30 = 0; _i30 < _map29.Count; ++_i30)
								{
									string _key31;
									Hero _val32;
									_key31 = iprot.ReadString();
									_val32 = new Hero();
									_val32.Read (iprot);
									this.Heroes[_key31] = _val32;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 7: a list of HeroLevel, appended in wire order.
					case 7:
						if (field.Type == TType.List) {
							{
								this.HeroLevels = new List<HeroLevel>();
								TList _list33 = iprot.ReadListBegin();
								for( int _i34 = 0; _i34 < _list33.Count; ++_i34)
								{
									HeroLevel _elem35;
									_elem35 = new HeroLevel();
									_elem35 = new HeroLevel();
									_elem35.Read (iprot);
									this.HeroLevels.Add(_elem35);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 8: a list of Region, appended in wire order.
					case 8:
						if (field.Type == TType.List) {
							{
								this.Regions = new List<Region>();
								TList _list36 = iprot.ReadListBegin();
								for( int _i37 = 0; _i37 < _list36.Count; ++_i37)
								{
									Region _elem38;
									_elem38 = new Region();
									_elem38 = new Region();
									_elem38.Read (iprot);
									this.Regions.Add(_elem38);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 9: fills Quests by key.
					case 9:
						if (field.Type == TType.Map) {
							{
								this.Quests = new Dictionary<string, Quest>();
								TMap _map39 = iprot.ReadMapBegin();
								for( int _i40 = 0; _i40 < _map39.Count; ++_i40)
								{
									string _key41;
									Quest _val42;
									_key41 = iprot.ReadString();
									_val42 = new Quest();
									_val42.Read (iprot);
									this.Quests[_key41] = _val42;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 10: fills Subwaves by key.
					case 10:
						if (field.Type == TType.Map) {
							{
								this.Subwaves = new Dictionary<string, Subwave>();
								TMap _map43 = iprot.ReadMapBegin();
								for( int _i44 = 0; _i44 < _map43.Count; ++_i44)
								{
									string _key45;
									Subwave _val46;
									_key45 = iprot.ReadString();
									_val46 = new Subwave();
									_val46.Read (iprot);
									this.Subwaves[_key45] = _val46;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 11: fills Waves by key.
					case 11:
						if (field.Type == TType.Map) {
							{
								this.Waves = new Dictionary<string, Wave>();
								TMap _map47 = iprot.ReadMapBegin();
								for( int _i48 = 0; _i48 < _map47.Count; ++_i48)
								{
									string _key49;
									Wave _val50;
									_key49 = iprot.ReadString();
									_val50 = new Wave();
									_val50.Read (iprot);
									this.Waves[_key49] = _val50;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 12: fills Enemies by key.
					case 12:
						if (field.Type == TType.Map) {
							{
								this.Enemies = new Dictionary<string, Enemy>();
								TMap _map51 = iprot.ReadMapBegin();
								for( int _i52 = 0; _i52 < _map51.Count; ++_i52)
								{
									string _key53;
									Enemy _val54;
									_key53 = iprot.ReadString();
									_val54 = new Enemy();
									_val54.Read (iprot);
									this.Enemies[_key53] = _val54;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 13: fills UpgradeDefinitions by key.
					case 13:
						if (field.Type == TType.Map) {
							{
								this.UpgradeDefinitions = new Dictionary<string, UpgradeDefinition>();
								TMap _map55 = iprot.ReadMapBegin();
								for( int _i56 = 0; _i56 < _map55.Count; ++_i56)
								{
									string _key57;
									UpgradeDefinition _val58;
									_key57 = iprot.ReadString();
									_val58 = new UpgradeDefinition();
									_val58.Read (iprot);
									this.UpgradeDefinitions[_key57] = _val58;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 14: fills CommonStrings by key.
					case 14:
						if (field.Type == TType.Map) {
							{
								this.CommonStrings = new Dictionary<string, CommonString>();
								TMap _map59 = iprot.ReadMapBegin();
								for( int _i60 = 0; _i60 < _map59.Count; ++_i60)
								{
									string _key61;
									CommonString _val62;
									_key61 = iprot.ReadString();
									_val62 = new CommonString();
									_val62.Read (iprot);
									this.CommonStrings[_key61] = _val62;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 15: a list of CommonDialog, in wire order.
					case 15:
						if (field.Type == TType.List) {
							{
								this.CommonDialogs = new List<CommonDialog>();
								TList _list63 = iprot.ReadListBegin();
								for( int _i64 = 0; _i64 < _list63.Count; ++_i64)
								{
									CommonDialog _elem65;
									_elem65 = new CommonDialog();
									_elem65 = new CommonDialog();
									_elem65.Read (iprot);
									this.CommonDialogs.Add(_elem65);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 16: a list of QuestDialog, in wire order.
					case 16:
						if (field.Type == TType.List) {
							{
								this.QuestDialogs = new List<QuestDialog>();
								TList _list66 = iprot.ReadListBegin();
								for( int _i67 = 0; _i67 < _list66.Count; ++_i67)
								{
									QuestDialog _elem68;
									_elem68 = new QuestDialog();
									_elem68 = new QuestDialog();
									_elem68.Read (iprot);
									this.QuestDialogs.Add(_elem68);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 17: fills QuestStrings by key.
					case 17:
						if (field.Type == TType.Map) {
							{
								this.QuestStrings = new Dictionary<string, QuestString>();
								TMap _map69 = iprot.ReadMapBegin();
								for( int _i70 = 0; _i70 < _map69.Count; ++_i70)
								{
									string _key71;
									QuestString _val72;
									_key71 = iprot.ReadString();
									_val72 = new QuestString();
									_val72.Read (iprot);
									this.QuestStrings[_key71] = _val72;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 18: a list of LotFreeHero, in wire order.
					case 18:
						if (field.Type == TType.List) {
							{
								this.LotFreeHeroes = new List<LotFreeHero>();
								TList _list73 = iprot.ReadListBegin();
								for( int _i74 = 0; _i74 < _list73.Count; ++_i74)
								{
									LotFreeHero _elem75;
									_elem75 = new LotFreeHero();
									_elem75 = new LotFreeHero();
									_elem75.Read (iprot);
									this.LotFreeHeroes.Add(_elem75);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 19: fills Ranges by key.
					case 19:
						if (field.Type == TType.Map) {
							{
								this.Ranges = new Dictionary<string, Range>();
								TMap _map76 = iprot.ReadMapBegin();
								for( int _i77 = 0; _i77 < _map76.Count; ++_i77)
								{
									string _key78;
									Range _val79;
									_key78 = iprot.ReadString();
									_val79 = new Range();
									_val79.Read (iprot);
									this.Ranges[_key78] = _val79;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 20: fills Achievements by key.
					case 20:
						if (field.Type == TType.Map) {
							{
								this.Achievements = new Dictionary<string, Achievement>();
								TMap _map80 = iprot.ReadMapBegin();
								for( int _i81 = 0; _i81 < _map80.Count; ++_i81)
								{
									string _key82;
									Achievement _val83;
									_key82 = iprot.ReadString();
									_val83 = new Achievement();
									_val83.Read (iprot);
									this.Achievements[_key82] = _val83;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 21: fills ApCosts by key.
					case 21:
						if (field.Type == TType.Map) {
							{
								this.ApCosts = new Dictionary<string, ApCost>();
								TMap _map84 = iprot.ReadMapBegin();
								for( int _i85 = 0; _i85 < _map84.Count; ++_i85)
								{
									string _key86;
									ApCost _val87;
									_key86 = iprot.ReadString();
									_val87 = new ApCost();
									_val87.Read (iprot);
									this.ApCosts[_key86] = _val87;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 22: fills HeroProgressions by key.
					case 22:
						if (field.Type == TType.Map) {
							{
								this.HeroProgressions = new Dictionary<string, HeroProgression>();
								TMap _map88 = iprot.ReadMapBegin();
								for( int _i89 = 0; _i89 < _map88.Count; ++_i89)
								{
									string _key90;
									HeroProgression _val91;
									_key90 = iprot.ReadString();
									_val91 = new HeroProgression();
									_val91.Read (iprot);
									this.HeroProgressions[_key90] = _val91;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 23: fills AffinityAttackFactors by key.
					case 23:
						if (field.Type == TType.Map) {
							{
								this.AffinityAttackFactors = new Dictionary<string, AffinityAttackFactor>();
								TMap _map92 = iprot.ReadMapBegin();
								for( int _i93 = 0; _i93 < _map92.Count; ++_i93)
								{
									string _key94;
									AffinityAttackFactor _val95;
									_key94 = iprot.ReadString();
									_val95 = new AffinityAttackFactor();
									_val95.Read (iprot);
									this.AffinityAttackFactors[_key94] = _val95;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 24: fills Princesses by key.
					case 24:
						if (field.Type == TType.Map) {
							{
								this.Princesses = new Dictionary<string, Princess>();
								TMap _map96 = iprot.ReadMapBegin();
								for( int _i97 = 0; _i97 < _map96.Count; ++_i97)
								{
									string _key98;
									Princess _val99;
									_key98 = iprot.ReadString();
									_val99 = new Princess();
									_val99.Read (iprot);
									this.Princesses[_key98] = _val99;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 25: fills HeroSounds by key.
					case 25:
						if (field.Type == TType.Map) {
							{
								this.HeroSounds = new Dictionary<string, HeroSound>();
								TMap _map100 = iprot.ReadMapBegin();
								for( int _i101 = 0; _i101 < _map100.Count; ++_i101)
								{
									string _key102;
									HeroSound _val103;
									_key102 = iprot.ReadString();
									_val103 = new HeroSound();
									_val103.Read (iprot);
									this.HeroSounds[_key102] = _val103;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 26: fills PrincessesSounds by key.
					case 26:
						if (field.Type == TType.Map) {
							{
								this.PrincessesSounds = new Dictionary<string, PrincessSound>();
								TMap _map104 = iprot.ReadMapBegin();
								for( int _i105 = 0; _i105 < _map104.Count; ++_i105)
								{
									string _key106;
									PrincessSound _val107;
									_key106 = iprot.ReadString();
									_val107 = new PrincessSound();
									_val107.Read (iprot);
									this.PrincessesSounds[_key106] = _val107;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 27: fills EnemySounds by key.
					case 27:
						if (field.Type == TType.Map) {
							{
								this.EnemySounds = new Dictionary<string, EnemySound>();
								TMap _map108 = iprot.ReadMapBegin();
								for( int _i109 = 0; _i109 < _map108.Count; ++_i109)
								{
									string _key110;
									EnemySound _val111;
									_key110 = iprot.ReadString();
									_val111 = new EnemySound();
									_val111.Read (iprot);
									this.EnemySounds[_key110] = _val111;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 28: fills Items by key.
					case 28:
						if (field.Type == TType.Map) {
							{
								this.Items = new Dictionary<string, Item>();
								TMap _map112 = iprot.ReadMapBegin();
								for( int _i113 = 0; _i113 < _map112.Count; ++_i113)
								{
									string _key114;
									Item _val115;
									_key114 = iprot.ReadString();
									_val115 = new Item();
									_val115.Read (iprot);
									this.Items[_key114] = _val115;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 29: fills ItemPacks by key.
					case 29:
						if (field.Type == TType.Map) {
							{
								this.ItemPacks = new Dictionary<string, ItemPack>();
								TMap _map116 = iprot.ReadMapBegin();
								for( int _i117 = 0; _i117 < _map116.Count; ++_i117)
								{
									string _key118;
									ItemPack _val119;
									_key118 = iprot.ReadString();
									_val119 = new ItemPack();
									_val119.Read (iprot);
									this.ItemPacks[_key118] = _val119;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 30: fills Trophies by key.
					case 30:
						if (field.Type == TType.Map) {
							{
								this.Trophies = new Dictionary<string, Trophy>();
								TMap _map120 = iprot.ReadMapBegin();
								for( int _i121 = 0; _i121 < _map120.Count; ++_i121)
								{
									string _key122;
									Trophy _val123;
									_key122 = iprot.ReadString();
									_val123 = new Trophy();
									_val123.Read (iprot);
									this.Trophies[_key122] = _val123;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 31: fills Spells by key.
					case 31:
						if (field.Type == TType.Map) {
							{
								this.Spells = new Dictionary<string, Spell>();
								TMap _map124 = iprot.ReadMapBegin();
								for( int _i125 = 0; _i125 < _map124.Count; ++_i125)
								{
									string _key126;
									Spell _val127;
									_key126 = iprot.ReadString();
									_val127 = new Spell();
									_val127.Read (iprot);
									this.Spells[_key126] = _val127;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 32: fills HeroUpgrades by key.
					case 32:
						if (field.Type == TType.Map) {
							{
								this.HeroUpgrades = new Dictionary<string, HeroUpgradeDataModel>();
								TMap _map128 = iprot.ReadMapBegin();
								for( int _i129 = 0; _i129 < _map128.Count; ++_i129)
								{
									string _key130;
									HeroUpgradeDataModel _val131;
									_key130 = iprot.ReadString();
									_val131 = new HeroUpgradeDataModel();
									_val131.Read (iprot);
									this.HeroUpgrades[_key130] = _val131;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 33: fills Rewards by key.
					case 33:
						if (field.Type == TType.Map) {
							{
								this.Rewards = new Dictionary<string, Reward>();
								TMap _map132 = iprot.ReadMapBegin();
								for( int _i133 = 0; _i133 < _map132.Count; ++_i133)
								{
									string _key134;
									Reward _val135;
									_key134 = iprot.ReadString();
									_val135 = new Reward();
									_val135.Read (iprot);
									this.Rewards[_key134] = _val135;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 34: fills Skills by key.
					case 34:
						if (field.Type == TType.Map) {
							{
								this.Skills = new Dictionary<string, SkillDataModel>();
								TMap _map136 = iprot.ReadMapBegin();
								for( int _i137 = 0; _i137 < _map136.Count; ++_i137)
								{
									string _key138;
									SkillDataModel _val139;
									_key138 = iprot.ReadString();
									_val139 = new SkillDataModel();
									_val139.Read (iprot);
									this.Skills[_key138] = _val139;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 35: fills GameSoundDefinitions by key.
					case 35:
						if (field.Type == TType.Map) {
							{
								this.GameSoundDefinitions = new Dictionary<string, GameSoundDefinition>();
								TMap _map140 = iprot.ReadMapBegin();
								for( int _i141 = 0; _i141 < _map140.Count; ++_i141)
								{
									string _key142;
									GameSoundDefinition _val143;
									_key142 = iprot.ReadString();
									_val143 = new GameSoundDefinition();
									_val143.Read (iprot);
									this.GameSoundDefinitions[_key142] = _val143;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 36: fills Rarities by key.
					case 36:
						if (field.Type == TType.Map) {
							{
								this.Rarities = new Dictionary<string, Rarity>();
								TMap _map144 = iprot.ReadMapBegin();
								for( int _i145 = 0; _i145 < _map144.Count; ++_i145)
								{
									string _key146;
									Rarity _val147;
									_key146 = iprot.ReadString();
									_val147 = new Rarity();
									_val147.Read (iprot);
									this.Rarities[_key146] = _val147;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 37: fills InteractiveObjects by key.
					case 37:
						if (field.Type == TType.Map) {
							{
								this.InteractiveObjects = new Dictionary<string, InteractiveObject>();
								TMap _map148 = iprot.ReadMapBegin();
								for( int _i149 = 0; _i149 < _map148.Count; ++_i149)
								{
									string _key150;
									InteractiveObject _val151;
									_key150 = iprot.ReadString();
									_val151 = new InteractiveObject();
									_val151.Read (iprot);
									this.InteractiveObjects[_key150] = _val151;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 38: fills Stats by key.
					case 38:
						if (field.Type == TType.Map) {
							{
								this.Stats = new Dictionary<string, Stat>();
								TMap _map152 = iprot.ReadMapBegin();
								for( int _i153 = 0; _i153 < _map152.Count; ++_i153)
								{
									string _key154;
									Stat _val155;
									_key154 = iprot.ReadString();
									_val155 = new Stat();
									_val155.Read (iprot);
									this.Stats[_key154] = _val155;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 39: fills HeroesStatsUpgrades by key.
					case 39:
						if (field.Type == TType.Map) {
							{
								this.HeroesStatsUpgrades = new Dictionary<string, HeroStatUpgrade>();
								TMap _map156 = iprot.ReadMapBegin();
								for( int _i157 = 0; _i157 < _map156.Count; ++_i157)
								{
									string _key158;
									HeroStatUpgrade _val159;
									_key158 = iprot.ReadString();
									_val159 = new HeroStatUpgrade();
									_val159.Read (iprot);
									this.HeroesStatsUpgrades[_key158] = _val159;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 40: fills Speeds by key.
					case 40:
						if (field.Type == TType.Map) {
							{
								this.Speeds = new Dictionary<string, Speed>();
								TMap _map160 = iprot.ReadMapBegin();
								for( int _i161 = 0; _i161 < _map160.Count; ++_i161)
								{
									string _key162;
									Speed _val163;
									_key162 = iprot.ReadString();
									_val163 = new Speed();
									_val163.Read (iprot);
									this.Speeds[_key162] = _val163;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 41: fills NPCs by key.
					case 41:
						if (field.Type == TType.Map) {
							{
								this.NPCs = new Dictionary<string, NPC>();
								TMap _map164 = iprot.ReadMapBegin();
								for( int _i165 = 0; _i165 < _map164.Count; ++_i165)
								{
									string _key166;
									NPC _val167;
									_key166 = iprot.ReadString();
									_val167 = new NPC();
									_val167.Read (iprot);
									this.NPCs[_key166] = _val167;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 42: fills NPCEnemies by key.
					case 42:
						if (field.Type == TType.Map) {
							{
								this.NPCEnemies = new Dictionary<string, NPCEnemy>();
								TMap _map168 = iprot.ReadMapBegin();
								for( int _i169 = 0; _i169 < _map168.Count; ++_i169)
								{
									string _key170;
									NPCEnemy _val171;
									_key170 = iprot.ReadString();
									_val171 = new NPCEnemy();
									_val171.Read (iprot);
									this.NPCEnemies[_key170] = _val171;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 43: fills FreeGachaPacks by key.
					case 43:
						if (field.Type == TType.Map) {
							{
								this.FreeGachaPacks = new Dictionary<string, FreeGachaPack>();
								TMap _map172 = iprot.ReadMapBegin();
								for( int _i173 = 0; _i173 < _map172.Count; ++_i173)
								{
									string _key174;
									FreeGachaPack _val175;
									_key174 = iprot.ReadString();
									_val175 = new FreeGachaPack();
									_val175.Read (iprot);
									this.FreeGachaPacks[_key174] = _val175;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 44: the one map whose keys are 32-bit integers; everything else matches
					// the string-keyed cases.
					case 44:
						if (field.Type == TType.Map) {
							{
								this.AssetBundles = new Dictionary<int, AssetBundleDataModel>();
								TMap _map176 = iprot.ReadMapBegin();
								for( int _i177 = 0; _i177 < _map176.Count; ++_i177)
								{
									int _key178;
									AssetBundleDataModel _val179;
									// ReadI32 instead of ReadString; Write mirrors this with
									// WriteI32, and a repeated number overwrites the earlier entry
									// just as a repeated string key does.
									_key178 = iprot.ReadI32();
									_val179 = new AssetBundleDataModel();
									_val179.Read (iprot);
									this.AssetBundles[_key178] = _val179;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 45: fills AssetBundleDefinitions by key.
					case 45:
						if (field.Type == TType.Map) {
							{
								this.AssetBundleDefinitions = new Dictionary<string, AssetBundleDefinitionList>();
								TMap _map180 = iprot.ReadMapBegin();
								for( int _i181 = 0; _i181 < _map180.Count; ++_i181)
								{
									string _key182;
									AssetBundleDefinitionList _val183;
									_key182 = iprot.ReadString();
									_val183 = new AssetBundleDefinitionList();
									_val183.Read (iprot);
									this.AssetBundleDefinitions[_key182] = _val183;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 46: fills Statuses with skillStatus values by key.
					case 46:
						if (field.Type == TType.Map) {
							{
								this.Statuses = new Dictionary<string, skillStatus>();
								TMap _map184 = iprot.ReadMapBegin();
								for( int _i185 = 0; _i185 < _map184.Count; ++_i185)
								{
									string _key186;
									skillStatus _val187;
									_key186 = iprot.ReadString();
									_val187 = new skillStatus();
									_val187.Read (iprot);
									this.Statuses[_key186] = _val187;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 47: fills Maps by key.
					case 47:
						if (field.Type == TType.Map) {
							{
								this.Maps = new Dictionary<string, Map>();
								TMap _map188 = iprot.ReadMapBegin();
								for( int _i189 = 0; _i189 < _map188.Count; ++_i189)
								{
									string _key190;
									Map _val191;
									_key190 = iprot.ReadString();
									_val191 = new Map();
									_val191.Read (iprot);
									this.Maps[_key190] = _val191;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 48: fills TileSetHashs by key.
					case 48:
						if (field.Type == TType.Map) {
							{
								this.TileSetHashs = new Dictionary<string, TileSetHash>();
								TMap _map192 = iprot.ReadMapBegin();
								for( int _i193 = 0; _i193 < _map192.Count; ++_i193)
								{
									string _key194;
									TileSetHash _val195;
									_key194 = iprot.ReadString();
									_val195 = new TileSetHash();
									_val195.Read (iprot);
									this.TileSetHashs[_key194] = _val195;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 49: fills UserLevels by key.
					case 49:
						if (field.Type == TType.Map) {
							{
								this.UserLevels = new Dictionary<string, UserLevel>();
								TMap _map196 = iprot.ReadMapBegin();
								for( int _i197 = 0; _i197 < _map196.Count; ++_i197)
								{
									string _key198;
									UserLevel _val199;
									_key198 = iprot.ReadString();
									_val199 = new UserLevel();
									_val199.Read (iprot);
									this.UserLevels[_key198] = _val199;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 50: fills Roles by key.
					case 50:
						if (field.Type == TType.Map) {
							{
								this.Roles = new Dictionary<string, Role>();
								TMap _map200 = iprot.ReadMapBegin();
								for( int _i201 = 0; _i201 < _map200.Count; ++_i201)
								{
									string _key202;
									Role _val203;
									_key202 = iprot.ReadString();
									_val203 = new Role();
									_val203.Read (iprot);
									this.Roles[_key202] = _val203;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 51: fills AssetBundleHashGroups by key.
					case 51:
						if (field.Type == TType.Map) {
							{
								this.AssetBundleHashGroups = new Dictionary<string, AssetBundleHashGroup>();
								TMap _map204 = iprot.ReadMapBegin();
								for( int _i205 = 0; _i205 < _map204.Count; ++_i205)
								{
									string _key206;
									AssetBundleHashGroup _val207;
									_key206 = iprot.ReadString();
									_val207 = new AssetBundleHashGroup();
									_val207.Read (iprot);
									this.AssetBundleHashGroups[_key206] = _val207;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 52: fills Gifts by key.
					case 52:
						if (field.Type == TType.Map) {
							{
								this.Gifts = new Dictionary<string, Gift>();
								TMap _map208 = iprot.ReadMapBegin();
								for( int _i209 = 0; _i209 < _map208.Count; ++_i209)
								{
									string _key210;
									Gift _val211;
									_key210 = iprot.ReadString();
									_val211 = new Gift();
									_val211.Read (iprot);
									this.Gifts[_key210] = _val211;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 53: fills ParticlesAssets by key.
					case 53:
						if (field.Type == TType.Map) {
							{
								this.ParticlesAssets = new Dictionary<string, ParticleAsset>();
								TMap _map212 = iprot.ReadMapBegin();
								for( int _i213 = 0; _i213 < _map212.Count; ++_i213)
								{
									string _key214;
									ParticleAsset _val215;
									_key214 = iprot.ReadString();
									_val215 = new ParticleAsset();
									_val215.Read (iprot);
									this.ParticlesAssets[_key214] = _val215;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 54: fills EntityParticles by key.
					case 54:
						if (field.Type == TType.Map) {
							{
								this.EntityParticles = new Dictionary<string, EntityParticles>();
								TMap _map216 = iprot.ReadMapBegin();
								for( int _i217 = 0; _i217 < _map216.Count; ++_i217)
								{
									string _key218;
									EntityParticles _val219;
									_key218 = iprot.ReadString();
									_val219 = new EntityParticles();
									_val219.Read (iprot);
									this.EntityParticles[_key218] = _val219;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 55: fills Comics by key.
					case 55:
						if (field.Type == TType.Map) {
							{
								this.Comics = new Dictionary<string, Comic>();
								TMap _map220 = iprot.ReadMapBegin();
								for( int _i221 = 0; _i221 < _map220.Count; ++_i221)
								{
									string _key222;
									Comic _val223;
									_key222 = iprot.ReadString();
									_val223 = new Comic();
									_val223.Read (iprot);
									this.Comics[_key222] = _val223;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 56: fills Hints by key.
					case 56:
						if (field.Type == TType.Map) {
							{
								this.Hints = new Dictionary<string, HintDataModel>();
								TMap _map224 = iprot.ReadMapBegin();
								for( int _i225 = 0; _i225 < _map224.Count; ++_i225)
								{
									string _key226;
									HintDataModel _val227;
									_key226 = iprot.ReadString();
									_val227 = new HintDataModel();
									_val227.Read (iprot);
									this.Hints[_key226] = _val227;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 57: a list of GachaMenuItem, in wire order; it is the last list-typed
					// field.
					case 57:
						if (field.Type == TType.List) {
							{
								this.GachaMenu = new List<GachaMenuItem>();
								TList _list228 = iprot.ReadListBegin();
								for( int _i229 = 0; _i229 < _list228.Count; ++_i229)
								{
									GachaMenuItem _elem230;
									_elem230 = new GachaMenuItem();
									_elem230 = new GachaMenuItem();
									_elem230.Read (iprot);
									this.GachaMenu.Add(_elem230);
								}
								iprot.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// ID 58: fills DailyGachaPacks by key; it is the highest ID this method
					// recognises.
					case 58:
						if (field.Type == TType.Map) {
							{
								this.DailyGachaPacks = new Dictionary<string, DailyGachaPack>();
								TMap _map231 = iprot.ReadMapBegin();
								for( int _i232 = 0; _i232 < _map231.Count; ++_i232)
								{
									string _key233;
									DailyGachaPack _val234;
									_key233 = iprot.ReadString();
									_val234 = new DailyGachaPack();
									_val234.Read (iprot);
									this.DailyGachaPacks[_key233] = _val234;
								}
								iprot.ReadMapEnd();
							}
						} else { 
							TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// IDs 0, above 58 or otherwise unlisted are consumed by Skip, so a stream
					// carrying extra fields still reads without error.
					default: 
						TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				// Closes every field, including skipped ones, before the next header is read.
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
			// Checked only after the whole struct has been consumed, so the protocol ends at the
			// struct boundary. Collections read before the throw stay assigned and flagged on this
			// object.
			if (!isset_configDM)
				throw new TProtocolException(TProtocolException.INVALID_DATA);
		}

		/// <summary>
		/// Writes this object as one Thrift struct: field 1 first, then each collection in
		/// ascending ID order that is both non-null and flagged, then the stop marker. Example: an
		/// object built with a ConfigDataModel and a three-entry Heroes emits field 1, then field 6
		/// with a string-to-struct map header of count 3 and three key/value pairs, then stop.
		/// </summary>
		public void Write(TProtocol oprot) {
			// The struct name is passed to the protocol; field IDs, not names, are what Read
			// dispatches on.
			TStruct struc = new TStruct("DataModel");
			oprot.WriteStructBegin(struc);
			// One TField is reused for every field; its name, type and ID are overwritten before
			// each WriteFieldBegin, so all three must be set in every block.
			TField field = new TField();
			field.Name = "configDM";
			field.Type = TType.Struct;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// Unconditional, so ConfigDM must be non-null here; this field is never omitted,
			// matching the requirement enforced at the end of Read.
			this.ConfigDM.Write(oprot);
			oprot.WriteFieldEnd();
			// Both tests are needed: the flag alone would try to write a null assigned through the
			// setter, and a non-null value alone would ignore a cleared flag.
			if (this.Affinities != null && __isset.affinities) {
				field.Name = "affinities";
				field.Type = TType.Map;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				{
					// The header's count comes from the dictionary itself, so it always equals the
					// number of pairs written below.
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Affinities.Count));
					// Keys come out in dictionary enumeration order, which Read does not depend on
					// because it rebuilds the table by key.
					foreach (string _iter235 in this.Affinities.Keys)
					{
						oprot.WriteString(_iter235);
						// Each value is looked up by key and writes itself immediately after its
						// key, giving the key-then-value layout that Read expects.
						this.Affinities[_iter235].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Lists are written as TType.List with struct elements, in list order, without keys.
			if (this.CodeRewards != null && __isset.codeRewards) {
				field.Name = "codeRewards";
				field.Type = TType.List;
				field.ID = 3;
				oprot.WriteFieldBegin(field);
				{
					// Element type and count go in the header first, so the reader knows how many
					// elements follow.
					oprot.WriteListBegin(new TList(TType.Struct, this.CodeRewards.Count));
					foreach (CodeReward _iter236 in this.CodeRewards)
					{
						// Each element writes its own nested struct, so an element that cannot
						// write itself stops the whole Write part-way through the list.
						_iter236.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Field 4 uses the property name DefaultUser to read the list, not the element type of
			// the same name.
			if (this.DefaultUser != null && __isset.defaultUser) {
				field.Name = "defaultUser";
				field.Type = TType.List;
				field.ID = 4;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, this.DefaultUser.Count));
					foreach (DefaultUser _iter237 in this.DefaultUser)
					{
						_iter237.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.GameParameters != null && __isset.gameParameters) {
				field.Name = "gameParameters";
				field.Type = TType.Map;
				field.ID = 5;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.GameParameters.Count));
					foreach (string _iter238 in this.GameParameters.Keys)
					{
						oprot.WriteString(_iter238);
						this.GameParameters[_iter238].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Field 6; with an empty Heroes this still writes the field, a map header with count
			// 0, and an immediate map end.
			if (this.Heroes != null && __isset.heroes) {
				field.Name = "heroes";
				field.Type = TType.Map;
				field.ID = 6;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Heroes.Count));
					foreach (string _iter239 in this.Heroes.Keys)
					{
						oprot.WriteString(_iter239);
						this.Heroes[_iter239].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.HeroLevels != null && __isset.heroLevels) {
				field.Name = "heroLevels";
				field.Type = TType.List;
				field.ID = 7;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, this.HeroLevels.Count));
					foreach (HeroLevel _iter240 in this.HeroLevels)
					{
						_iter240.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Regions != null && __isset.regions) {
				field.Name = "regions";
				field.Type = TType.List;
				field.ID = 8;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, this.Regions.Count));
					foreach (Region _iter241 in this.Regions)
					{
						_iter241.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Quests != null && __isset.quests) {
				field.Name = "quests";
				field.Type = TType.Map;
				field.ID = 9;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Quests.Count));
					foreach (string _iter242 in this.Quests.Keys)
					{
						oprot.WriteString(_iter242);
						this.Quests[_iter242].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Subwaves != null && __isset.subwaves) {
				field.Name = "subwaves";
				field.Type = TType.Map;
				field.ID = 10;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Subwaves.Count));
					foreach (string _iter243 in this.Subwaves.Keys)
					{
						oprot.WriteString(_iter243);
						this.Subwaves[_iter243].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Waves != null && __isset.waves) {
				field.Name = "waves";
				field.Type = TType.Map;
				field.ID = 11;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Waves.Count));
					foreach (string _iter244 in this.Waves.Keys)
					{
						oprot.WriteString(_iter244);
						this.Waves[_iter244].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Enemies != null && __isset.enemies) {
				field.Name = "enemies";
				field.Type = TType.Map;
				field.ID = 12;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Enemies.Count));
					foreach (string _iter245 in this.Enemies.Keys)
					{
						oprot.WriteString(_iter245);
						this.Enemies[_iter245].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.UpgradeDefinitions != null && __isset.upgradeDefinitions) {
				field.Name = "upgradeDefinitions";
				field.Type = TType.Map;
				field.ID = 13;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.UpgradeDefinitions.Count));
					foreach (string _iter246 in this.UpgradeDefinitions.Keys)
					{
						oprot.WriteString(_iter246);
						this.UpgradeDefinitions[_iter246].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.CommonStrings != null && __isset.commonStrings) {
				field.Name = "commonStrings";
				field.Type = TType.Map;
				field.ID = 14;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.CommonStrings.Count));
					foreach (string _iter247 in this.CommonStrings.Keys)
					{
						oprot.WriteString(_iter247);
						this.CommonStrings[_iter247].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.CommonDialogs != null && __isset.commonDialogs) {
				field.Name = "commonDialogs";
				field.Type = TType.List;
				field.ID = 15;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, this.CommonDialogs.Count));
					foreach (CommonDialog _iter248 in this.CommonDialogs)
					{
						_iter248.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.QuestDialogs != null && __isset.questDialogs) {
				field.Name = "questDialogs";
				field.Type = TType.List;
				field.ID = 16;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, this.QuestDialogs.Count));
					foreach (QuestDialog _iter249 in this.QuestDialogs)
					{
						_iter249.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.QuestStrings != null && __isset.questStrings) {
				field.Name = "questStrings";
				field.Type = TType.Map;
				field.ID = 17;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.QuestStrings.Count));
					foreach (string _iter250 in this.QuestStrings.Keys)
					{
						oprot.WriteString(_iter250);
						this.QuestStrings[_iter250].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.LotFreeHeroes != null && __isset.lotFreeHeroes) {
				field.Name = "lotFreeHeroes";
				field.Type = TType.List;
				field.ID = 18;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, this.LotFreeHeroes.Count));
					foreach (LotFreeHero _iter251 in this.LotFreeHeroes)
					{
						_iter251.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Ranges != null && __isset.ranges) {
				field.Name = "ranges";
				field.Type = TType.Map;
				field.ID = 19;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Ranges.Count));
					foreach (string _iter252 in this.Ranges.Keys)
					{
						oprot.WriteString(_iter252);
						this.Ranges[_iter252].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Achievements != null && __isset.achievements) {
				field.Name = "achievements";
				field.Type = TType.Map;
				field.ID = 20;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Achievements.Count));
					foreach (string _iter253 in this.Achievements.Keys)
					{
						oprot.WriteString(_iter253);
						this.Achievements[_iter253].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.ApCosts != null && __isset.apCosts) {
				field.Name = "apCosts";
				field.Type = TType.Map;
				field.ID = 21;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.ApCosts.Count));
					foreach (string _iter254 in this.ApCosts.Keys)
					{
						oprot.WriteString(_iter254);
						this.ApCosts[_iter254].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.HeroProgressions != null && __isset.heroProgressions) {
				field.Name = "heroProgressions";
				field.Type = TType.Map;
				field.ID = 22;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.HeroProgressions.Count));
					foreach (string _iter255 in this.HeroProgressions.Keys)
					{
						oprot.WriteString(_iter255);
						this.HeroProgressions[_iter255].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.AffinityAttackFactors != null && __isset.affinityAttackFactors) {
				field.Name = "affinityAttackFactors";
				field.Type = TType.Map;
				field.ID = 23;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.AffinityAttackFactors.Count));
					foreach (string _iter256 in this.AffinityAttackFactors.Keys)
					{
						oprot.WriteString(_iter256);
						this.AffinityAttackFactors[_iter256].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Princesses != null && __isset.princesses) {
				field.Name = "princesses";
				field.Type = TType.Map;
				field.ID = 24;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Princesses.Count));
					foreach (string _iter257 in this.Princesses.Keys)
					{
						oprot.WriteString(_iter257);
						this.Princesses[_iter257].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.HeroSounds != null && __isset.heroSounds) {
				field.Name = "heroSounds";
				field.Type = TType.Map;
				field.ID = 25;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.HeroSounds.Count));
					foreach (string _iter258 in this.HeroSounds.Keys)
					{
						oprot.WriteString(_iter258);
						this.HeroSounds[_iter258].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.PrincessesSounds != null && __isset.princessesSounds) {
				field.Name = "princessesSounds";
				field.Type = TType.Map;
				field.ID = 26;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.PrincessesSounds.Count));
					foreach (string _iter259 in this.PrincessesSounds.Keys)
					{
						oprot.WriteString(_iter259);
						this.PrincessesSounds[_iter259].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.EnemySounds != null && __isset.enemySounds) {
				field.Name = "enemySounds";
				field.Type = TType.Map;
				field.ID = 27;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.EnemySounds.Count));
					foreach (string _iter260 in this.EnemySounds.Keys)
					{
						oprot.WriteString(_iter260);
						this.EnemySounds[_iter260].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Items != null && __isset.items) {
				field.Name = "items";
				field.Type = TType.Map;
				field.ID = 28;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Items.Count));
					foreach (string _iter261 in this.Items.Keys)
					{
						oprot.WriteString(_iter261);
						this.Items[_iter261].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.ItemPacks != null && __isset.itemPacks) {
				field.Name = "itemPacks";
				field.Type = TType.Map;
				field.ID = 29;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.ItemPacks.Count));
					foreach (string _iter262 in this.ItemPacks.Keys)
					{
						oprot.WriteString(_iter262);
						this.ItemPacks[_iter262].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Trophies != null && __isset.trophies) {
				field.Name = "trophies";
				field.Type = TType.Map;
				field.ID = 30;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Trophies.Count));
					foreach (string _iter263 in this.Trophies.Keys)
					{
						oprot.WriteString(_iter263);
						this.Trophies[_iter263].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Spells != null && __isset.spells) {
				field.Name = "spells";
				field.Type = TType.Map;
				field.ID = 31;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Spells.Count));
					foreach (string _iter264 in this.Spells.Keys)
					{
						oprot.WriteString(_iter264);
						this.Spells[_iter264].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.HeroUpgrades != null && __isset.heroUpgrades) {
				field.Name = "heroUpgrades";
				field.Type = TType.Map;
				field.ID = 32;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.HeroUpgrades.Count));
					foreach (string _iter265 in this.HeroUpgrades.Keys)
					{
						oprot.WriteString(_iter265);
						this.HeroUpgrades[_iter265].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Rewards != null && __isset.rewards) {
				field.Name = "rewards";
				field.Type = TType.Map;
				field.ID = 33;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Rewards.Count));
					foreach (string _iter266 in this.Rewards.Keys)
					{
						oprot.WriteString(_iter266);
						this.Rewards[_iter266].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Skills != null && __isset.skills) {
				field.Name = "skills";
				field.Type = TType.Map;
				field.ID = 34;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Skills.Count));
					foreach (string _iter267 in this.Skills.Keys)
					{
						oprot.WriteString(_iter267);
						this.Skills[_iter267].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.GameSoundDefinitions != null && __isset.gameSoundDefinitions) {
				field.Name = "gameSoundDefinitions";
				field.Type = TType.Map;
				field.ID = 35;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.GameSoundDefinitions.Count));
					foreach (string _iter268 in this.GameSoundDefinitions.Keys)
					{
						oprot.WriteString(_iter268);
						this.GameSoundDefinitions[_iter268].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Rarities != null && __isset.rarities) {
				field.Name = "rarities";
				field.Type = TType.Map;
				field.ID = 36;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Rarities.Count));
					foreach (string _iter269 in this.Rarities.Keys)
					{
						oprot.WriteString(_iter269);
						this.Rarities[_iter269].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.InteractiveObjects != null && __isset.interactiveObjects) {
				field.Name = "interactiveObjects";
				field.Type = TType.Map;
				field.ID = 37;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.InteractiveObjects.Count));
					foreach (string _iter270 in this.InteractiveObjects.Keys)
					{
						oprot.WriteString(_iter270);
						this.InteractiveObjects[_iter270].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Stats != null && __isset.stats) {
				field.Name = "stats";
				field.Type = TType.Map;
				field.ID = 38;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Stats.Count));
					foreach (string _iter271 in this.Stats.Keys)
					{
						oprot.WriteString(_iter271);
						this.Stats[_iter271].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.HeroesStatsUpgrades != null && __isset.heroesStatsUpgrades) {
				field.Name = "heroesStatsUpgrades";
				field.Type = TType.Map;
				field.ID = 39;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.HeroesStatsUpgrades.Count));
					foreach (string _iter272 in this.HeroesStatsUpgrades.Keys)
					{
						oprot.WriteString(_iter272);
						this.HeroesStatsUpgrades[_iter272].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Speeds != null && __isset.speeds) {
				field.Name = "speeds";
				field.Type = TType.Map;
				field.ID = 40;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Speeds.Count));
					foreach (string _iter273 in this.Speeds.Keys)
					{
						oprot.WriteString(_iter273);
						this.Speeds[_iter273].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.NPCs != null && __isset.NPCs) {
				field.Name = "NPCs";
				field.Type = TType.Map;
				field.ID = 41;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.NPCs.Count));
					foreach (string _iter274 in this.NPCs.Keys)
					{
						oprot.WriteString(_iter274);
						this.NPCs[_iter274].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.NPCEnemies != null && __isset.NPCEnemies) {
				field.Name = "NPCEnemies";
				field.Type = TType.Map;
				field.ID = 42;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.NPCEnemies.Count));
					foreach (string _iter275 in this.NPCEnemies.Keys)
					{
						oprot.WriteString(_iter275);
						this.NPCEnemies[_iter275].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.FreeGachaPacks != null && __isset.freeGachaPacks) {
				field.Name = "freeGachaPacks";
				field.Type = TType.Map;
				field.ID = 43;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.FreeGachaPacks.Count));
					foreach (string _iter276 in this.FreeGachaPacks.Keys)
					{
						oprot.WriteString(_iter276);
						this.FreeGachaPacks[_iter276].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Field 44 is the only map written with a non-string key type; keep the key type here
			// in step with the ReadI32 in Read.
			if (this.AssetBundles != null && __isset.assetBundles) {
				field.Name = "assetBundles";
				field.Type = TType.Map;
				field.ID = 44;
				oprot.WriteFieldBegin(field);
				{
					// Declares I32 keys so a reader knows to take each key as a 32-bit integer.
					oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.AssetBundles.Count));
					foreach (int _iter277 in this.AssetBundles.Keys)
					{
						// Key written as an integer, followed by its value struct.
						oprot.WriteI32(_iter277);
						this.AssetBundles[_iter277].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.AssetBundleDefinitions != null && __isset.assetBundleDefinitions) {
				field.Name = "assetBundleDefinitions";
				field.Type = TType.Map;
				field.ID = 45;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.AssetBundleDefinitions.Count));
					foreach (string _iter278 in this.AssetBundleDefinitions.Keys)
					{
						oprot.WriteString(_iter278);
						this.AssetBundleDefinitions[_iter278].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Statuses != null && __isset.statuses) {
				field.Name = "statuses";
				field.Type = TType.Map;
				field.ID = 46;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Statuses.Count));
					foreach (string _iter279 in this.Statuses.Keys)
					{
						oprot.WriteString(_iter279);
						this.Statuses[_iter279].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Maps != null && __isset.maps) {
				field.Name = "maps";
				field.Type = TType.Map;
				field.ID = 47;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Maps.Count));
					foreach (string _iter280 in this.Maps.Keys)
					{
						oprot.WriteString(_iter280);
						this.Maps[_iter280].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.TileSetHashs != null && __isset.tileSetHashs) {
				field.Name = "tileSetHashs";
				field.Type = TType.Map;
				field.ID = 48;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.TileSetHashs.Count));
					foreach (string _iter281 in this.TileSetHashs.Keys)
					{
						oprot.WriteString(_iter281);
						this.TileSetHashs[_iter281].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.UserLevels != null && __isset.userLevels) {
				field.Name = "userLevels";
				field.Type = TType.Map;
				field.ID = 49;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.UserLevels.Count));
					foreach (string _iter282 in this.UserLevels.Keys)
					{
						oprot.WriteString(_iter282);
						this.UserLevels[_iter282].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Roles != null && __isset.roles) {
				field.Name = "roles";
				field.Type = TType.Map;
				field.ID = 50;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Roles.Count));
					foreach (string _iter283 in this.Roles.Keys)
					{
						oprot.WriteString(_iter283);
						this.Roles[_iter283].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.AssetBundleHashGroups != null && __isset.assetBundleHashGroups) {
				field.Name = "assetBundleHashGroups";
				field.Type = TType.Map;
				field.ID = 51;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.AssetBundleHashGroups.Count));
					foreach (string _iter284 in this.AssetBundleHashGroups.Keys)
					{
						oprot.WriteString(_iter284);
						this.AssetBundleHashGroups[_iter284].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Gifts != null && __isset.gifts) {
				field.Name = "gifts";
				field.Type = TType.Map;
				field.ID = 52;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Gifts.Count));
					foreach (string _iter285 in this.Gifts.Keys)
					{
						oprot.WriteString(_iter285);
						this.Gifts[_iter285].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.ParticlesAssets != null && __isset.particlesAssets) {
				field.Name = "particlesAssets";
				field.Type = TType.Map;
				field.ID = 53;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.ParticlesAssets.Count));
					foreach (string _iter286 in this.ParticlesAssets.Keys)
					{
						oprot.WriteString(_iter286);
						this.ParticlesAssets[_iter286].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.EntityParticles != null && __isset.entityParticles) {
				field.Name = "entityParticles";
				field.Type = TType.Map;
				field.ID = 54;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.EntityParticles.Count));
					foreach (string _iter287 in this.EntityParticles.Keys)
					{
						oprot.WriteString(_iter287);
						this.EntityParticles[_iter287].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Comics != null && __isset.comics) {
				field.Name = "comics";
				field.Type = TType.Map;
				field.ID = 55;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Comics.Count));
					foreach (string _iter288 in this.Comics.Keys)
					{
						oprot.WriteString(_iter288);
						this.Comics[_iter288].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.Hints != null && __isset.hints) {
				field.Name = "hints";
				field.Type = TType.Map;
				field.ID = 56;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.Hints.Count));
					foreach (string _iter289 in this.Hints.Keys)
					{
						oprot.WriteString(_iter289);
						this.Hints[_iter289].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			if (this.GachaMenu != null && __isset.gachaMenu) {
				field.Name = "gachaMenu";
				field.Type = TType.List;
				field.ID = 57;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteListBegin(new TList(TType.Struct, this.GachaMenu.Count));
					foreach (GachaMenuItem _iter290 in this.GachaMenu)
					{
						_iter290.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Last optional field, ID 58; any field added later belongs after this block to keep
			// ascending ID order.
			if (this.DailyGachaPacks != null && __isset.dailyGachaPacks) {
				field.Name = "dailyGachaPacks";
				field.Type = TType.Map;
				field.ID = 58;
				oprot.WriteFieldBegin(field);
				{
					oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.DailyGachaPacks.Count));
					foreach (string _iter291 in this.DailyGachaPacks.Keys)
					{
						oprot.WriteString(_iter291);
						this.DailyGachaPacks[_iter291].Write(oprot);
					}
					oprot.WriteMapEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Marks the end of the field sequence; Read's loop breaks on this marker.
			oprot.WriteFieldStop();
			// Closes the struct opened at the start, pairing with WriteStructBegin.
			oprot.WriteStructEnd();
		}

		/// <summary>
		/// Builds a one-line description in field order. Only ConfigDM is rendered through its own
		/// ToString, with &lt;null&gt; shown when it is absent.
		/// </summary>
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("DataModel(");
			__sb.Append("ConfigDM: ");
			// The explicit null check exists only for ConfigDM; the collections below are passed
			// straight to Append.
			__sb.Append(this.ConfigDM == null ? "<null>" : this.ConfigDM.ToString());
			__sb.Append(",Affinities: ");
			// Append(object) adds nothing for a null reference, and Dictionary and List do not
			// override ToString, so each non-null collection shows its type name rather than its
			// entries.
			__sb.Append(this.Affinities);
			__sb.Append(",CodeRewards: ");
			__sb.Append(this.CodeRewards);
			__sb.Append(",DefaultUser: ");
			__sb.Append(this.DefaultUser);
			__sb.Append(",GameParameters: ");
			__sb.Append(this.GameParameters);
			__sb.Append(",Heroes: ");
			__sb.Append(this.Heroes);
			__sb.Append(",HeroLevels: ");
			__sb.Append(this.HeroLevels);
			__sb.Append(",Regions: ");
			__sb.Append(this.Regions);
			__sb.Append(",Quests: ");
			__sb.Append(this.Quests);
			__sb.Append(",Subwaves: ");
			__sb.Append(this.Subwaves);
			__sb.Append(",Waves: ");
			__sb.Append(this.Waves);
			__sb.Append(",Enemies: ");
			__sb.Append(this.Enemies);
			__sb.Append(",UpgradeDefinitions: ");
			__sb.Append(this.UpgradeDefinitions);
			__sb.Append(",CommonStrings: ");
			__sb.Append(this.CommonStrings);
			__sb.Append(",CommonDialogs: ");
			__sb.Append(this.CommonDialogs);
			__sb.Append(",QuestDialogs: ");
			__sb.Append(this.QuestDialogs);
			__sb.Append(",QuestStrings: ");
			__sb.Append(this.QuestStrings);
			__sb.Append(",LotFreeHeroes: ");
			__sb.Append(this.LotFreeHeroes);
			__sb.Append(",Ranges: ");
			__sb.Append(this.Ranges);
			__sb.Append(",Achievements: ");
			__sb.Append(this.Achievements);
			__sb.Append(",ApCosts: ");
			__sb.Append(this.ApCosts);
			__sb.Append(",HeroProgressions: ");
			__sb.Append(this.HeroProgressions);
			__sb.Append(",AffinityAttackFactors: ");
			__sb.Append(this.AffinityAttackFactors);
			__sb.Append(",Princesses: ");
			__sb.Append(this.Princesses);
			__sb.Append(",HeroSounds: ");
			__sb.Append(this.HeroSounds);
			__sb.Append(",PrincessesSounds: ");
			__sb.Append(this.PrincessesSounds);
			__sb.Append(",EnemySounds: ");
			__sb.Append(this.EnemySounds);
			__sb.Append(",Items: ");
			__sb.Append(this.Items);
			__sb.Append(",ItemPacks: ");
			__sb.Append(this.ItemPacks);
			__sb.Append(",Trophies: ");
			__sb.Append(this.Trophies);
			__sb.Append(",Spells: ");
			__sb.Append(this.Spells);
			__sb.Append(",HeroUpgrades: ");
			__sb.Append(this.HeroUpgrades);
			__sb.Append(",Rewards: ");
			__sb.Append(this.Rewards);
			__sb.Append(",Skills: ");
			__sb.Append(this.Skills);
			__sb.Append(",GameSoundDefinitions: ");
			__sb.Append(this.GameSoundDefinitions);
			__sb.Append(",Rarities: ");
			__sb.Append(this.Rarities);
			__sb.Append(",InteractiveObjects: ");
			__sb.Append(this.InteractiveObjects);
			__sb.Append(",Stats: ");
			__sb.Append(this.Stats);
			__sb.Append(",HeroesStatsUpgrades: ");
			__sb.Append(this.HeroesStatsUpgrades);
			__sb.Append(",Speeds: ");
			__sb.Append(this.Speeds);
			__sb.Append(",NPCs: ");
			__sb.Append(this.NPCs);
			__sb.Append(",NPCEnemies: ");
			__sb.Append(this.NPCEnemies);
			__sb.Append(",FreeGachaPacks: ");
			__sb.Append(this.FreeGachaPacks);
			__sb.Append(",AssetBundles: ");
			__sb.Append(this.AssetBundles);
			__sb.Append(",AssetBundleDefinitions: ");
			__sb.Append(this.AssetBundleDefinitions);
			__sb.Append(",Statuses: ");
			__sb.Append(this.Statuses);
			__sb.Append(",Maps: ");
			__sb.Append(this.Maps);
			__sb.Append(",TileSetHashs: ");
			__sb.Append(this.TileSetHashs);
			__sb.Append(",UserLevels: ");
			__sb.Append(this.UserLevels);
			__sb.Append(",Roles: ");
			__sb.Append(this.Roles);
			__sb.Append(",AssetBundleHashGroups: ");
			__sb.Append(this.AssetBundleHashGroups);
			__sb.Append(",Gifts: ");
			__sb.Append(this.Gifts);
			__sb.Append(",ParticlesAssets: ");
			__sb.Append(this.ParticlesAssets);
			__sb.Append(",EntityParticles: ");
			__sb.Append(this.EntityParticles);
			__sb.Append(",Comics: ");
			__sb.Append(this.Comics);
			__sb.Append(",Hints: ");
			__sb.Append(this.Hints);
			__sb.Append(",GachaMenu: ");
			__sb.Append(this.GachaMenu);
			__sb.Append(",DailyGachaPacks: ");
			__sb.Append(this.DailyGachaPacks);
			// The closing parenthesis pairs with the DataModel( prefix given to the builder's
			// constructor.
			__sb.Append(")");
			return __sb.ToString();
		}

	}
