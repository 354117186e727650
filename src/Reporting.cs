using UnityEngine;
using System;
using System.Collections.Generic;

public class Reporting{

	public enum heroAction{
		buyTower,
		upgrade,
		sell
	}	
	public enum login_type{
		GUEST,
		FACEBOOK,
		MOBAGE
	}
	public static string quest_start_id = string.Empty;
	public static string gacha_guid = string.Empty;
	public static string last_step = "booting";
	public static string last_wave = string.Empty;

	public static string TUT_STEP_0 = "TUTSTEP0";
	public static string TUT_STEP_1 = "TUTSTEP1";
	public static string TUT_STEP_2 = "TUTSTEP2";
	public static string TUT_STEP_3 = "TUTSTEP3";
	public static string TUT_STEP_4 = "TUTSTEP4";
	public static string TUT_STEP_5 = "TUTSTEP5";
	public static string TUT_STEP_6 = "TUTSTEP6";
	public static string TUT_STEP_7 = "TUTSTEP7";
	public static string TUT_STEP_8 = "TUTSTEP8";
	public static string TUT_STEP_9 = "TUTSTEP9";
	public static string TUT_STEP_10 = "TUTSTEP10";
	public static string TUT_STEP_11 = "TUTSTEP11";
	public static string TUT_STEP_12 = "TUTSTEP12";
	public static string TUT_STEP_13 = "TUTSTEP13";
	public static string TUT_STEP_14 = "TUTSTEP14";
	public static string TUT_STEP_15 = "TUTSTEP15";
	public static string TUT_STEP_16 = "TUTSTEP16";
	public static string TUT_STEP_16_REPLAY = "TUTSTEP16REPLAY";
	public static string TUT_STEP_17 = "TUTSTEP17";
	public static string TUT_STEP_18 = "TUTSTEP18";
	public static string TUT_STEP_19 = "TUTSTEP19";
	public static string TUT_STEP_20 = "TUTSTEP20";
	public static string TUT_STEP_21 = "TUTSTEP21";
	public static string TUT_STEP_22 = "TUTSTEP22";
	public static string TUT_STEP_23 = "TUTSTEP23";
	public static string TUT_STEP_24 = "TUTSTEP24";
	public static string TUT_STEP_25 = "TUTSTEP25";
	public static string TUT_STEP_26 = "TUTSTEP26";
	public static string TUT_STEP_27 = "TUTSTEP27";
	public static string TUT_STEP_28 = "TUTSTEP28";
	public static string TUT_STEP_29 = "TUTSTEP29";
	public static string TUT_STEP_30 = "TUTSTEP30";
	public static string TUT_STEP_31 = "TUTSTEP31";
	public static string TUT_STEP_32 = "TUTSTEP32";
	public static string TUT_STEP_33 = "TUTSTEP33";
	public static string TUT_STEP_34 = "TUTSTEP34";
	public static string TUT_STEP_35 = "TUTSTEP35";
	public static string TUT_STEP_36 = "TUTSTEP36";
	public static string TUT_STEP_37 = "TUTSTEP37";
	public static string TUT_STEP_38 = "TUTSTEP38";
	public static string TUT_STEP_39 = "TUTSTEP39";
	public static string TUT_STEP_40 = "TUTSTEP40";
	public static string TUT_STEP_41 = "TUTSTEP41";
	public static string TUT_STEP_42 = "TUTSTEP42";
	public static string TUT_STEP_43 = "TUTSTEP43";
	public static string TUT_STEP_44 = "TUTSTEP44";
	public static string TUT_STEP_45 = "TUTSTEP45";
	public static string TUT_STEP_46 = "TUTSTEP46";
	public static string TUT_STEP_47 = "TUTSTEP47";
	public static string TUT_STEP_48 = "TUTSTEP48";
	public static string TUT_STEP_49 = "TUTSTEP49";
	public static string TUT_STEP_50 = "TUTSTEP50";
	public static string TUT_STEP_51 = "TUTSTEP51";
	public static string TUT_STEP_52 = "TUTSTEP52";
	public static string TUT_STEP_53 = "TUTSTEP53";
	public static string TUT_STEP_54 = "TUTSTEP54";
	public static string TUT_STEP_55 = "TUTSTEP55";
	public static string TUT_STEP_56 = "TUTSTEP55";
	public static string TUT_STEP_57 = "TUTSTEP55";
	public static string TUT_STEP_58 = "TUTSTEP55";
	public static string TUT_STEP_59 = "TUTSTEP55";
	public static string TUT_STEP_60 = "TUTSTEP55";

	public static void Error(string error){

		LitJson.JsonData eventPayload = NewJsonObject();

		// For some reason the portal drops if we send an error longer than that
		if (error != null && error.Length > 1000){
			error = error.Substring(0, 1000) + "...";
		}
		if (error != null){
			error = error.Replace('\n', ' ');
		}

		eventPayload["err"] = error;
		Report("ERR", eventPayload, false);

	}

	private static LitJson.JsonData NewJsonObject(){
		LitJson.JsonData newObject = new LitJson.JsonData();
		newObject.SetJsonType(LitJson.JsonType.Object);
		return newObject;
	}

