// Stand-in for the game backend: the data-model file it serves, a small playable configuration made
// of the project's own DataModel classes (two regions, six quests, three heroes, three enemies and
// an NPC enemy, skills, statuses, spells, items, packs, gachas, trophies, achievements, levels) and
// written with TBinaryProtocol. The map of each quest is built by ConfigMap.
using System;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Build fills every collection of a fresh DataModel from fixed tables and loops, then calls
/// BuildSkills, BuildCharacters, BuildQuests, BuildStore and BuildMeta in that order. The order
/// matters: BuildMeta reads the tilesets of map_R001L01, so it fails unless BuildQuests has already
/// stored the maps. Many entries refer to one another only by string ids, such as skill, particle,
/// status and pack ids. Write encodes a model into a TMemoryBuffer through TBinaryProtocol and
/// returns its bytes. Read decodes such bytes into a new DataModel the same way.
/// </summary>
public static class Config
{
    public const int Version = 1;
    public const int Decks = 2;
    public const string ItemAp = "ap", ItemHeart = "heart", ItemContinue = "continue", ItemGachaCoin = "gachaCoin", ItemHeroCoin = "heroCoin", ItemXp = "xp";
    public const string RegularGacha = "regular", PremiumGacha = "premium", TutorialGacha = "tutorial", BankCurrency = "Coins";
    public const string StickyBomb = "123456789", Mine = "223456789", Frenzy = "323456789";
    public const string Knight = "1001100001", Archer = "1002200001", Mage = "1003300001";
    public const string Goblin = "2001010001", Orc = "2001010002", Bat = "2001010003", Tentacle = "2001010012";

    // A hero card's own attack values (attackDamage, attackSpeed, range, criticalDamage), which the
    // Hero template does not hold.
    public static readonly Dictionary<string, double[]> HeroCardStats = new Dictionary<string, double[]>
    {
        { Knight, new[] { 12.0, 1.0, 1.5, 1.5 } },
        { Archer, new[] { 8.0, 1.5, 3.5, 1.5 } },
        { Mage, new[] { 15.0, 0.8, 3.0, 2.0 } },
    };

    // What a trophy gives the first time a quest earns it.
    public static readonly Dictionary<string, List<ItemPackContent>> TrophyRewards = new Dictionary<string, List<ItemPackContent>>
    {
        { "bronze", new List<ItemPackContent> { Content(ItemAp, 5) } },
        { "silver", new List<ItemPackContent> { Content(ItemGachaCoin, 1) } },
        { "gold", new List<ItemPackContent> { Content(Mine, 1), Content(ItemXp, 50) } },
    };

    static readonly string[] Sounds = { "allFilterButton", "askYourFriendsFBookButton", "attributePointsButton", "cancelPopupButton", "destroyRock", "dialogSound", "eventButton", "eventFilterButton", "gachaAnimationMusic", "gachaAnimationSfx", "gachaCrowdCheerIntensity0", "heroScrollsButton", "heroStoryStatsButton", "levelUpGrowingBar", "levelUpReachNewLevel", "mineExplosion", "nextSceneButton", "okPopupButton", "picaxeRock", "pigulonCannon", "redBackButton", "retreatButton", "selectRock", "sellHeroButton", "sfxMeleeHit", "youWinPopupAppears", "music_battle", "ambient_forest" };

    static readonly string[] StatIds = { "AttackDamage", "HP", "AttackSpeed", "DodgeChance", "CriticalDamage", "CharacterCoolDown", "SkillTimer", "SkillPower", "StunTime", "Range", "CriticalChance", "BlockAmount", "BlockChance", "EvolutionCosts", "HPRegen" };

    public static byte[] Write(DataModel dm)
    {
        TMemoryBuffer buffer = new TMemoryBuffer();
        dm.Write(new TBinaryProtocol(buffer));
        return buffer.GetBuffer();
    }

    public static DataModel Read(byte[] bytes)
    {
        DataModel dm = new DataModel();
        dm.Read(new TBinaryProtocol(new TMemoryBuffer(bytes)));
        return dm;
    }

    static ItemPackContent Content(string id, int amount)
    {
        return new ItemPackContent { Id = id, Amount = amount };
    }

    static Dictionary<string, int> Levels(string prefix, params int[] values)
    {
        Dictionary<string, int> d = new Dictionary<string, int>();
        for (int i = 0; i < values.Length; i++) d[prefix + (i + 1)] = values[i];
        return d;
    }

    static Dictionary<int, ParticleReference> Particles(string id)
    {
        Dictionary<int, ParticleReference> d = new Dictionary<int, ParticleReference>();
        foreach (ParticleType type in Enum.GetValues(typeof(ParticleType))) d[(int)type] = new ParticleReference { ParticleId = id + "_" + type };
        return d;
    }

