/*
 * Runs the game's start from SplashSceneController against the backend and checks which scene
 * loads or which popup appears. Loaded and Until wait on the loaded scenes or on the current popup
 * model; Popup returns that model only when it is a StandardPopupDataModel. Facts that point
 * AppConfig.tdServer at a backend on another port put GameWorld.Url back in a finally block, so
 * later facts reach the shared backend.
 */
namespace GameTests;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start and the sign-in through the game's own SessionManager: the
// host's first scene, SplashScene, routed by the player's progress, and the backend's refusals.
public class StartTests
{
	static bool Loaded(string scene)
	{
		return GameWorld.Until(() => StandIn.LoadedScenes.Contains(scene));
	}

	static StandardPopupDataModel Popup
	{
		get { return PopupManager.CurrentPopupDM as StandardPopupDataModel; }
	}

	[Fact]
	public void AFirstRunShowsTheLoginScreenAndAGuestGoesOnToTheIntroWithTheDownloadedDataModel()
	{
		GameWorld.StartServer();
		GameWorld.Reset();
		Mobage.Auth.logout();
		// Deleting the cached DataModel.bytes makes the start download the data model, and the MD5
		// of the new file must match the hash InitializationManager keeps.
		File.Delete(Path.Combine(Application.persistentDataPath, "DataModel.bytes"));
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		Assert.True(Loaded("LoginScene"));

		// A guest login sends the game back to SplashScene, which has to be started again by hand;
		// with the tutorial at Intro, it then routes to the intro scene.
		GameWorld.Screen<LoginSceneController>().guestLogin();
		Assert.True(GameWorld.Until(() => StandIn.LoadedScenes.Last() == "SplashScene"));
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		Assert.True(Loaded("IntroAnimationFinalScene"));
		Assert.Equal(UserProfile.TutorialState.Intro, Singleton<UserProfileManager>.instance.userProfile.tutorialState);
		Assert.Equal(HashUtility.MD5(Path.Combine(Application.persistentDataPath, "DataModel.bytes")), Singleton<InitializationManager>.instance.dataModelHash);
		Assert.True(DataModel.current.Quests.ContainsKey("R001L01"));
		Assert.Equal("guest", Mobage.Auth.currentUser.accountType);
	}

	// run.sh's host, started again for a player past the tutorial.
	[Fact]
	public void APlayerPastTheTutorialReachesTheRegionListThroughTheHost()
	{
		GameWorld.Login();
		bool saved = false;
		// The tutorial is marked done on the server before the host starts, so the host's first
		// screen is the region list.
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.tutorialDone.ToString(), r => saved = true);
		Assert.True(GameWorld.Until(() => saved));
		var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll") + " 30000") { RedirectStandardOutput = true };
		// ReadToEnd blocks until the host process closes its output.
		string output = Process.Start(info).StandardOutput.ReadToEnd();
		Assert.Contains("First screen: RegionSelectionScene", output);
	}

	[Fact]
	public void ARefusedCallShowsTheErrorPopupThoughAGoodOneFollows()
	{
		GameWorld.Login();
		// The sale of an unknown hero is refused, and the valid call that follows does not hide
		// the out-of-sync popup.
		Singleton<SessionManager>.instance.SellHero("no-such-hero", r => { });
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.Intro.ToString(), r => { });
		Assert.True(GameWorld.Until(() => Popup != null));
		Assert.Equal(StandardPopupDataModel.OutOfSync(null).title, Popup.title);
	}

	[Fact]
	public void AClientBelowTheMinimumVersionGetsTheForcedUpdate()
	{
		GameWorld.Login();
		int port = GameWorld.FreePort();
		// This backend requires client version 9.0, so the next call gets the upgrade popup. Its
		// message names 9.0, and its button opens the app page.
		GameWorld.Server(port, "--min-client-version=9.0");
		AppConfig.tdServer = "http://127.0.0.1:" + port;
		try
		{
			Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.Intro.ToString(), r => { });
			Assert.True(GameWorld.Until(() => Popup != null));
			Assert.Equal(SceneRegistry.Scene.UpgradePopup, Popup.scene);
			Assert.Contains("9.0", Popup.message);
			Assert.Contains("http://127.0.0.1/app", GameWorld.Log(GameWorld.Screen<UpgradePopUpController>().OnUpgradeButton, "/app"));
		}
		finally
		{
			AppConfig.tdServer = GameWorld.Url;
		}
	}

	// A Facebook session kept from an earlier start links the account once the game is online.
	[Fact]
	public void AFacebookSessionRestoredAtStartLinksTheAccount()
	{
		GameWorld.Login();
		SocialWorld.FreeFacebook();
		GameWorld.Reset();
		// A Facebook login made before the splash runs is linked to the server account, with no
		// popup shown.
		FB.Login();
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		Assert.True(GameWorld.Until(() => (string)GameWorld.ServerUser()["profile"]["fbId"] == FB.UserId));
		Assert.Null(Popup);
	}

	[Fact]
	public void WithTheBackendDownTheConnectionErrorShowsAndARetryConnectsOnceItIsUp()
	{
		GameWorld.StartServer();
		GameWorld.Reset();
		Mobage.Auth.login("guest", (status, error, user) => { });
		int port = GameWorld.FreePort();
		// Nothing listens on the fresh port, so the boot stops at BootReady with the connection
		// error.
		AppConfig.tdServer = "http://127.0.0.1:" + port;
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		try
		{
			Assert.True(GameWorld.Until(() => Singleton<InitializationManager>.instance.CurrentState == InitializationManager.State.BootReady && Popup != null));
			Assert.Equal("Connection Error!", Popup.title);
			// Once a backend starts on that port, pressing retry must reach OnlineReady with every
			// popup closed.
			GameWorld.Server(port, "");
			StandardPopupController popup = GameWorld.Screen<StandardPopupController>();
			GameWorld.Frames(1);
			Assert.Equal("Connection Error. Try Again !", popup.messageLabel.text);
			popup.OnRightButton();
			// A backend just started answers its first calls slowly.
			Assert.True(GameWorld.Until(() => Singleton<InitializationManager>.instance.CurrentState == InitializationManager.State.OnlineReady));
			Assert.Equal(0, PopupManager.PopupCount);
		}
		finally
		{
			AppConfig.tdServer = GameWorld.Url;
		}
	}

	[Fact]
	public void AMaintenanceAnswerShowsTheMaintenancePopup()
	{
		GameWorld.StartServer();
		GameWorld.Reset();
		Mobage.Auth.login("guest", (status, error, user) => { });
		int port = GameWorld.FreePort();
		// With --maintenance, the answer brings the maintenance popup, and 30 frames later
		// initialization is still at BootReady.
		GameWorld.Server(port, "--maintenance");
		AppConfig.tdServer = "http://127.0.0.1:" + port;
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		try
		{
			Assert.True(GameWorld.Until(() => Popup != null));
			Assert.Equal(StandardPopupDataModel.Maintenance("").title, Popup.title);
			GameWorld.Frames(30);
			Assert.Equal(InitializationManager.State.BootReady, Singleton<InitializationManager>.instance.CurrentState);
		}
		finally
		{
			AppConfig.tdServer = GameWorld.Url;
		}
	}
}