	private static void Report(string evid,
	                           LitJson.JsonData payload,
	                           bool includePlayerState){
		
		// By default create the JSONObject just in case we need it
		LitJson.JsonData gameObjectPlayerState = NewJsonObject();

		if (includePlayerState){

			// Add extra coordinates to the payload, if so desired
			gameObjectPlayerState = GetPlayerState();
			
		}
		
		#if UNITY_EDITOR || UNITY_ANDROID
		Debug.Log("[Analytics] EVID:  " + evid);
		foreach (KeyValuePair<string, LitJson.JsonData> field in payload.object_list)  {
			Debug.Log("[Analytics] PAYLOAD:  " + field.Key + " : " + field.Value.ToString());
		}
		foreach (KeyValuePair<string, LitJson.JsonData> field in gameObjectPlayerState.object_list)  {
			Debug.Log("[Analytics] PLSTATE:  " + field.Key + " : " + field.Value.ToString());
		}
		#endif
		
		Mobage.Analytics.reportGameEvent(evid,
		                                 payload.ToJson().ToString(),
		                                 gameObjectPlayerState.ToJson().ToString());
		
	}

	private static LitJson.JsonData GetPlayerState(){

		LitJson.JsonData playerState = NewJsonObject();

		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;

		if (userProfile != null){
			playerState["uid"] = userProfile.getUid();
			playerState["lives"] = userProfile.GetTurns().ToString();
			playerState["att_pts"] = userProfile.apAmount.ToString();
			playerState["rank"] = userProfile.level.ToString();
			playerState["bronze_total"] = userProfile.getBronzeTrophiesAmount().ToString();
			playerState["silver_total"] = userProfile.getSilverTrophiesAmount().ToString();
			playerState["gold_total"] = userProfile.getGoldTrophiesAmount().ToString();
			playerState["reg_at"] = userProfile.registrationTs.ToString();
			playerState["first_purchase"] = userProfile.firstPurchase.ToString();
			playerState["total_paid"] = userProfile.totalPaid.ToString();
			playerState["free_coins"] = Singleton<UserProfileManager>.instance.userProfile.totalFreeGachasCoins.ToString();
			playerState["gems"] = Singleton<UserProfileManager>.instance.userProfile.userMobacoins.ToString();
			
			List<string> spells = new List<string>();
			foreach (KeyValuePair<string, SpecialPowerDefinition> spell in userProfile.spells){
				spells.Add(spell.Key+":"+spell.Value.quantity.ToString());
			}
			string s_spells = string.Join(",", spells.ToArray());
			playerState["spells_inv"] = s_spells;

			string highestquestclear = string.Empty;
			int Seq = 0;
			foreach (QuestProgressDataModel questProgress in Singleton<UserProfileManager>.instance.userProfile.questsProgress.Values){
				if (Seq < DataModel.current.Quests[questProgress.id].Seq){
					Seq = DataModel.current.Quests[questProgress.id].Seq;
					highestquestclear = questProgress.id;
				}
			}
			playerState["highestquestclear"] = highestquestclear.ToString();

		
			// Count how many card of each template id the player has at this time
			Dictionary<string, int> cardsCountDic = new Dictionary<string, int>();
			foreach (KeyValuePair<string, TowerEntityDefinition> towerEntityPair in userProfile.ownedHeroCards){
				if (!cardsCountDic.ContainsKey(towerEntityPair.Value.templateId)){
					cardsCountDic.Add(towerEntityPair.Value.templateId, 0);
				}
				cardsCountDic[towerEntityPair.Value.templateId]++;
			}
			
			string[] s_cards = new string[cardsCountDic.Count];
			int count = 0;
			foreach (KeyValuePair<string, int> miau in cardsCountDic){
				s_cards[count] = miau.Key+":"+miau.Value;
				count++;
			}
			playerState["cards"] = string.Join(",", s_cards);
		}
		
		playerState["hw_type"] = getHWType();
		playerState["hw_os"] = getOS();

		playerState["sysleng"] = getSysLeng();

		return playerState;


	}

	private static string FormatString(string s){
		return s.Replace(" ",string.Empty);
	}

	private static int FormatPercent(float f){
		return Mathf.RoundToInt(f*100);
	}

	public static void GameRegistration(){
		LitJson.JsonData EVENT_GAMEREGISTER = NewJsonObject();
		string key = "GAMEREGISTER";
		Report(key, EVENT_GAMEREGISTER, true);
	}

	public static void NewWave(string quest_id, string wave){
		LitJson.JsonData EVENT_NEWWAVE = NewJsonObject();
		string key = "NEWWAVE";
		EVENT_NEWWAVE["quest_id"] = quest_id.ToString();
		EVENT_NEWWAVE["wave"] = wave;
		last_wave = wave;
		Report(key, EVENT_NEWWAVE, true);
	}

	public static void PushNotification(string push_source, string ref_uid){
		LitJson.JsonData EVENT_PNOTIFICATION = NewJsonObject();
		string key = "PNOTIFICATION";
		EVENT_PNOTIFICATION["push_source"] = push_source.ToString();
		EVENT_PNOTIFICATION["ref_uid"] = ref_uid.ToString();
		Report(key, EVENT_PNOTIFICATION, true);
	}

	public static void TutorialStep (string step){
		LitJson.JsonData EVENT_TUTSTEP = NewJsonObject();
		string key = "TUTSTEPCOMPLED";
		EVENT_TUTSTEP["step"] = step.ToString();
		Report(key, EVENT_TUTSTEP, true);
	}

	public static void WorldsListdisplayed(){
		LitJson.JsonData EVENT_WORLDLIST = NewJsonObject();
		string key = "WORLDLIST";
		Report(key, EVENT_WORLDLIST, true);
	}