    public static DataModel Build()
    {
        DataModel dm = new DataModel(new ConfigDataModel { Version = Version });

        dm.GameParameters = new Dictionary<string, GameParameter>();
        foreach (string[] kv in new[] {
            new[] { "blockProportion", "0.5" }, new[] { "hpRegenTimer", "1" }, new[] { "alphaHpBarDamage", "1" }, new[] { "alphaHpBarIddle", "0.5" },
            new[] { "timeHpBarFadeOutAfterDamage", "2" }, new[] { "FrenzySpellAttackRate", "2" }, new[] { "maxHearts", "5" }, new[] { "minHereosOnTeam", "1" },
            new[] { "minHereosForSelling", "1" }, new[] { "heartRefillInterval", "600000" }, new[] { "RateUsUrl", "http://127.0.0.1/rate" },
            new[] { "LikeUsFacebook", "http://127.0.0.1/like" }, new[] { "androidAppUrl", "http://127.0.0.1/app" }, new[] { "rateUsQuest", "R001L02" },
            new[] { "likeUsQuest", "R001L03" }, new[] { "sellPriceFactor", "0.5" }, new[] { "dailyGachaInterval", "86400000" } })
        {
            dm.GameParameters[kv[0]] = new GameParameter { Value = kv[1] };
        }
        dm.GameSoundDefinitions = new Dictionary<string, GameSoundDefinition>();
        foreach (string s in Sounds) dm.GameSoundDefinitions[s] = new GameSoundDefinition { Id = s, Value = "Sounds/" + s };

        dm.DefaultUser = new List<DefaultUser>();
        foreach (string row in new[] { "tutorialStep=Intro", "postTutorialStep=_NULL", "gachaPostTutorialStep=", ItemAp + "=10", ItemContinue + "=1", "hero=" + Knight, "hero=" + Archer, ItemGachaCoin + "=1", StickyBomb + "=2", Mine + "=2", Frenzy + "=1" })
        {
            dm.DefaultUser.Add(new DefaultUser { Id = row });
        }

        dm.Affinities = new Dictionary<string, Affinity>();
        dm.AffinityAttackFactors = new Dictionary<string, AffinityAttackFactor>();
        for (int a = 1; a <= 6; a++)
        {
            dm.Affinities["" + a] = new Affinity { SpriteName = "affinity_" + a, Type = "affinity_" + a };
            // Each affinity is strong against the next one and weak against the one before.
            string[] f = new string[7];
            for (int v = 1; v <= 6; v++) f[v] = v == a % 6 + 1 ? "1.5x" : a == v % 6 + 1 ? "0.75x" : "1x";
            dm.AffinityAttackFactors["" + a] = new AffinityAttackFactor { VictimAff_1 = f[1], VictimAff_2 = f[2], VictimAff_3 = f[3], VictimAff_4 = f[4], VictimAff_5 = f[5], VictimAff_6 = f[6] };
        }
        dm.Rarities = new Dictionary<string, Rarity>();
        dm.ApCosts = new Dictionary<string, ApCost>();
        dm.HeroProgressions = new Dictionary<string, HeroProgression>();
        dm.HeroLevels = new List<HeroLevel>();
        for (int r = 1; r <= 3; r++)
        {
            dm.Rarities["" + r] = new Rarity { SpriteName = "rarity_" + r };
            dm.ApCosts["" + r] = new ApCost { Definition = Levels("l", 2 * r, 4 * r, 6 * r) };
            dm.HeroProgressions["" + r] = new HeroProgression { Id = "" + r, Level = Levels("l", 100 * r, 300 * r, 700 * r) };
            for (int l = 1; l <= 3; l++) dm.HeroLevels.Add(new HeroLevel { Level = "l" + l, Rarity = r, Xp = 100 * r * l, FactorStrenght = 1 + 0.1f * l, FactorAgility = 1 + 0.1f * l, FactorSpirit = 1 + 0.1f * l });
        }
        dm.Roles = new Dictionary<string, Role>();
        for (int r = 1; r <= 3; r++) dm.Roles["" + r] = new Role { Id = "" + r, SpriteName = "role_" + r };
        dm.Ranges = new Dictionary<string, Range> { { "short", new Range { Name = "short", Value = 2 } }, { "mid", new Range { Name = "mid", Value = 3.5f } }, { "long", new Range { Name = "long", Value = 100 } } };
        dm.Speeds = new Dictionary<string, Speed> { { "slow", new Speed { Name = "slow", Value = 0.9f } }, { "normal", new Speed { Name = "normal", Value = 1.3f } }, { "fast", new Speed { Name = "fast", Value = 100 } } };

        dm.Stats = new Dictionary<string, Stat>();
        dm.HeroesStatsUpgrades = new Dictionary<string, HeroStatUpgrade>();
        for (int i = 0; i < StatIds.Length; i++)
        {
            string id = StatIds[i];
            dm.Stats[id] = new Stat { Id = id, Type = i % 3 == 0 ? "Offensive" : i % 3 == 1 ? "Defensive" : "Special", SpriteName = "stat_" + id, FixedOnRandom = id == "SkillPower" };
            for (int r = 1; r <= 3; r++)
            {
                for (int l = 0; l <= 3; l++) dm.HeroesStatsUpgrades[id + "-R" + r + "-L" + l] = new HeroStatUpgrade { Stat = id, UpgradeNum = l, AmountMult = 1 + 0.1f * l, Cost = l * r };
            }
        }
        dm.UpgradeDefinitions = new Dictionary<string, UpgradeDefinition>();
        dm.HeroUpgrades = new Dictionary<string, HeroUpgradeDataModel>();
        foreach (string id in StatIds)
        {
            dm.UpgradeDefinitions[id] = new UpgradeDefinition { Id = id };
            dm.HeroUpgrades[id] = new HeroUpgradeDataModel { Id = id };
        }
        dm.UserLevels = new Dictionary<string, UserLevel>();
        for (int l = 0; l < 5; l++) dm.UserLevels["" + l] = new UserLevel { Id = "" + l, Xp = 100 * (l + 1) * (l + 1), HeroCapacity = 10 + 5 * l };

        BuildSkills(dm);
        BuildCharacters(dm);
        BuildQuests(dm);
        BuildStore(dm);
        BuildMeta(dm);
        return dm;
    }

