/*
 * Central table of report identifiers. Each nested static class names one report category through
 * its Name string and lists the event IDs filed under it in an EventIDs class; a few classes add
 * extra value sets. Callers refer to these fields instead of repeating literals, so renaming a
 * field is harmless, but changing a string value changes what every caller gets. All members are
 * static string fields rather than constants, which is what lets one field be initialised from
 * another.
 */
using LitJson;
using UnityEngine;

public class BaseReport {

	/// <summary>
	/// Funnel holds the earliest lifecycle steps. Its TutorialStep is a separate string from the
	/// tutorial IDs in Game below.
	/// </summary>
	public static class Funnel {
		public static string Name = "FUNNEL";
		public static class EventIDs {
			public static string GameLaunch = "GAMELAUNCH";
			public static string GameRegister = "GAMEREGISTER";
			public static string TutorialStep = "TUTORIALSTEP";
		}
	}

	/// <summary>
	/// Error category. Besides event IDs it carries ServerResponse values, which describe the
	/// outcome of a server call rather than an event.
	/// </summary>
	public static class ErrorReport {
		public static string Name = "ERROR";
		public static class EventIDs {
			public static string ClientError = "CLIENTERROR";
			public static string BaseStatUser = "USERBASESTAT";
			/// <summary>
			/// TweetError and FacebookError are error-category IDs. The matching action IDs live
			/// under SocialNet.
			/// </summary>
			public static string TweetError = "TWEETERROR";
			public static string FacebookError = "FACEBOOKERROR";
		}

		public static class ServerResponse {
			public static string ErrorConnection = "ERRORCONNECTION";
			public static string Fail = "FAIL";
			public static string UserDeniedApp = "USERDENIEDAPP";
		}
	}
	
	public static class Game {
		public static string Name = "GAME";
		/// <summary>
		/// The largest set. Values are short uppercase strings that need not match the field name:
		/// for example, PushNotification maps to PNOTIFICATION and BattleEnded maps to BATTLEEND.
		/// </summary>
		public static class EventIDs {
			public static string MobageLogin = "MOBAGELOGIN";
			public static string AccessMyPage = "ACCESSMYPAGE";
			public static string CampaingList = "CAMPAINGLIST";
			public static string QuestStart = "QUESTSTART";
			public static string QuestEnd = "QUESTEND";
			public static string PowerUpAppear = "POWERUPAPPEAR";
			public static string PowerUpGot = "POWERUPGOT";
			public static string SummonUse = "SUMMONUSE";
			public static string ChangeClass = "CHANGECLASS";
			public static string InvitationCode = "INVITATIONCODE";
			public static string PushNotification = "PNOTIFICATION";
			public static string BattleEnded = "BATTLEEND";
			public static string InfinityDungeonStart = "INFDUNGSTART";
			public static string InfinityDungeonEnd = "INFDUNGEND";
			public static string InfinityDungeonEquip = "INFDUNGEQUIP";
			public static string BingoAchievement = "BINGOACHIEVEMENT";
			public static string QuestCombos =  "QUESTCOMBOS";
			public static string PerformanceIssue =  "PERFISSUE";
			public static string BackGroundLoadStart =  "SECLOADSTART";
			public static string BackGroundLoadEnd =  "SECLOADEND";
			public static string InitialLoadStart =  "INITIALLOAD";
			public static string InitialLoadEnd =  "INITIALLOADEND";
			public static string GameStart =  "GAMESTART";
			public static string MobageSplash = "MOBAGESPLASH";
			public static string DnDSplash =  "DNDSPLASH";
			public static string DnDSplashComplete =  "DNDSPLASHCOMPLETE";
			public static string MobageAouth =  "MOBAGEOAUTH";
			public static string ServerAouth =  "SERVERAUTH";
			/// <summary>
			/// TutorialStepNew, PostTutorialStepNew and the V3 pair below are all distinct strings,
			/// so each of these tutorial IDs stays separable from the others and from
			/// Funnel.TutorialStep.
			/// </summary>
			public static string TutorialStepNew =  "TUTORIALSTEPNEW";
			public static string PostTutorial =  "POSTTUTORIAL";
			public static string PostTutorialStepNew =  "POSTTUTORIALNEW";
			public static string TutorialNav = "TUTORIALNAV";
			public static string TutorialQuit = "TUTORIALQUIT";
			public static string SceneLoad =  "SCENELOAD";
			public static string SceneNavigation =  "SCENENAV";
			public static string IntroMovieStart =  "INTROMOVIESTART";
			public static string IntroMovieEnd =  "INTROMOVIEEND";
			public static string TutorialPartyAssigned = "TUTPARTYASSIGNED";
			public static string QeBannerClick = "QEBANNER_CLICK";
			public static string FullQeClick = "FULLQE_CLICK";
			public static string LoseAction = "LOSE_ACTION";
			public static string NotEnoughQE = "NOENOUGHQE";
			public static string LowQE = "LOWQE";