	public static void StageStarted(string quest_id, List<string> cards, string spells_used, string deck_edit, string _quest_start_id, string coins_start, string is_clrd, string current_trophie){

		quest_start_id = _quest_start_id;

		string key = "STAGESTART";
		LitJson.JsonData EVENT_STAGESTART = NewJsonObject();
		EVENT_STAGESTART["quest_id"] = quest_id.ToString();
		
		for(int index = 0; index < cards.Count; index++){
			int cardPos = index + 1;
			string cardReference = "card_"+ cardPos.ToString();
			EVENT_STAGESTART[cardReference.ToString()] = cards[index].ToString();
		}
		EVENT_STAGESTART["spells_used"] = spells_used.ToString();
		EVENT_STAGESTART["deck_edit"] = deck_edit.ToString();
		EVENT_STAGESTART["is_clrd"] = is_clrd.ToString();
		EVENT_STAGESTART["quest_start_id"] = quest_start_id.ToString();
		EVENT_STAGESTART["coins_start"] = coins_start.ToString();
		EVENT_STAGESTART["current_trophie"] = current_trophie.ToString();
		
		Report(key, EVENT_STAGESTART, true);
		GameState.resetStageStartedFlags();
	}

	public static string getJSONValue(LitJson.JsonData json, string key){
		if (json.ContainsAndNotNull(key)){
			return json[key].ToString();
		}
		return string.Empty;
	}

	public static void StageEnded(string nKills, string spells_used, string nContinue, string coins_used, string last_wave, string seconds_played, string used_heroes_qty, string evo1_heroe_qty, string evo2_heroe_qty, string evo3_heroe_qty, string achievements, string earn_rewards_qty, string coin_remain, string monster_pass, string final_result, string princess_reamin, string heroes_sold, string coins_by_selling, string trophy, string tiles_unblocked, string tiles_unblocked_used, string tiles_blocked, string tiles_blocked_used){

		string key = "STAGEEND";
		LitJson.JsonData EVENT_STAGEEND = NewJsonObject();
		EVENT_STAGEEND["enem_killed"] = nKills;
		EVENT_STAGEEND["spell_used"] = spells_used;
		EVENT_STAGEEND["continue_used"] = nContinue;
		EVENT_STAGEEND["coins_used"] = coins_used;
		EVENT_STAGEEND["last_wave"] = last_wave;
		EVENT_STAGEEND["time_spent"] = seconds_played;
		EVENT_STAGEEND["cards_use"] = used_heroes_qty;
		EVENT_STAGEEND["cards_evolve1"] = evo1_heroe_qty;
		EVENT_STAGEEND["cards_evolve2"] = evo2_heroe_qty;
		EVENT_STAGEEND["cards_evolve3"] = evo3_heroe_qty;
		EVENT_STAGEEND["achiev_num"] = achievements;
		EVENT_STAGEEND["rewards_set"] = earn_rewards_qty;
		EVENT_STAGEEND["coin_remain"] = coin_remain;
		EVENT_STAGEEND["monster_pass"] = monster_pass;
		EVENT_STAGEEND["win_lose"] = final_result;
		EVENT_STAGEEND["princess_reamin"] = princess_reamin;
		EVENT_STAGEEND["heroes_sold"] = heroes_sold; //number of hero sold in quest
		EVENT_STAGEEND["coins_by_selling"] = coins_by_selling; //total value of hero sold in quest
		EVENT_STAGEEND["trophy"] = trophy;
		EVENT_STAGEEND["tiles_unblocked"] = tiles_unblocked;
		EVENT_STAGEEND["tiles_unblocked_used"] = tiles_unblocked_used;
		EVENT_STAGEEND["tiles_blocked"] = tiles_blocked;
		EVENT_STAGEEND["tiles_blocked_used"] = tiles_blocked_used;
		EVENT_STAGEEND["quest_start_id"] = quest_start_id;
		quest_start_id = string.Empty;

		Reporting.last_wave = string.Empty;

		Report(key, EVENT_STAGEEND, true);
	}

	public static void HeroSale(string card_spec, string sell_price){
		LitJson.JsonData EVENT_HEROSALE = NewJsonObject();
		string key = "HEROSALE";
		EVENT_HEROSALE["card_spec"] = card_spec.ToString();
		EVENT_HEROSALE["sell_price"] = sell_price.ToString();
		Report(key, EVENT_HEROSALE, true);
	}

	public static void BuyItemPack(string itemPackId, string itemPrice){
		LitJson.JsonData EVENT_BUYITEMPACK = NewJsonObject();
		string key = "BUYITEMPACK";
		EVENT_BUYITEMPACK["itemPackId"] = itemPackId.ToString();
		EVENT_BUYITEMPACK["itemPrice"] = itemPrice.ToString();
		Report(key, EVENT_BUYITEMPACK, true);
	}

	public static void HeroUpgrade(string card_initial_stats, string card_final_stats, string stat_id, string upgrade_number, string upgrade_totals, string training_points_spents, string comp_upg_lane, string comp_upgrades){
		LitJson.JsonData EVENT_HEROUPGRADE = NewJsonObject();
		string key = "HEROUPGRADE";
		EVENT_HEROUPGRADE["card_initial_stats"] = card_initial_stats.ToString();
		EVENT_HEROUPGRADE["card_final_stats"] = card_final_stats.ToString();
		EVENT_HEROUPGRADE["stat_id"] = stat_id.ToString();
		EVENT_HEROUPGRADE["upgrade_number"] = upgrade_number.ToString();
		EVENT_HEROUPGRADE["upgrade_totals"] = upgrade_totals.ToString();
		EVENT_HEROUPGRADE["training_points_spents"] = training_points_spents.ToString();
		EVENT_HEROUPGRADE["comp_upg_lane"] = comp_upg_lane.ToString();
		EVENT_HEROUPGRADE["comp_upgrades"] = comp_upgrades.ToString();
		Report(key, EVENT_HEROUPGRADE, true);
	}