    // One skill per scope (and the TNT's); together they use every trigger and effect.
    static void BuildSkills(DataModel dm)
    {
        dm.Statuses = new Dictionary<string, skillStatus>();
        foreach (statusEffectType type in Enum.GetValues(typeof(statusEffectType)))
        {
            if (type == statusEffectType.NONE) continue;
            string id = "st_" + type.ToString().ToLower();
            bool percentage = type != statusEffectType.DOT && type != statusEffectType.HOT;
            dm.Statuses[id] = new skillStatus
            {
                Id = id,
                Effect = new statusEffect { Type = type },
                Amount = new statusAmount { Type = percentage ? statusAmountType.PERCENTAGE : statusAmountType.QUANTITY, Value = percentage ? 0.3f : 6, Duration = 3, Ticks = 3 },
                Asset = new statusAsset { SelfPrefab = "", TargetPrefab = "status_" + type.ToString().ToLower(), DamagePrefab = "" },
            };
        }
        // The statuses the sticky bomb and frenzy spells add by their fixed ids.
        dm.Statuses["status_1"] = dm.Statuses["st_slow"];
        dm.Statuses["status_3"] = dm.Statuses["st_frenzy"];
        dm.Skills = new Dictionary<string, SkillDataModel>();
        object[][] skills =
        {
            new object[] { "sk_range", SkillTriggerDataModelType.TIMEBASED, 8f, SkillEffectDataModelType.HEAL, "", SkillScopeDataModelType.RANGE, 3f },
            new object[] { "sk_last", SkillTriggerDataModelType.ONHIT, 0f, SkillEffectDataModelType.ATTACK, "", SkillScopeDataModelType.LAST, 4f },
            new object[] { "sk_splash", SkillTriggerDataModelType.ONHIT, 0f, SkillEffectDataModelType.DAMAGE, "", SkillScopeDataModelType.SPLASH, 1.5f },
            new object[] { "sk_self", SkillTriggerDataModelType.HPBASED, 0f, SkillEffectDataModelType.HEAL, "", SkillScopeDataModelType.SELF, 0f },
            new object[] { "sk_weakest", SkillTriggerDataModelType.TIMEBASED, 10f, SkillEffectDataModelType.HEAL, "", SkillScopeDataModelType.WEAKEST, 4f },
            new object[] { "sk_ray", SkillTriggerDataModelType.PLAYERACTIVATED, 15f, SkillEffectDataModelType.DAMAGE, "", SkillScopeDataModelType.RAY, 1f },
            new object[] { "sk_target", SkillTriggerDataModelType.ONHIT, 0f, SkillEffectDataModelType.KNOCKBACK, "1", SkillScopeDataModelType.TARGET, 0f },
            new object[] { "sk_beam", SkillTriggerDataModelType.TIMEBASED, 12f, SkillEffectDataModelType.DAMAGE, "", SkillScopeDataModelType.BEAM, 4f },
            new object[] { "sk_tnt", SkillTriggerDataModelType.PLAYERACTIVATED, 0f, SkillEffectDataModelType.DAMAGE, "", SkillScopeDataModelType.RANGE, 0f },
            new object[] { "sk_chain", SkillTriggerDataModelType.ONHIT, 0f, SkillEffectDataModelType.APPLYSTATUS, "st_stun", SkillScopeDataModelType.CHAIN, 3f },
        };
        foreach (object[] s in skills)
        {
            SkillEffectDataModelType effect = (SkillEffectDataModelType)s[3];
            dm.Skills[(string)s[0]] = new SkillDataModel
            {
                Trigger = new SkillTriggerDataModel { Type = (SkillTriggerDataModelType)s[1], Value = (float)s[2] },
                Effect = new SkillEffectDataModel { Type = effect, Value = (string)s[4] },
                Amount = new SkillAmountDataModel { Type = effect == SkillEffectDataModelType.HEAL || effect == SkillEffectDataModelType.ATTACK ? SkillAmountDataModelType.PERCENTAGE : SkillAmountDataModelType.QUANTITY, Value = effect == SkillEffectDataModelType.DAMAGE ? 10 : 0.5f, Reference = SkillAmountDataModelReference.SELF },
                Scope = new SkillScopeDataModel { Type = (SkillScopeDataModelType)s[5], Value = (float)s[6], Jumps = 3, Target = (string)s[0] == "sk_target" ? Goblin : "" },
                Asset = new SkillAssetDataModel { SelfPrefab = "skill_cast", TargetPrefab = "skill_hit", Icon = "icon_" + s[0] },
                SoundEffect = "sfxMeleeHit",
            };
        }
    }

