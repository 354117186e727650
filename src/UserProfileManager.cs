/*
 * Owns the player's single UserProfile and keeps it current from server JSON. UpdateUserProfile
 * creates the profile on the first call and starts the once-per-second heart recharge coroutine.
 * It then fills that same object from the JSON and notifies Updated listeners before running the
 * caller's callback. The static parse helpers turn JSON arrays into dictionaries keyed by each
 * entry's id. WaitForUserProfile lets callers wait until the first update has created the profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
public class UserProfileManager : Singleton<UserProfileManager> {
	public delegate void UpdatedCallback(UserProfile newUserProfile);
	/// <summary>
	/// Raised after every UpdateUserProfile with the updated profile; handlers run before the
	/// caller's callback.
	/// </summary>
	public event UpdatedCallback Updated;

	// Call all listeners
	void OnUpdated() {
		// The event is null when nobody has subscribed, so invoking it without this check would
		// throw.
		if (Updated != null) {
			Updated(this.userProfile);
		}
	}

	private UserProfile					_userProfile;
	/// <summary>
	/// Reassigned to the preferences storage on every profile update.
	/// </summary>
	public KeyValueStorage				kvs;

	// Getter and Setter for readability
	public UserProfile userProfile {
		get {
			return _userProfile;
		}
	}

	public bool UserProfileExist {
		get {
			return !(_userProfile == null);
		}
	}

	#region INITIALIZATION
	/// <summary>
	/// Yields one frame at a time until the first UpdateUserProfile call creates the profile; it
	/// never finishes if no update comes.
	/// </summary>
	public IEnumerator WaitForUserProfile () {
		while (this.userProfile == null) {
			yield return 0;
		}
	}

	public void Init() {
	}
	
	#endregion

	#region UPDATE THE USER PROFILE FROM A JSON
	public void UpdateUserProfile (JsonData newUserProfileJson, Action cb) {
		
		// Get instance if it doesnt exit
		if (this._userProfile == null) {
			// Only the first update creates the profile and starts UpdateQuestEnergy, so one
			// recharge loop runs however many updates arrive.
			this._userProfile = new UserProfile();

			// Start th UpdateQuestEnergy co Routine only for new Profiles
			StartCoroutine(UpdateQuestEnergy());
		}

		this.kvs = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES);
		
		// Parsing writes into the existing profile object and returns it, so listeners get the
		// same instance on every update.
		UserProfile newUserProfile = ParseUserProfile(newUserProfileJson, _userProfile);

		this.OnUpdated();

		cb();
	}
	
	/// <summary>
	/// A key is applied only when it is present and non-null, so a partial JSON changes just those
	/// fields and leaves the rest as they were.
	/// </summary>
	static	UserProfile ParseUserProfile (JsonData json, UserProfile profile) {
		profile.jsonSource = json;

		string key = "fbId";
		if (json.ContainsAndNotNull(key)) {
			profile.fbId = json[key].GetString();
		}
		key = "turns";
		if (json.ContainsAndNotNull(key)) {
			profile.turns = json[key].GetInt();
		}
		key = "lastCheckTimeStampAchievements";
		if (json.ContainsAndNotNull(key)) {
			profile.lastCheckTimeStampAchievements = json[key].GetLong();
		}
		key = "gachas";
		if (json.ContainsAndNotNull(key)) {
			// The gacha array is read twice: once into a dictionary keyed by id and once to sum
			// the amounts.
			profile.gachas = ParseEarnedGachas(json[key].GetJsonData());
			profile.totalFreeGachasCoins = CountEarnedGachas(json[key].GetJsonData());
		}
		key = "apAmount";
		if (json.ContainsAndNotNull(key)) {
			profile.apAmount = json[key].GetInt();
		}
		key = "userMobacoins";
		if (json.ContainsAndNotNull(key)) {
			profile.userMobacoins = json[key].GetInt();
		}
		key = "freePoints";
		if (json.ContainsAndNotNull(key)) {
			profile.freeAPpoints = json[key].GetInt();
		}
		key = "heroes";
		if (json.ContainsAndNotNull(key)) {
			profile.ownedHeroCards = ParsePlayerHeroCards(json[key].GetJsonData());
		}
		key = "decks";
		if (json.ContainsAndNotNull(key)) {
			profile.decks = ParsePlayerDecks(json[key].GetJsonData());
		}
		key = "level";
		if (json.ContainsAndNotNull(key)) {
			profile.level = ParsePlayerLevel(json[key].GetJsonData());
		}
		key = "xp";
		if (json.ContainsAndNotNull(key)) {
			profile.xp = ParsePlayerXP(json[key].GetJsonData());
		}
		key = "questsProgress";
		if (json.ContainsAndNotNull(key)) {
			profile.questsProgress = ParsePlayerQuestProgress(json[key].GetJsonData());
		}
		key = "achievements";
		if (json.ContainsAndNotNull(key)) {
			profile.unlockedAchievements = ParsePlayerUnlockedAchievements(json[key].GetJsonData());
		}
		key = "rewards";
		if (json.ContainsAndNotNull(key)) {
			profile.rewards = ParsePlayerRewards(json[key].GetJsonData());
		}
		key = "settings";
		if (json.ContainsAndNotNull(key)) {
			profile.settings = ParseSettings(json[key].GetJsonData());
		}
		key = "collections";
		if (json.ContainsAndNotNull(key)) {
			JsonData collectionsJson = json[key].GetJsonData();
			// Collections holds nested heroes and enemies arrays, each parsed into records keyed
			// by templateId.
			key = "heroes";
			if (collectionsJson.ContainsAndNotNull(key)) {
				profile.heroCollectionRecords = ParsePlayerCharacterCollectionRecords(collectionsJson[key].GetJsonData());
			}
			key = "enemies";
			if (collectionsJson.ContainsAndNotNull(key)) {
				profile.enemyCollectionRecords = ParsePlayerCharacterCollectionRecords(collectionsJson[key].GetJsonData());
			}
		}
		key = "trophies";
		if (json.ContainsAndNotNull(key)) {
			profile.earnedTrophies = ParsePlayerTrophies(json[key].GetJsonData());
		}
		key = "continueItems";
		if (json.ContainsAndNotNull(key)) {
			profile.continueItems = json[key].GetInt();
		}
		key = "spells";
		if (json.ContainsAndNotNull(key)) {
			profile.spells = ParseSpecialPowers(json[key].GetJsonData());
		}
		key = "lastGetHeartAt";
		if (json.ContainsAndNotNull(key)) {
			profile.lastHeartRecharge = ParseLastHeartRecharge(json[key].GetJsonData());
		}
		key = "name";
		if (json.ContainsAndNotNull(key)) {
			profile.username = json[key].GetString();
		}
		key = "tutorialStep";
		if (json.ContainsAndNotNull(key)) {
			// Enum.Parse takes the value's name as a string and throws ArgumentException for a
			// name the enum lacks.
			profile.tutorialState = (UserProfile.TutorialState) Enum.Parse(typeof(UserProfile.TutorialState), json[key].GetString());
		}
		key = "postTutorialStep";
		if (json.ContainsAndNotNull(key)) {
			profile.postTutorialState = (PostTutorialState.Step) Enum.Parse(typeof(PostTutorialState.Step), json[key].GetString());
		}
		key = "gachaPostTutorialStep";
		if (json.ContainsAndNotNull(key)) {
			// An empty string maps to NotActiveYet instead of going through Enum.Parse, which
			// would throw on it.
			if (json[key].GetString().Equals (string.Empty)) {
				profile.gachaPostTutorialState = GachaPostTutorialState.Step.NotActiveYet;
			} else {
				profile.gachaPostTutorialState = (GachaPostTutorialState.Step) Enum.Parse (typeof (GachaPostTutorialState.Step), json[key].GetString());
			}
		}
		key = "mobagePic";
		if (json.ContainsAndNotNull(key)) {
			profile.thumbnailUrl = json[key].GetString();
		}
		key = "mobageId";
		if (json.ContainsAndNotNull(key)) {
			profile.id = json[key].GetInt();
		}
		key = "registrationTs";
		if (json.ContainsAndNotNull(key)) {
			profile.registrationTs = json[key].GetInt();
		}
		key = "firstPurchase";
		if (json.ContainsAndNotNull(key))
		{
			profile.firstPurchase = json[key].GetInt();
		}
		key = "totalPaid";
		if (json.ContainsAndNotNull(key))
		{
			profile.totalPaid = json[key].GetInt();
		}
		// Takes the first key the decks dictionary enumerates as the current deck; with no decks,
		// currentDeckId keeps its old value.
		foreach (string deckId in profile.decks.Keys) {
			profile.currentDeckId = deckId;
			break;
		}
		
		return profile;
	}
	
	/// <summary>
	/// Dictionary.Add throws on a duplicate id, so one repeated entry in any of these arrays stops
	/// the whole profile parse.
	/// </summary>
	static Dictionary<string, EarnedGachas> ParseEarnedGachas (JsonData json) {
		Dictionary<string, EarnedGachas> result = new Dictionary<string, EarnedGachas>();
		
		for (int i = 0; i < json.Count; i++) {
			EarnedGachas earnedGachas = EarnedGachas.ParseFromJson(json[i].GetJsonData());
			result.Add(earnedGachas.id, earnedGachas);
		}
		
		return result;
	}

	/// <summary>
	/// Sums amount over all entries: amounts 2 and 3 give 5, and an empty array gives 0.
	/// </summary>
	static int CountEarnedGachas (JsonData json) {
		int totalAmount = 0;

		for (int i = 0; i < json.Count; i++) {
			EarnedGachas earnedGachas = EarnedGachas.ParseFromJson(json[i].GetJsonData());
			totalAmount += earnedGachas.amount;
		}
		
		return totalAmount;
	}
	
	static Dictionary<string, TowerEntityDefinition> ParsePlayerHeroCards (JsonData json) {
		Dictionary<string, TowerEntityDefinition> result = new Dictionary<string, TowerEntityDefinition>();
		
		for (int i = 0; i < json.Count; i++) {
			JsonData jsonData = json[i].GetJsonData();
			// Copies the server's _id into id before the entry reaches the hero constructor.
			jsonData["id"] = jsonData["_id"];
			TowerEntityDefinition hero = new TowerEntityDefinition(jsonData);
			result.Add(hero.id, hero);
		}
		
		return result;
	}
	
	static Dictionary<string, Deck> ParsePlayerDecks (JsonData json) {
		Dictionary<string, Deck> result = new Dictionary<string, Deck>();
		
		for (int i = 0; i < json.Count; i++) {
			Deck deck = Deck.ParseFromJson(json[i].GetJsonData());
			result.Add(deck.id, deck);
		}
		
		return result;
	}
	
	static Dictionary<string, QuestProgressDataModel> ParsePlayerQuestProgress (JsonData json) {
		Dictionary<string, QuestProgressDataModel> result = new Dictionary<string, QuestProgressDataModel>();
		
		for (int i = 0; i < json.Count; i++) {
			QuestProgressDataModel quest = QuestProgressDataModel.ParseFromJson(json[i].GetJsonData());
			result.Add(quest.id, quest);
		}
		
		return result;
	}

	/// <summary>
	/// Never lowers the level: with a stored level of 5, an incoming 3 returns 5, while 7 replaces
	/// it. It reads the profile through the singleton, which is the same profile being parsed.
	/// </summary>
	static int ParsePlayerLevel (JsonData json){
		if (json.GetInt() > UserProfileManager.instance.userProfile.level){
			return json.GetInt();
		} else {
			return UserProfileManager.instance.userProfile.level;
		}
	}
	
	static int ParsePlayerXP (JsonData json){
		return json.GetInt();
	}
	
	static Dictionary<string, UnlockedAchievementsDataModel> ParsePlayerUnlockedAchievements (JsonData json) {
		Dictionary<string, UnlockedAchievementsDataModel> result = new Dictionary<string, UnlockedAchievementsDataModel>();
		
		for (int i = 0; i < json.Count; i++) {
			UnlockedAchievementsDataModel unlockedAchievement = UnlockedAchievementsDataModel.ParseFromJson(json[i].GetJsonData());
			result.Add(unlockedAchievement.id, unlockedAchievement);
		}
		
		return result;
	}
	
	static Dictionary<string, EarnedRewardsPlayerData> ParsePlayerRewards (JsonData json) {
		Dictionary<string, EarnedRewardsPlayerData> result = new Dictionary<string, EarnedRewardsPlayerData>();
		
		for (int i = 0; i < json.Count; i++) {
			JsonData reward = json[i].GetJsonData();
			EarnedRewardsPlayerData earnedRewardsPlayerData = EarnedRewardsPlayerData.ParseFromJson(reward);
			result.Add(earnedRewardsPlayerData.id, earnedRewardsPlayerData);
		}
		
		return result;
	}
	
	/// <summary>
	/// Reads pushNotifications with an explicit bool cast; no other setting is taken from this
	/// object.
	/// </summary>
	static Settings ParseSettings (JsonData json) {
		Settings settings = new Settings {
			PushNotifications = (bool) json["pushNotifications"]
		};
		
		return settings;
	}
	
	static Dictionary<string, EarnedTrophiesPlayerData> ParsePlayerTrophies (JsonData json){
	Dictionary<string, EarnedTrophiesPlayerData> result = new Dictionary<string, EarnedTrophiesPlayerData>();
		
		for (int i = 0; i < json.Count; i++) {
			EarnedTrophiesPlayerData earnedTrophies = EarnedTrophiesPlayerData.ParseFromJson(json[i].GetJsonData());
			result.Add(earnedTrophies.id, earnedTrophies);
		}
		
		return result;
	}
	
	static Dictionary<string, CharacterCollectionRecord> ParsePlayerCharacterCollectionRecords (JsonData json) {
		Dictionary<string, CharacterCollectionRecord> result = new Dictionary<string, CharacterCollectionRecord>();
		
		for (int i = 0; i < json.Count; i++) {
			CharacterCollectionRecord collectionRecord = CharacterCollectionRecord.ParseFromJson(json[i].GetJsonData());
			result.Add(collectionRecord.templateId, collectionRecord);
		}
		
		return result;
	}
	
	static Dictionary<string, CharacterCollectionRecord> ParsePlayerEnemyCollectionRecords (JsonData json) {
		Dictionary<string, CharacterCollectionRecord> result = new Dictionary<string, CharacterCollectionRecord>();
		
		for (int i = 0; i < json.Count; i++) {
			CharacterCollectionRecord collectionRecord = CharacterCollectionRecord.ParseFromJson(json[i].GetJsonData());
			result.Add(collectionRecord.templateId, collectionRecord);
		}
		
		return result;
	}

	/// <summary>
	/// Each entry names a spell template by spellId and carries an amount that becomes the
	/// quantity.
	/// </summary>
	static Dictionary<string, SpecialPowerDefinition> ParseSpecialPowers (JsonData json){
		Dictionary<string, SpecialPowerDefinition> result = new Dictionary<string, SpecialPowerDefinition>();
		for (int i = 0; i < json.Count; i++) {
			SpecialPowerDefinition spellDefinition = GetSPecialPoweDefinition(json[i].GetJsonData());
			result.Add(spellDefinition.id, spellDefinition);
		}		
		return result;
	}

	static long ParseLastHeartRecharge (JsonData json){
		long result = (long) json;
		return result;
	}

	/// <summary>
	/// Builds the tower-side definition from the spell template. All three known types copy asset,
	/// cooldown, prefab name and draggable; STICKYBOMB also copies duration and radius, FRENZY
	/// copies duration, and MINE copies neither. Any other type returns null.
	/// </summary>
	static SpecialPowerDefinition GetSPecialPoweDefinition(JsonData json) {
		EarnedTrophiesPlayerData EarnedTrophies = new EarnedTrophiesPlayerData();
		string idTemplate = (string) json["spellId"];
		Spell template = DataModel.current.Spells[idTemplate];

		SpecialPowerDefinition towerSpell = null;
		switch (template.Type) {
		case "STICKYBOMB":
			towerSpell = new SpecialPowerStickyBombDefinition();
			towerSpell.asset2d = template.Asset2d;
			towerSpell.cooldown = template.Cooldown;
			towerSpell.duration = template.Duration;
			towerSpell.prefabName = template.PrefabName;
			towerSpell.draggable = template.IsDraggable;
			(towerSpell as SpecialPowerStickyBombDefinition).radius=template.Radius;
			break;
		case "MINE":
			towerSpell = new SpecialPowerMineDefinition();
			towerSpell.asset2d = template.Asset2d;
			towerSpell.cooldown = template.Cooldown;
			towerSpell.prefabName = template.PrefabName;
			towerSpell.draggable = template.IsDraggable;
			break;
		case "FRENZY":
			towerSpell = new SpecialPowerFrenzyDefinition();
			towerSpell.asset2d = template.Asset2d;
			towerSpell.cooldown = template.Cooldown;
			towerSpell.prefabName = template.PrefabName;
			towerSpell.draggable = template.IsDraggable;
			towerSpell.duration = template.Duration;
			break;
		}
		// Sets audio clip, id and quantity for each recognised type.
		if (towerSpell != null) {
			towerSpell.audioClipName = template.AudioClipName;
			towerSpell.id = idTemplate;
			towerSpell.quantity = json["amount"].GetInt();
		}
		return towerSpell;
	}
	#endregion

	#region INTEGRITY CHECKS
	/// <summary>
	/// Because of Conditional, calls to this method are dropped unless the ASSERT symbol is defined
	/// when building.
	/// </summary>
	[System.Diagnostics.Conditional("ASSERT")]
	static void CheckIntegrity (UserProfile userProfile) {
		Assert.NotNull(userProfile);
	}
	#endregion
	
	#region Heart Recharge
	/// <summary>
	/// Runs forever, once per second, recomputing turns, lastHeartRecharge and nextHeartAt from
	/// server time instead of counting ticks.
	/// </summary>
	public IEnumerator UpdateQuestEnergy ()
	{
		long count = 0;

		long refillRate = long.Parse(DataModel.current.GameParameters["heartRefillInterval"].Value);
		int lastTurns = 0;

		while (true) {
			yield return new WaitForSeconds(1);

			count += 1000;

			int turns = UserProfileManager.instance.userProfile.GetTurns();
			long lastRecharge = UserProfileManager.instance.userProfile.GetLastHeartRecharge();

			long delta = 0;
			long nextLastRecharge = 0;
			//if we are recharging from max we have to substract the delta of nextRefill - these two have to show the same at max hearts
			if (UserProfileManager.instance.userProfile.lostHeartFromMaxAt != 0 || (lastTurns == Mathf.Min(new [] { int.Parse(DataModel.current.GameParameters["maxHearts"].Value)}) && UserProfileManager.instance.userProfile.GetTurns() < lastTurns)) {
				if(UserProfileManager.instance.userProfile.lostHeartFromMaxAt == 0){
					UserProfileManager.instance.userProfile.lostHeartFromMaxAt = TimeUtility.ServerTs;
				}
				delta = TimeUtility.ServerTs - UserProfileManager.instance.userProfile.lostHeartFromMaxAt - 1000;
				nextLastRecharge = UserProfileManager.instance.userProfile.lostHeartFromMaxAt;
			}  else {
				delta = TimeUtility.ServerTs - lastRecharge - 1000;
				nextLastRecharge = UserProfileManager.instance.userProfile.lastHeartRecharge; 
			}
			// Counts whole refills: with refillRate 300000 and delta 650000 this is 2,
			// lastHeartRecharge advances by 600000 and nextHeartAt becomes 0; with delta 100000
			// nothing refills and nextHeartAt is 200000.
			int recharges = Mathf.FloorToInt(delta/refillRate);

			//if we recharged at least one heart we reset the max heart point
			if(recharges!=0){
				// Once a heart has been added, the from-max stamp is cleared so later ticks
				// measure from lastHeartRecharge.
				UserProfileManager.instance.userProfile.lostHeartFromMaxAt = 0;
			}
			
			// Caps hearts at maxHearts, so refills beyond the maximum are dropped.
			UserProfileManager.instance.userProfile.turns = Mathf.Min(int.Parse(DataModel.current.GameParameters["maxHearts"].Value), turns + recharges);
			UserProfileManager.instance.userProfile.lastHeartRecharge = nextLastRecharge + (recharges * refillRate);
			UserProfileManager.instance.userProfile.nextHeartAt = (long) Mathf.Max(refillRate - delta, 0);
			
			// Keeps this tick's starting count, which the next tick compares with maxHearts to
			// detect a fresh drop.
			lastTurns = turns;
		}
	}
	#endregion

	#region XP Switch
	/// <summary>
	/// Scans for the UserLevels entry whose Id equals level minus one as a string, so level 3 looks
	/// for "2"; returns 0 when none matches.
	/// </summary>
	public static int getMaxXpLimitForLevel(int level){
		int result = 0;
		foreach (KeyValuePair<string, UserLevel> userLevel in DataModel.current.UserLevels){
			if (userLevel.Value.Id == (level-1).ToString()){
				result = userLevel.Value.Xp;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Does the same lookup as getMaxXpLimitForLevel but returns HeroCapacity instead of Xp.
	/// </summary>
	public static int getHeroCapacityForLevel(int level){
		int result = 0;
		foreach (KeyValuePair<string, UserLevel> userLevel in DataModel.current.UserLevels){
			if (userLevel.Value.Id == (level-1).ToString()){
				result = userLevel.Value.HeroCapacity;
				break;
			}
		}
		return result;
	}

	#endregion
}