	public static void GachaExecuted(string gacha_type, string gc_id, string currency_id, string guid, string rarityN, string paym){
		gacha_guid = guid.ToString();
		LitJson.JsonData EVENT_GACHAEXEC = NewJsonObject();
		string key = "GACHAEXEC";
		EVENT_GACHAEXEC["gacha_type"] = gacha_type.ToString();
		EVENT_GACHAEXEC["gc_id"] = gc_id.ToString();
		EVENT_GACHAEXEC["currency_id"] = currency_id.ToString();
		EVENT_GACHAEXEC["guid"] = guid.ToString();
		EVENT_GACHAEXEC["rarityN"] = rarityN.ToString();
		EVENT_GACHAEXEC["paym"] = paym.ToString();
		Report(key, EVENT_GACHAEXEC, true);
	}

	public static void  GachaExecData(string heroes_total, string heroes_ids, string heroes_uids, string heroes_skills){
		LitJson.JsonData EVENT_GACHAEXECDATA = NewJsonObject();
		string key = "GACHAEXECDATA";
		EVENT_GACHAEXECDATA["heroes_total"] = heroes_total.ToString();
		EVENT_GACHAEXECDATA["heroes_ids"] = heroes_ids.ToString();
		EVENT_GACHAEXECDATA["heroes_uids"] = heroes_uids.ToString();
		EVENT_GACHAEXECDATA["heroes_skills"] = heroes_skills.ToString();
		EVENT_GACHAEXECDATA["guid"] = gacha_guid;
		Report(key, EVENT_GACHAEXECDATA, true);
	}

	public static void ChangeHeroInDeck(List<string> deckInitial, List<string> deckFinal){
		LitJson.JsonData EVENT_DECKCHANGE = NewJsonObject();
		string key = "DECKCHANGE";
		int index = 0;
		foreach (string currentInitialCard in deckInitial){
			if (Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(currentInitialCard)){
				EVENT_DECKCHANGE["card_"+index+"_ini"] = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[currentInitialCard].templateId;
				index++;
			}
		}
		index = 0;
		foreach (string currentFinalCard in deckFinal){
			if (Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(currentFinalCard)){
				EVENT_DECKCHANGE["card_"+index+"_fin"] = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[currentFinalCard].templateId;
				index++;
			}
		}
		Report(key, EVENT_DECKCHANGE, true);
	}


	public static void AchievementObtained(string ach_id){
		LitJson.JsonData EVENT_ACHVMNTOBT = NewJsonObject();
		string key = "ACHVMNTOBT";
		EVENT_ACHVMNTOBT["ach_id"] = ach_id.ToString();
		Report(key, EVENT_ACHVMNTOBT, true);
	}

	public static void SpellUsed(string spell_id, string quest_id){
		LitJson.JsonData EVENT_SPELLUSED = NewJsonObject();
		string key = "SPELLUSED";
		EVENT_SPELLUSED["spell_id"] = spell_id.ToString();
		EVENT_SPELLUSED["quest_id"] = quest_id.ToString();
		Report(key, EVENT_SPELLUSED, true);
	}

	public static void UserRankUP(string rank_before, string rank_after, string points_before, string points_after, string quest_id){
		LitJson.JsonData EVENT_USERRANKUP = NewJsonObject();
		string key = "USERRANKUP";
		EVENT_USERRANKUP["rank_before"] = rank_before.ToString();
		EVENT_USERRANKUP["rank_after"] = rank_after.ToString();
		EVENT_USERRANKUP["points_before"] = points_before.ToString();
		EVENT_USERRANKUP["points_after"] = points_after.ToString();
		EVENT_USERRANKUP["quest_id"] = quest_id.ToString();
		Report(key, EVENT_USERRANKUP, true);
	}

	public static void FacebookAction(string action_type){
		LitJson.JsonData EVENT_FACEBOOKACTION = NewJsonObject();
		string key = "FACEBOOKACTION";
		EVENT_FACEBOOKACTION["action_type"] = action_type.ToString();
		Report(key, EVENT_FACEBOOKACTION, true);
	}

	public static void GameInvitation(string invite_medium){
		LitJson.JsonData EVENT_GAMEINVITE = NewJsonObject();
		string key = "GAMEINVITE";
		EVENT_GAMEINVITE["invite_medium"] = invite_medium.ToString();
		Report(key, EVENT_GAMEINVITE, true);
	}

	public static void LiveRequest(string friend_id){
//		EVID: LIVEREQUEST
		LitJson.JsonData EVENT_LIVEREQUEST = NewJsonObject();
		string key = "LIVEREQUEST";
		Log.Warning("<Color=yellow> &&&&&& key: " + key + " </color>");
		EVENT_LIVEREQUEST["friend_id"] = friend_id.ToString();
		Report(key, EVENT_LIVEREQUEST, true);
	}

	public static void LiveRecieved(string friend_id, string life_number){
//		EVID: LIVERECIEVE
		LitJson.JsonData EVENT_LIVERECIEVE = NewJsonObject();
		string key = "LIVERECIEVE";
		Log.Warning("<Color=yellow> &&&&&& key: " + key + " </color>");
		EVENT_LIVERECIEVE["friend_id"] = friend_id.ToString();
		EVENT_LIVERECIEVE["life_number"] = life_number.ToString();
		Report(key, EVENT_LIVERECIEVE, true);
	}
	