    static void BuildCharacters(DataModel dm)
    {
        dm.EntityParticles = new Dictionary<string, EntityParticles>();
        dm.ParticlesAssets = new Dictionary<string, ParticleAsset>();
        foreach (string id in new[] { "heroParticles", "enemyParticles", "MineParticles" })
        {
            dm.EntityParticles[id] = new EntityParticles { Particles = Particles(id) };
            foreach (ParticleReference p in dm.EntityParticles[id].Particles.Values) dm.ParticlesAssets[p.ParticleId] = new ParticleAsset { MaxInstances = 5 };
        }
        foreach (string id in new[] { "skill_cast", "skill_hit", "status_attack", "status_dash", "status_dot", "status_hot", "status_frenzy", "status_frozen", "status_range", "status_slow", "status_stun" })
        {
            dm.ParticlesAssets[id] = new ParticleAsset { MaxInstances = 5 };
        }

        dm.Heroes = new Dictionary<string, Hero>();
        dm.HeroSounds = new Dictionary<string, HeroSound>();
        // The last column is the deck cost: the capacity at level 2, where the tutorial leaves a
        // player (15), holds the tutorial's team and the team lesson's hero, not a full team of five.
        object[][] heroes =
        {
            new object[] { Knight, "Knight", "1", "1", "MELEE", 1, "sk_target", 120, 100, 3 },
            new object[] { Archer, "Archer", "2", "2", "RANGE", 2, "sk_last", 80, 200, 4 },
            new object[] { Mage, "Mage", "3", "3", "RANGE", 3, "sk_chain", 70, 400, 4 },
        };
        foreach (object[] h in heroes)
        {
            string id = (string)h[0];
            dm.Heroes[id] = new Hero
            {
                Id = id, Name = (string)h[1], Description = (string)h[1] + " hero", AssetName = "Entities/Heroes/" + h[1] + "/" + h[1], SpriteName = "hero_" + h[1],
                RarityId = (string)h[2], AffinityId = (string)h[3], AttackType = (string)h[4], RoleId = (int)h[5], SkillId = (string)h[6],
                Hp = (int)h[7], BasePrice = (int)h[8], DeckCost = (int)h[9], AssetBundleId = 0, ParticlesId = "heroParticles",
                EntityRadius = 0.4f, Scale = 1, AttackDuration = 0.5f, StunTime = 1, HpRegen = 1, CharacterCooldown = 5, CriticalChance = 0.1f,
                BlockAmount = 2, BlockChance = 0.1f, DodgeChance = 0.05f, SkillTimer = 10, SkillPower = 1,
                EvoCost = new Dictionary<string, int> { { "1", 50 }, { "2", 100 }, { "3", 150 }, { "4", 0 } },
            };
            dm.HeroSounds[id + "_sound"] = new HeroSound { Id = id + "_sound", Attack1 = "Sounds/sfxMeleeHit", Attack2 = "Sounds/sfxMeleeHit", Death = "Sounds/destroyRock", Extra1 = "Sounds/sfxMeleeHit", ReceiveHit = "Sounds/sfxMeleeHit" };
        }

        dm.Enemies = new Dictionary<string, Enemy>();
        dm.EnemySounds = new Dictionary<string, EnemySound>();
        object[][] enemies =
        {
            new object[] { Goblin, "Goblin", "4", "", "MELEE", 30, 1.2f, 2, 5 },
            new object[] { Orc, "Orc", "5", "sk_self", "MELEE", 80, 0.8f, 2, 12 },
            new object[] { Bat, "Bat", "6", "", "NONE", 20, 1.6f, 4, 4 },
            new object[] { Tentacle, "Tentacle", "1", "sk_splash", "MELEE", 200, 0f, 2, 30 },
        };
        foreach (object[] e in enemies)
        {
            string id = (string)e[0];
            dm.Enemies[id] = new Enemy
            {
                Id = id, AssetName = "Entities/Enemies/" + e[1], AffinityId = (string)e[2], SkillId = (string)e[3], AttackType = (string)e[4], RangeType = "short",
                Hp = (int)e[5], Speed = (float)e[6], PathfinderMask = (int)e[7], Xp = (int)e[8], CoinDrop = 10, DamageToPrincess = 10,
                ParticlesId = "enemyParticles", AssetBundleId = 0, EntityRadius = 0.4f, Damage = 5, AttackRate = 1, RangeSize = 1, Scale = 1, AttackDuration = 0.5f, Dodge = 0.05f, Block = 0.05f,
            };
            dm.EnemySounds[id + "_sound"] = new EnemySound { Id = id + "_sound" };
        }
        dm.NPCEnemies = new Dictionary<string, NPCEnemy>
        {
            { "KrakenNPC", new NPCEnemy { BaseMonsterId = Tentacle, SkillId = "sk_splash", Behaviour = new NPCEnemyBehaviour { Team = "ENEMY", ActionTriggers = new List<NPCEnemyActionTriggers>
            {
                new NPCEnemyActionTriggers { Trigger = NPCEnemyTriggers.WAVE_SPAWNED, Action = NPCEnemyActions.ATTACK_ANIMATION, AuxValues = new List<int>() },
                new NPCEnemyActionTriggers { Trigger = NPCEnemyTriggers.RANDOM_TIME_BASED, Action = NPCEnemyActions.SKILL_ANIMATION, AuxValues = new List<int> { 5, 10 } },
                new NPCEnemyActionTriggers { Trigger = NPCEnemyTriggers.ON_DEAD, Action = NPCEnemyActions.STOP_INFINITE_WAVE, AuxValues = new List<int>() },
            } } } },
        };
        dm.NPCs = new Dictionary<string, NPC> { { "npc1", new NPC { Id = "npc1" } } };
        dm.InteractiveObjects = new Dictionary<string, InteractiveObject>
        {
            { "TNT", new InteractiveObject { Id = "TNT", IconSpriteName = "icon_tnt", AssetName = "Entities/Interactive/TNT", SkillId = "sk_tnt", Cost = 20, Cooldown = 10, Radius = 1.5f } },
            { "Rock", new InteractiveObject { Id = "Rock", IconSpriteName = "icon_rock", AssetName = "Entities/Interactive/Rock", Cost = 10 } },
            { "CannonLeft", new InteractiveObject { Id = "CannonLeft", IconSpriteName = "icon_cannon", AssetName = "Entities/Interactive/Cannon", SkillId = "sk_ray", Cost = 15, Cooldown = 5 } },
        };
        dm.Princesses = new Dictionary<string, Princess>
        {
            { "princess1", new Princess { Id = "princess1", AssetName = "Entities/Princess/PiratePrincess", AffinityId = "1", Type = "princess", IconName = "head_PiratePrincess", RevengeParticleName = "revenge", RevengeAngryFaceName = "angry_PiratePrincess", EntityRadius = 0.5f, Hp = 100, AssetBundleId = 0 } },
        };
        dm.PrincessesSounds = new Dictionary<string, PrincessSound>
        {
            { "princess1_sound", new PrincessSound { ContinueSfx = "Sounds/okPopupButton", ReceiveHit = "Sounds/sfxMeleeHit", Death = "Sounds/destroyRock" } },
        };
    }