            public static string DnDSplashBegin = "0_SPLASH";
            /// <summary>
            /// Aliases DnDSplashComplete rather than holding its own literal. Static field
            /// initializers run in text order, so this works only while DnDSplashComplete is
            /// declared above it; otherwise this field would read null.
            /// </summary>
            public static string DnDSplashEnd = BaseReport.Game.EventIDs.DnDSplashComplete;

            public static string TutorialStepV3 = "TUTORIALSTEP_V3";
            public static string PostTutorialStepV3 = "POSTTUTORIALSTEP_V3";

            /// <summary>
            /// Compare against these literals character for character, since they differ from the
            /// field names.
            /// </summary>
            public static string BannerClick = "BAZAARBANNERCLIC";
            public static string BazaarTabClick = "BAZAARTABCLIC";
            public static string InventoryTabClick = "ITEMSTORETABCLIC";

		}
	}

	/// <summary>
	/// Each ID here names a change to a user value or an item count.
	/// </summary>
	public static class GameState {
		public static string Name = "GAMESTATE";
		public static class EventIDs {
			public static string UserLevelUp = "USERLVLUP";
			public static string UserQuestEnergyChange = "USERENERGYCHANGE";
			public static string UserBattleEnergyChange = "USERBENERGYCHANGE";
			public static string ItemNumberChange = "ITEMNUMBERCHANGE";
			public static string MobageCoinsChange = "MOBACOINCHANGE";
		}
	}

	/// <summary>
	/// Raid boss IDs, kept in their own category apart from the general Game IDs.
	/// </summary>
	public static class GameEvent {
		public static string Name = "GAMEEVENT";
		public static class EventIDs {
			public static string RaidBossEncounter = "RBENCOUNTER";
			public static string RaidBossJoin = "RBBATTLEJOIN";
			public static string RaidBossBattleStart = "RBBATTLESTART";
			public static string RaidBossBattleEnd = "RBBATTLEEND";
			public static string RaidBossRetreat = "RBRETREAT";

		}
	}

	/// <summary>
	/// EquipmentChange here and in Item hold the same string, so only the category Name tells the
	/// two apart.
	/// </summary>
	public static class ItemEnhance {
		public static string Name = "ITEMENHANCE";
		public static class EventIDs {
			public static string FusionExec = "ITEMFUSIONENDS";
			public static string EquipmentChange = "EQUIPMENTCHANGE";
			public static string EvolutionConfirm = "ITEMEVOLUTIONCONFIRM";
			public static string EvolutionExec = "ITEMEVOLUTIONENDS";
			public static string FusionData = "ITEMFUSIONENDSDATA";
		}
	}

	public static class Gacha {
		public static string Name = "GACHA";
		public static class EventIDs {
			public static string GachaExec = "GACHAEXEC";
			public static string GachaExecData = "GACHAEXECDATA";
		}
	}

	public static class Item {
		public static string Name = "GAMEITEM";
		public static class EventIDs {
			public static string ItemPurchase = "ITEMPURCHASE";
			public static string ItemUse = "ITEMUSE";
			public static string EquipmentChange = "EQUIPMENTCHANGE";
			public static string RewardData = "CLAIMREWARDDATA";
		}
	}

	/// <summary>
	/// Party, help and messaging IDs grouped under the GAMESOCIAL category.
	/// </summary>
	public static class GameSocial {
		public static string Name = "GAMESOCIAL";
		public static class EventIDs {
			public static string PartyLeave = "PARTYLEAVE";
			public static string PartyJoinRequest = "PARTYJOINREQUEST";
			public static string PartyJoinResult = "PARTYJOINRESULT";
			public static string HelpRequest = "HELPREQUEST";
			public static string SocialPoints = "SOCIALPOINTS";
			public static string InGameMessage = "INGAMEMESSAGE";
			public static string PartyCreated = "PARTYCREATED";
			public static string PartyInvite = "PARTYINVITE";
			public static string PartyKick = "PARTYKICK";
			public static string PartyInviteResult = "PARTYINVITERESULT";
		}
	}
	
	/// <summary>
	/// Besides its event IDs, SocialNet holds two separate value sets, FacebookActionType and
	/// TwitterActionType, that sit alongside the FacebookAction and TweetAction IDs.
	/// </summary>
	public static class SocialNet {
		public static string Name = "SOCIALNET";
		public static class EventIDs {
			public static string TweetAction = "TWEETACTION";
			public static string FacebookAction = "FACEBOOKACTION";
			public static string GameInvite = "GAMEINVITE";
		}
		
		public static class FacebookActionType {
			public static string Invite = "INVITE";
			public static string OpenGraph = "OPENGRAPH";
			public static string FriendList = "FRIENDLIST";
			public static string Like = "LIKE";
			public static string Share = "SHARE";
		}
		
		public static class TwitterActionType {
			public static string Post = "POST";
			public static string Follow = "FOLLOW";
		}
	}
}