	public static void LiveClaimed(string friend_id){
//		EVID: LIVECLAIM
		LitJson.JsonData EVENT_LIVECLAIM = NewJsonObject();
		string key = "LIVECLAIM";
		EVENT_LIVECLAIM["friend_id"] = friend_id.ToString();
		Report(key, EVENT_LIVECLAIM, true);
	}

	public static void InboxClic(){
//		EVID: INBOXCLIC
		LitJson.JsonData EVENT_INBOXCLIC = NewJsonObject();
		string key = "INBOXCLIC";
		EVENT_INBOXCLIC["inbox_clic"] = "1";
		Report(key, EVENT_INBOXCLIC, true);
	}

	public static void RateUsClick(string yesOrNot){
//		EVID: RATEUS
		LitJson.JsonData EVENT_RATEUS = NewJsonObject();
		string key = "RATEUS";
		EVENT_RATEUS["answer"] = yesOrNot;
		Report(key, EVENT_RATEUS, true);
	}

	public static void LikeUsClick(string yesOrNot){
//		EVID: LIKEUS
		LitJson.JsonData EVENT_LIKEUS = NewJsonObject();
		string key = "LIKEUS";
		EVENT_LIKEUS["answer"] = yesOrNot;
		Report(key, EVENT_LIKEUS, true);
	}

	public static void FreePinata(string dailyGachaId, string PackIdContents){
//		EVID: FREEPINATA
		LitJson.JsonData EVENT_FREEPINATA = NewJsonObject();
		string key = "FREEPINATA";
		EVENT_FREEPINATA["dailyGachaId"] = dailyGachaId;
		EVENT_FREEPINATA["PackIdContents"] = PackIdContents;
		Report(key, EVENT_FREEPINATA, true);
	}

	public static void ClawClic(){
//		EVID: CLAWCLIC
		LitJson.JsonData EVENT_CLAWCLIC = NewJsonObject();
		string key = "CLAWCLIC";
		Report(key, EVENT_CLAWCLIC, true);
	}

	public static void FastForwardClick(bool isFastForwarded, string quest_start_id, string current_wave, string quest_id){
		string ffString = (isFastForwarded) ? "yes" : "no";
//		EVID: FFCLIC
//		EVPRMS: isaccelerate - yes - no
		LitJson.JsonData EVENT_FFCLIC = NewJsonObject();
		string key = "FFCLIC";
		EVENT_FFCLIC["isaccelerate"] = ffString;
		EVENT_FFCLIC["quest_start_id"] = quest_start_id;
		EVENT_FFCLIC["current_wave"] = current_wave;
		EVENT_FFCLIC["quest_id"] = quest_id;
		Report(key, EVENT_FFCLIC, true);
	}

	public static void PauseClick(bool isPaused, string quest_start_id, string current_wave, string quest_id){
		string ffString = (isPaused) ? "yes" : "no";
//		EVID: PAUSECLIC
//		EVPRMS: isPaused - yes - no
		LitJson.JsonData EVENT_PAUSECLIC = NewJsonObject();
		string key = "PAUSECLIC";
		EVENT_PAUSECLIC["ispaused"] = ffString;
		EVENT_PAUSECLIC["quest_start_id"] = quest_start_id;
		EVENT_PAUSECLIC["current_wave"] = current_wave;
		EVENT_PAUSECLIC["quest_id"] = quest_id;
		Report(key, EVENT_PAUSECLIC, true);
	}

	public static void ConfigClick(string quest_start_id, string current_wave, string quest_id){
//		EVID: CONFIGCLIC
		LitJson.JsonData EVENT_CONFIGCLIC = NewJsonObject();
		string key = "CONFIGCLIC";
		EVENT_CONFIGCLIC["quest_start_id"] = quest_start_id;
		EVENT_CONFIGCLIC["current_wave"] = current_wave;
		EVENT_CONFIGCLIC["quest_id"] = quest_id;
		Report(key, EVENT_CONFIGCLIC, true);		
	}

	public static void HurryWave(string quest_start_id, string current_wave, string acceleratedWaveNum, string quest_id){
//		EVID: HURRYWAVECLIC
		LitJson.JsonData EVENT_HURRYWAVECLIC = NewJsonObject();
		string key = "HURRYWAVECLIC";
		EVENT_HURRYWAVECLIC["acceleratedWaveNum"] = acceleratedWaveNum;
		EVENT_HURRYWAVECLIC["quest_start_id"] = quest_start_id;
		EVENT_HURRYWAVECLIC["current_wave"] = current_wave;
		EVENT_HURRYWAVECLIC["quest_id"] = quest_id;
		Report(key, EVENT_HURRYWAVECLIC, true);
	}
	
	public static void SendGiftClick(){
//		EVID: SENDGIFTCLIC
		LitJson.JsonData EVENT_SENDGIFTCLIC = NewJsonObject();
		string key = "SENDGIFTCLIC";
		EVENT_SENDGIFTCLIC["send_gift_clic"] = "1";
		Report(key, EVENT_SENDGIFTCLIC, true);
	}

	public static void SendGift(string[] frinds_id){
		if (frinds_id.Length >= 1){
//			EVID: SENDGIFT
			LitJson.JsonData EVENT_SENDGIFT = NewJsonObject();
			string key = "SENDGIFT";
			EVENT_SENDGIFT["send_gift"] = frinds_id[0];
			for (int index = 1;index<frinds_id.Length;index++){
				EVENT_SENDGIFT["send_gift"] = (string) EVENT_SENDGIFT["send_gift"] + frinds_id[index];
			}
			Report(key, EVENT_SENDGIFT, true);
		}
	}