    // Region R001 holds five quests in sequence, R002 one (R002L01, whose last wave is infinite), open
    // after the last of R001.
    static void BuildQuests(DataModel dm)
    {
        dm.Regions = new List<Region>
        {
            new Region { Id = "R001", Name = "Forest", AssetName = "region_forest", Prerequisite = "", Seq = 1, AssetBundleId = 0, AssetBundlePrefabId = 0, AlwaysActive = true, DateToShow = "", DateToActivate = "", DateToDeactivate = "", DateToHide = "" },
            new Region { Id = "R002", Name = "Coast", AssetName = "region_coast", Prerequisite = "R001L05", Seq = 2, AssetBundleId = 0, AssetBundlePrefabId = 0, AlwaysActive = false, DateToShow = "1/1/2020", DateToActivate = "1/1/2020", DateToDeactivate = "1/1/2100", DateToHide = "1/1/2100" },
        };
        dm.Trophies = new Dictionary<string, Trophy>
        {
            { "bronze", new Trophy { Id = "bronze", Priority = "1", SpriteAsset = "trophy_bronze", ImageUrl = "" } },
            { "silver", new Trophy { Id = "silver", Priority = "2", SpriteAsset = "trophy_silver", ImageUrl = "" } },
            { "gold", new Trophy { Id = "gold", Priority = "3", SpriteAsset = "trophy_gold", ImageUrl = "" } },
        };
        dm.Rewards = new Dictionary<string, Reward>();
        foreach (string t in dm.Trophies.Keys) dm.Rewards[t] = new Reward { Id = t };
        dm.Comics = new Dictionary<string, Comic>
        {
            { "comic1", new Comic { Id = "comic1", AppearWhen = "beginning", ComicSequence = new Dictionary<string, int> { { "s1", -1 } } } },
        };
        dm.Quests = new Dictionary<string, Quest>();
        dm.Waves = new Dictionary<string, Wave>();
        dm.Subwaves = new Dictionary<string, Subwave>();
        dm.Maps = new Dictionary<string, Map>();
        // Each quest: its id, region, prerequisite and the enemy of its later subwaves (goblins in the
        // tutorial's three).
        string[][] quests = { new[] { "R001L01", "R001", "", Goblin }, new[] { "R001L02", "R001", "R001L01", Goblin }, new[] { "R001L03", "R001", "R001L02", Goblin },
            new[] { "R001L04", "R001", "R001L03", Orc }, new[] { "R001L05", "R001", "R001L04", Orc }, new[] { "R002L01", "R002", "R001L05", Bat } };
        for (int q = 0; q < quests.Length; q++)
        {
            string id = quests[q][0];
            bool coast = quests[q][1] == "R002";
            dm.Maps["map_" + id] = ConfigMap.Build(coast, id == "R001L02");
            // The tutorial's quests give the coins their lessons spend (R001L01 a Knight, its upgrade,
            // an Archer and a Knight again; R001L02 the rock and the drawn hero, put in its place and
            // once more; R001L03 a Knight and an Archer), and a hero coin for its draws (R001L01 the
            // tutorial's, R001L03 the store's), as R001L05 does for the post-tutorial's.
            dm.Quests[id] = new Quest
            {
                Id = id, MapId = "map_" + id, RegionId = quests[q][1], Prerequisite = quests[q][2], PrincessId = "princess1",
                MusicBackgroundId = "music_battle", SoundBackgroundId = "ambient_forest", InitialCoins = new[] { 450, 410, 300, 100, 100, 100 }[q], Seq = coast ? 1 : q + 1, HasHeroCoin = q % 2 == 0,
                Spells = new List<string> { StickyBomb, Mine, Frenzy }, PrincessLookAt = 1,
                Trophies = new List<ItemTrophy> { new ItemTrophy { Id = "bronze", Condition = 0 }, new ItemTrophy { Id = "silver", Condition = 50 }, new ItemTrophy { Id = "gold", Condition = 90 } },
                Comics = q == 0 ? new Dictionary<string, string> { { "c1", "comic1" } } : null,
            };
            // The first quest's lessons last three waves: the third's coming moves Quest16 on.
            for (int w = 1; w <= (q == 0 ? 3 : 2); w++)
            {
                string waveId = id + "_W" + w;
                dm.Waves[waveId] = new Wave
                {
                    Id = waveId, QuestId = id, Seq = w, FactorHP = 1, FactorAD = 1, FactorAS = 1, FactorSpeed = 1, FactorDodge = 1, FactorBlock = 1, FactorCoins = 1, FactorXP = 1,
                    MaxGold = 100, WaveMarkerDurationTime = 3, DelayToAppearAfterLastEvent = 2, IsInfinite = coast && w == 2,
                };
                for (int s = 1; s <= 2; s++)
                {
                    string subId = waveId + "_S" + s;
                    bool flyers = quests[q][3] == Bat && s == 2;
                    dm.Subwaves[subId] = new Subwave
                    {
                        Id = subId, WaveId = waveId, SpawnPointId = flyers ? "SPAWNPOINT2" : "SPAWNPOINT1", MaxGold = 50,
                        EnemyList = new List<string> { s == 1 ? Goblin : quests[q][3], s == 1 ? Goblin : quests[q][3], Goblin },
                        InitDelay = s == 1 ? 1 : 4, SpawnDelay = 1.5f, WaveMarkerPreviewTime = 2,
                    };
                }
            }
        }
        dm.Hints = new Dictionary<string, HintDataModel>
        {
            { "hint1", new HintDataModel { StartingQuestId = "R001L01", EndingQuestId = "R002L01", HintList = new List<string> { "hint_1", "hint_2" } } },
        };
        // The dialogs the game asks for: each region's start, each quest's end, the first quest's own
        // and the tutorial's by their names; every text is a key of the game's language file.
        dm.CommonDialogs = new List<CommonDialog>();
        foreach (string type in new[] { "startARegion", "questCompleted", "questInProgress" })
        {
            List<string> ids = type == "startARegion" ? dm.Regions.ConvertAll(r => r.Id) : type == "questCompleted" ? new List<string>(dm.Quests.Keys)
                : new List<string> { "R001L01", "Tutorial1Start", "Tutorial1", "Tutorial2", "Tutorial3", "Tutorial4", "TutorialPrincessLetsBrakeRocks", "KnightpussAtYourService" };
            dm.CommonDialogs.Add(new CommonDialog
            {
                Type = type,
                Descriptions = ids.ConvertAll(id => new CommonDialogDescription { QuestOrRegionId = id, NumOfWave = 1, DelayToAppear = 1, Sequences = new List<CommonDialogSequence>
                {
                    new CommonDialogSequence { NameOfCharacter = "Princess", AssetCharacter = "princess_dialog", AssetBubble = "bubble", Orientation = "Left", Texts = new List<string> { "dialog_" + (id.StartsWith("R0") ? type : id) } },
                } }),
            });
        }
        dm.QuestDialogs = new List<QuestDialog> { new QuestDialog { Id = "qd1" } };
        dm.QuestStrings = new Dictionary<string, QuestString> { { "R001L01", new QuestString { Id = "R001L01" } } };
        dm.CommonStrings = new Dictionary<string, CommonString> { { "welcome", new CommonString { Id = "welcome" } } };
    }