	public static void ReceiveGift(string friend_id, string gift_id, string item_id, string item_amt){
//		EVID: RECEIVEGIFT
		LitJson.JsonData EVENT_RECEIVEGIFT = NewJsonObject();
		string key = "RECEIVEGIFT";
		EVENT_RECEIVEGIFT["friend_id"] = friend_id;
		EVENT_RECEIVEGIFT["gift_id"] = gift_id;
		EVENT_RECEIVEGIFT["item_id"] = item_id;
		EVENT_RECEIVEGIFT["item_amt"] = item_amt;
		Report(key, EVENT_RECEIVEGIFT, true);
	}

	public static void SendGiftServer(string[] frinds_id){
		if (frinds_id.Length >= 1){
//			EVID: SENDGIFTSERVER
			LitJson.JsonData EVENT_SENDGIFTSERVER = NewJsonObject();
			string key = "SENDGIFTSERVER";
			EVENT_SENDGIFTSERVER["send_gift_server"] = frinds_id[0];
			for (int index = 1;index<frinds_id.Length;index++){
				EVENT_SENDGIFTSERVER["send_gift_server"] = (string) EVENT_SENDGIFTSERVER["send_gift_server"] + frinds_id[index];
			}
			Report(key, EVENT_SENDGIFTSERVER, true);
		}
	}

	public static void DailyBonusAssignment(string item_type, string item_id){
//		EVID: DAILYBONUS
		LitJson.JsonData EVENT_DAILYBONUS = NewJsonObject();
		string key = "DAILYBONUS";
		EVENT_DAILYBONUS["item_type"] = item_type.ToString();
		EVENT_DAILYBONUS["item_id"] = item_id.ToString();
		Report(key, EVENT_DAILYBONUS, true);
	}
	
	public static void DailyRewardAssignmentProcess(string item_type, string item_id){
//		EVID: RANKINGREWARDPROC
		LitJson.JsonData EVENT_RANKINGREWARDPROC = NewJsonObject();
		string key = "RANKINGREWARDPROC";
		EVENT_RANKINGREWARDPROC["item_type"] = item_type.ToString();
		EVENT_RANKINGREWARDPROC["item_id"] = item_id.ToString();
		Report(key, EVENT_RANKINGREWARDPROC, true);
	}

	public static string getSysLeng(){
		return Application.systemLanguage.ToString();
	}
	
	public static string getHWType(){
		return SystemInfo.deviceModel;
	}
	
	public static string getOS(){
		return SystemInfo.operatingSystem;
	}

	public static string getNetwork(){
		return "Not available";
	}
	
	public static void PerformanceIssue(string issue_type, string counter_value, string quest_id, string total_characters){
//		EVID: PERFISSUE
		LitJson.JsonData EVENT_PERFISSUE = NewJsonObject();
		string key = "PERFISSUE";
		EVENT_PERFISSUE["issue_type"] = issue_type.ToString();
		EVENT_PERFISSUE["counter_value"] = counter_value.ToString();
		EVENT_PERFISSUE["quest_id"] = quest_id.ToString();
		EVENT_PERFISSUE["total_characters"] = total_characters.ToString();
		EVENT_PERFISSUE["hw_type"] = getHWType();
		EVENT_PERFISSUE["hw_os"] = getOS();
		Report(key, EVENT_PERFISSUE, true);
	}
	
	public static void InitialLoadStart(string size){
//		EVID: INITIALLOAD
		LitJson.JsonData EVENT_INITIALLOAD = NewJsonObject();
		string key = "INITIALLOAD";
		EVENT_INITIALLOAD["size"] = size.ToString();
		EVENT_INITIALLOAD["hw_type"] = getHWType();
		EVENT_INITIALLOAD["hw_os"] = getOS();
		EVENT_INITIALLOAD["network"] = getNetwork();
		Report(key, EVENT_INITIALLOAD, true);
	}

	
	public static void InitialLoadEnd(){
//		EVID: INITIALLOADEND
		LitJson.JsonData EVENT_INITIALLOADEND = NewJsonObject();
		string key = "INITIALLOADEND";
		EVENT_INITIALLOADEND["hw_type"] = getHWType();
		EVENT_INITIALLOADEND["hw_os"] = getOS();
		EVENT_INITIALLOADEND["network"] = getNetwork();
		Report(key, EVENT_INITIALLOADEND, true);
	}

	public static void BackgroundLoadStart(string size){
//		EVID: INITIALLOAD
		LitJson.JsonData EVENT_INITIALLOAD = NewJsonObject();
		string key = "INITIALLOAD";
		EVENT_INITIALLOAD["size"] = size.ToString();
		EVENT_INITIALLOAD["hw_type"] = getHWType();
		EVENT_INITIALLOAD["hw_os"] = getOS();
		EVENT_INITIALLOAD["network"] = getNetwork();
		Report(key, EVENT_INITIALLOAD, true);
	}
	
	
	public static void BackgroundLoadEnd(){
//		EVID: INITIALLOADEND
		LitJson.JsonData EVENT_INITIALLOADEND = NewJsonObject();
		string key = "INITIALLOADEND";
		EVENT_INITIALLOADEND["hw_type"] = getHWType();
		EVENT_INITIALLOADEND["hw_os"] = getOS();
		EVENT_INITIALLOADEND["network"] = getNetwork();
		Report(key, EVENT_INITIALLOADEND, true);
	}
	
	
	public static void GameStart(){
//		EVID: GAMESTART
		LitJson.JsonData EVENT_GAMESTART = NewJsonObject();
		string key = "GAMESTART";
		EVENT_GAMESTART["hw_type"] = getHWType();
		EVENT_GAMESTART["hw_os"] = getOS();
		EVENT_GAMESTART["network"] = getNetwork();
		Report(key, EVENT_GAMESTART, true);
	}
		
	public static void TDSplash(){
//		EVID: TDSPLASH
		LitJson.JsonData EVENT_TDSPLASH = NewJsonObject();
		string key = "TDSPLASH";
		EVENT_TDSPLASH["hw_type"] = getHWType();
		EVENT_TDSPLASH["hw_os"] = getOS();
 		EVENT_TDSPLASH["network"] = getNetwork();
		Report(key, EVENT_TDSPLASH, true);
	}

	public static void TDSplashLoadCompete(string elapsed_time){
//		EVID: TDSPLASHCOMPLETE
		LitJson.JsonData EVENT_TDSPLASHCOMPLETE = NewJsonObject();
		string key = "TDSPLASHCOMPLETE";
		EVENT_TDSPLASHCOMPLETE["hw_type"] = getHWType();
		EVENT_TDSPLASHCOMPLETE["hw_os"] = getOS();
		EVENT_TDSPLASHCOMPLETE["network"] = getNetwork();
		EVENT_TDSPLASHCOMPLETE["elapsed_time"] = elapsed_time.ToString();
		Report(key, EVENT_TDSPLASHCOMPLETE, true);
	}

	public static void MobageOauthverifier(string elapsed_time){
//		EVID: MOBAGEOAUTH
		LitJson.JsonData EVENT_MOBAGEOAUTH = NewJsonObject();
		string key = "MOBAGEOAUTH";
		EVENT_MOBAGEOAUTH["hw_type"] = getHWType();
		EVENT_MOBAGEOAUTH["hw_os"] = getOS();
		EVENT_MOBAGEOAUTH["network"] = getNetwork();
		EVENT_MOBAGEOAUTH["elapsed_time"] = elapsed_time.ToString();
		Report(key, EVENT_MOBAGEOAUTH, true);
	}


	public static void AppServerAuthorization(string elapsed_time){
//		EVID: SERVERAUTH
		LitJson.JsonData EVENT_SERVERAUTH = NewJsonObject();
		string key = "SERVERAUTH";
		EVENT_SERVERAUTH["hw_type"] = getHWType();
		EVENT_SERVERAUTH["hw_os"] = getOS();
		EVENT_SERVERAUTH["network"] = getNetwork();
		EVENT_SERVERAUTH["elapsed_time"] = elapsed_time.ToString();
		Report(key, EVENT_SERVERAUTH, true);
	}

	public static string GetLastStep(){
		return last_step;
	}

	public static void SetLastStep(string step_name){
		last_step = step_name;
	}

	public static void StepLogin(string step_name, Reporting.login_type type){
//		EVID: ONE OF THE INPUT
		LitJson.JsonData EVENT_PORT_1 = NewJsonObject();
		EVENT_PORT_1["evcl"] = "FUNNEL";
		EVENT_PORT_1["prev_evid"] = string.Empty;
		EVENT_PORT_1["login_type"] = ((int) type).ToString();
		SetLastStep(step_name);
		Report(step_name, EVENT_PORT_1, true);
	}

	public static void StepSpecificCharacter(string step_name, string position){
//		EVID: ONE OF THE INPUT
		string prev_evid =  GetLastStep();
		LitJson.JsonData EVENT_PORT_1 = NewJsonObject();
		EVENT_PORT_1["evcl"] = "FUNNEL";
		EVENT_PORT_1["prev_evid"] = prev_evid;
		EVENT_PORT_1["position"] = position;
		SetLastStep(step_name);
		Report (step_name, EVENT_PORT_1, true);
	}

	public static void StepEndLevel(string step_name){
//		EVID: ONE OF THE INPUT
		string prev_evid =  GetLastStep();
		LitJson.JsonData EVENT_PORT_1 = NewJsonObject();
		EVENT_PORT_1["evcl"] = "FUNNEL";
		EVENT_PORT_1["prev_evid"] = prev_evid;
		EVENT_PORT_1["quest_start_id"] = quest_start_id;
		SetLastStep(step_name);
		Report (step_name, EVENT_PORT_1, true);
	}

	public static void StepCompletion(string step_name){
//		EVID: ONE OF THE INPUT
		string prev_evid =  GetLastStep();
		LitJson.JsonData EVENT_PORT_1 = NewJsonObject();
		EVENT_PORT_1["evcl"] = "FUNNEL";
		EVENT_PORT_1["prev_evid"] = prev_evid;
		SetLastStep(step_name);
		Report (step_name, EVENT_PORT_1, true);
	}
	
	public static void SceneNavigation(string from_scene, string to_scene, string transition_type){
//		EVID: SCENENAV
		LitJson.JsonData EVENT_SCENENAV = NewJsonObject();
		string key = "SCENENAV";
		EVENT_SCENENAV["from_scene"] = from_scene.ToString();
		EVENT_SCENENAV["to_scene"] = to_scene.ToString();
		EVENT_SCENENAV["transition_type"] = transition_type.ToString();
		EVENT_SCENENAV["hw_type"] = getHWType();
		EVENT_SCENENAV["hw_os"] = getOS();
		Report(key, EVENT_SCENENAV, true);
	}
	