    static void BuildStore(DataModel dm)
    {
        dm.Items = new Dictionary<string, Item>();
        foreach (string[] i in new[] { new[] { ItemAp, "AP" }, new[] { ItemHeart, "Heart" }, new[] { ItemContinue, "Continue" }, new[] { ItemGachaCoin, "Gacha coin" }, new[] { ItemHeroCoin, "Hero coin" }, new[] { ItemXp, "XP" },
            new[] { StickyBomb, "Sticky bomb" }, new[] { Mine, "Mine" }, new[] { Frenzy, "Frenzy" } })
        {
            dm.Items[i[0]] = new Item { Type = i[0] == ItemHeroCoin ? EarnedReward.SPECIAL_REWARD : EarnedReward.SIMPLE_REWARD, SpriteName = "item_" + i[0], Name = i[1], Description = i[1], ComicValue = false, RegionValueOnList = 0 };
        }
        dm.Spells = new Dictionary<string, Spell>
        {
            { StickyBomb, new Spell { Type = "STICKYBOMB", Asset2d = "spell_sticky", PrefabName = "Spells/StickyBomb", AudioClipName = "Sounds/sticky", ItemPackId = "3", Cooldown = 10, Duration = 5, Radius = 1.5f, IsDraggable = true, DamageType = SpellAmountDataModelType.NONE } },
            { Mine, new Spell { Type = "MINE", Asset2d = "spell_mine", PrefabName = "Spells/Mine", AudioClipName = "Sounds/mine", ItemPackId = "4", Cooldown = 8, DamageAmount = 50, DetectionRadius = 1, Radius = 1.5f, ActivationTime = 1, IsDraggable = true, DamageType = SpellAmountDataModelType.QUANTITY } },
            { Frenzy, new Spell { Type = "FRENZY", Asset2d = "spell_frenzy", PrefabName = "Spells/Frenzy", AudioClipName = "Sounds/frenzy", ItemPackId = "5", Cooldown = 20, Duration = 6, FrenzyHealingPercentage = 1f, IsDraggable = true, DamageType = SpellAmountDataModelType.PERCENTAGE } },
        };
        dm.ItemPacks = new Dictionary<string, ItemPack>();
        object[][] packs =
        {
            new object[] { "1", "APPack", "TD_100xCoins", 100, ItemAp, 10, "AP pack", "10 AP." },
            new object[] { "2", "APPack", "TD_250xCoins", 250, ItemAp, 30, "Big AP pack", "30 AP." },
            new object[] { "3", "Spell", "TD_50xCoins", 50, StickyBomb, 3, "Sticky bombs", "3 sticky bombs." },
            new object[] { "4", "Spell", "TD_50xCoins", 50, Mine, 3, "Land mines", "3 land mines." },
            new object[] { "5", "Spell", "TD_80xCoins", 80, Frenzy, 3, "Frenzy", "3 frenzy spells." },
            new object[] { "8", "Continue", "TD_100xCoins", 100, ItemContinue, 1, "Continue", "1 continue." },
            new object[] { "9", "HEROPack", "TD_300xCoins", 300, PremiumGacha, 1, "Premium hero", "A hero from the premium gacha." },
        };
        foreach (object[] p in packs)
        {
            dm.ItemPacks[(string)p[0]] = new ItemPack
            {
                Id = (string)p[0], Type = (string)p[1], BankId = (string)p[2], AccPrice = (int)p[3], Name = (string)p[6], Description = (string)p[7],
                Highlights = (string)p[1] == "HEROPack" ? new List<string> { Mage } : new List<string>(), Contents = new List<ItemPackContent> { Content((string)p[4], (int)p[5]) },
            };
        }
        dm.FreeGachaPacks = new Dictionary<string, FreeGachaPack>();
        foreach (object[] g in new[] { new object[] { RegularGacha, 70, 25, 5 }, new object[] { PremiumGacha, 20, 50, 30 }, new object[] { TutorialGacha, 0, 1, 0 } })
        {
            dm.FreeGachaPacks[(string)g[0]] = new FreeGachaPack
            {
                Id = (string)g[0], Highlights = new List<string> { Archer },
                Contents = new List<FreeGachaPackContent> { new FreeGachaPackContent { TemplateId = Knight, Rate = (int)g[1] }, new FreeGachaPackContent { TemplateId = Archer, Rate = (int)g[2] }, new FreeGachaPackContent { TemplateId = Mage, Rate = (int)g[3] } },
            };
        }
        dm.GachaMenu = new List<GachaMenuItem>
        {
            new GachaMenuItem { Id = "1", Type = "REGULAR", CostSpriteName = "gacha_coin", Cost = 1, AssetBundleIds = new List<int> { 1 }, PinatasAmount = 1, GachaSceneTextKey = "gacha_regular" },
            new GachaMenuItem { Id = "2", Type = "PREMIUM", CostSpriteName = "mobacoin", Cost = 300, AssetBundleIds = new List<int> { 2 }, PinatasAmount = 1, GachaSceneTextKey = "gacha_premium" },
            new GachaMenuItem { Id = "3", Type = "FREE", CostSpriteName = "free", Cost = 0, DailyGachaId = "basic_pinata_gacha", AssetBundleIds = new List<int> { 3 }, PinatasAmount = 3, GachaSceneTextKey = "gacha_daily" },
        };
        dm.DailyGachaPacks = new Dictionary<string, DailyGachaPack>
        {
            { "basic_pinata_gacha_1", new DailyGachaPack { Content = new List<DailyGachaContent> { new DailyGachaContent { ItemId = ItemAp, Amount = 5 }, new DailyGachaContent { ItemId = ItemHeart, Amount = 1 }, new DailyGachaContent { ItemId = ItemGachaCoin, Amount = 1 } } } },
            { "basic_pinata_gacha_2", new DailyGachaPack { Content = new List<DailyGachaContent> { new DailyGachaContent { ItemId = Mine, Amount = 2 }, new DailyGachaContent { ItemId = ItemContinue, Amount = 1 }, new DailyGachaContent { ItemId = ItemAp, Amount = 3 } } } },
        };
        dm.Gifts = new Dictionary<string, Gift>
        {
            { "gift_ap", new Gift { Id = "gift_ap", ItemId = ItemAp, Rate = 0.6f, Amount = 3 } },
            { "gift_heart", new Gift { Id = "gift_heart", ItemId = ItemHeart, Rate = 0.3f, Amount = 1 } },
            { "gift_coin", new Gift { Id = "gift_coin", ItemId = ItemGachaCoin, Rate = 0.1f, Amount = 1 } },
        };
        dm.CodeRewards = new List<CodeReward> { new CodeReward { Id = "WELCOME" } };
        dm.LotFreeHeroes = new List<LotFreeHero> { new LotFreeHero { Id = Knight } };
    }

    static void BuildMeta(DataModel dm)
    {
        dm.Achievements = new Dictionary<string, Achievement>
        {
            { "ach_quests", new Achievement { Id = "ach_quests", Name = "Forest Hero", Description = "Complete two quests in the forest.", Icon = "Achievements/ach_quests", TrophyAsset = "trophy_gold", Type = "questComplete", AssetBundleId = 0,
                AndConditions = new List<AndCondition> { new AndCondition { Id = "1", DistinctiveElementAmount = 2, OrConditions = new List<OrConditions> { new OrConditions { QuestId = "", RegionId = "R001", TargetId = "", DistinctiveElement = "questPassed" } } } } } },
            { "ach_first", new Achievement { Id = "ach_first", Name = "First Victory", Description = "Complete your first quest.", Icon = "Achievements/ach_first", TrophyAsset = "trophy_bronze", Type = "questComplete", AssetBundleId = 0,
                AndConditions = new List<AndCondition> { new AndCondition { Id = "1", DistinctiveElementAmount = 1, OrConditions = new List<OrConditions> { new OrConditions { QuestId = "R001L01", RegionId = "", TargetId = "", DistinctiveElement = "questPassed" } } } } } },
            { "ach_training", new Achievement { Id = "ach_training", Name = "Trainer", Description = "Train your heroes and spend AP on them.", Icon = "Achievements/ach_training", TrophyAsset = "trophy_silver", Type = "heroes", AssetBundleId = 0,
                AndConditions = new List<AndCondition>
                {
                    new AndCondition { Id = "1", DistinctiveElementAmount = 3, OrConditions = new List<OrConditions> { new OrConditions { QuestId = "", RegionId = "", TargetId = "", DistinctiveElement = "heroAp" } } },
                    new AndCondition { Id = "2", DistinctiveElementAmount = 1, OrConditions = new List<OrConditions> { new OrConditions { QuestId = "", RegionId = "", TargetId = "", DistinctiveElement = "spendAp" } } },
                } } },
        };
        dm.AssetBundles = new Dictionary<int, AssetBundleDataModel>();
        dm.AssetBundleDefinitions = new Dictionary<string, AssetBundleDefinitionList>();
        foreach (string id in new[] { "heroes", "enemies", "achievements", "gachaMenu", "princessEntityAsset" })
        {
            dm.AssetBundleDefinitions[id] = new AssetBundleDefinitionList { AssetBundles = new Dictionary<int, AssetBundleDataModel>() };
        }
        dm.AssetBundleHashGroups = new Dictionary<string, AssetBundleHashGroup>();
        foreach (string id in new[] { "heroIcons", "princessIcons", "princessAngryFaces", "characterDialogSprites", "princessRevengeParticles" })
        {
            dm.AssetBundleHashGroups[id] = new AssetBundleHashGroup { AssetBundleHashes = new Dictionary<string, string>() };
        }
        dm.TileSetHashs = new Dictionary<string, TileSetHash>();
        foreach (TileSet t in dm.Maps["map_R001L01"].Tilesets) dm.TileSetHashs[t.Name] = new TileSetHash { Id = t.Name };
    }
}