	public static void IntroMovieStart(){
//		EVID: INTROMOVIESTART
		LitJson.JsonData EVENT_INTROMOVIESTART = NewJsonObject();
		string key = "INTROMOVIESTART";
		EVENT_INTROMOVIESTART["hw_type"] = getHWType();
		EVENT_INTROMOVIESTART["hw_os"] = getOS();
		Report(key, EVENT_INTROMOVIESTART, true);
		StepCompletion (TUT_STEP_1);
	}
	
	public static void IntroMovieEnd(){
//		EVID: INTROMOVIEEND
		LitJson.JsonData EVENT_INTROMOVIEEND = NewJsonObject();
		string key = "INTROMOVIEEND";
		EVENT_INTROMOVIEEND["hw_type"] = getHWType();
		EVENT_INTROMOVIEEND["hw_os"] = getOS();
		Report(key, EVENT_INTROMOVIEEND, true);
	}
		
	public static void TutorialPartyAssign(){
//		EVID: TUTPARTYASSIGNED
		LitJson.JsonData EVENT_TUTPARTYASSIGNED = NewJsonObject();
		string key = "TUTPARTYASSIGNED";
		EVENT_TUTPARTYASSIGNED["hw_type"] = getHWType();
		EVENT_TUTPARTYASSIGNED["hw_os"] = getOS();
		Report(key, EVENT_TUTPARTYASSIGNED, true);
	}
	
	public static void ClientError(string error_name, string error_message, string stage_name){
//		EVID: CLIENTERROR
		LitJson.JsonData EVENT_CLIENTERROR = NewJsonObject();
		string key = "CLIENTERROR";
		EVENT_CLIENTERROR["error_name"] = error_name.ToString();
		EVENT_CLIENTERROR["error_message"] = error_message.ToString();
		EVENT_CLIENTERROR["stage_name"] = stage_name.ToString();
		Report(key, EVENT_CLIENTERROR, true);
	}

	public static void TutorialNoCoinError(string tutorial_step){
//		EVID: TUTNOCOINERROR
		LitJson.JsonData EVENT_TUTNOCOINERROR = NewJsonObject();
		string key = "TUTNOCOINERROR";
		EVENT_TUTNOCOINERROR["tutorial_step"] = tutorial_step.ToString();
		Report(key, EVENT_TUTNOCOINERROR, true);
	}
	
	public static void NetworkError(string error_name, string error_message, string stage_name){
//		EVID: NETWORKERROR
		LitJson.JsonData EVENT_NETWORKERROR = NewJsonObject();
		string key = "NETWORKERROR";
		EVENT_NETWORKERROR["error_name"] = error_name.ToString();
		EVENT_NETWORKERROR["error_message"] = error_message.ToString();
		EVENT_NETWORKERROR["stage_name"] = stage_name.ToString();
		EVENT_NETWORKERROR["pending_quest_start_id"] = quest_start_id.ToString();
		EVENT_NETWORKERROR["last_wave"] = last_wave.ToString();
		Report(key, EVENT_NETWORKERROR, true);
	}
	
	public static void FacebookLoginError(string error_name, string error_message, string stage_name){
//		EVID: FACEBOOKLOGINERROR
		LitJson.JsonData EVENT_FACEBOOKLOGINERROR = NewJsonObject();
		string key = "FACEBOOKLOGINERROR";
		EVENT_FACEBOOKLOGINERROR["error_name"] = error_name.ToString();
		EVENT_FACEBOOKLOGINERROR["error_message"] = error_message.ToString();
		EVENT_FACEBOOKLOGINERROR["stage_name"] = stage_name.ToString();
		Report(key, EVENT_FACEBOOKLOGINERROR, true);
	}
	
	public static void FacebookError(string error_name, string error_message, string stage_name){
//		EVID: FACEBOOKERROR
		LitJson.JsonData EVENT_FACEBOOKERROR = NewJsonObject();
		string key = "FACEBOOKERROR";
		EVENT_FACEBOOKERROR["error_name"] = error_name.ToString();
		EVENT_FACEBOOKERROR["error_message"] = error_message.ToString();
		EVENT_FACEBOOKERROR["stage_name"] = stage_name.ToString();
		Report(key, EVENT_FACEBOOKERROR, true);
	}
	
	public static void HeroAction(string _action, string _hero_id, int _xPos, int _zPos){
//		EVID: HEROACTION
		LitJson.JsonData EVENT_HEROACTION = NewJsonObject();
		string key = "HEROACTION";
		EVENT_HEROACTION["pending_quest_start_id"] = quest_start_id.ToString();
		EVENT_HEROACTION["last_wave"] = last_wave.ToString();
		EVENT_HEROACTION["Hero_infomation"] = _action+"_"+_hero_id+"_"+_xPos+"_"+_zPos;
		Report(key, EVENT_HEROACTION, true);
	}	

	public static void LiveRequestClic(){
//		EVID: LIVEREQUESTCLIC
		LitJson.JsonData EVENT_LIVEREQUESTCLIC = NewJsonObject();
		string key = "LIVEREQUESTCLIC";
		EVENT_LIVEREQUESTCLIC["live_request_clic"] = "1";
		Report(key, EVENT_LIVEREQUESTCLIC, true);
	}
	
	public static void LiveRequestFbClic(){
//		EVID: LIVEREQUESTFBCLIC
		LitJson.JsonData EVENT_LIVEREQUESTFBCLICL = NewJsonObject();
		string key = "LIVEREQUESTFBCLIC";
		EVENT_LIVEREQUESTFBCLICL["live_request_fb_clic"] = "1";
		Report(key, EVENT_LIVEREQUESTFBCLICL, true);
	}

	public static string socialTemp;
}
