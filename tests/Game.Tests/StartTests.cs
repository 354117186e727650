namespace GameTests;

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start (issue 9) and the sign-in through the game's own SessionManager (issue 7): the host's
// first scene, SplashScene, routed by the player's progress.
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
		File.Delete(Path.Combine(Application.persistentDataPath, "DataModel.bytes"));
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		Assert.True(Loaded("LoginScene"));

		GameWorld.Screen<LoginSceneController>().guestLogin();
		Assert.True(GameWorld.Until(() => StandIn.LoadedScenes.Last() == "SplashScene"));
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		Assert.True(Loaded("IntroAnimationFinalScene"));
		Assert.Equal(UserProfile.TutorialState.Intro, Singleton<UserProfileManager>.instance.userProfile.tutorialState);
		Assert.Equal(HashUtility.MD5(Path.Combine(Application.persistentDataPath, "DataModel.bytes")), Singleton<InitializationManager>.instance.dataModelHash);
		Assert.True(DataModel.current.Quests.ContainsKey("R001L01"));
		Assert.Equal("guest", Mobage.Auth.currentUser.accountType);
	}

	[Fact]
	public void APlayerPastTheTutorialReachesTheRegionListOnceTheRegionMaterialsLoad()
	{
		GameWorld.Login();
		bool saved = false;
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.tutorialDone.ToString(), r => saved = true);
		Assert.True(GameWorld.Until(() => saved));
		GameWorld.Reset();
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		// The asset-bundle overlay's scene holds its controller and progress manager.
		Assert.True(Loaded("LoadingABPopUPScene"));
		GameObject overlay = new GameObject("LoadingABPopUPScene");
		overlay.AddComponent<LoadingPopupController>();
		LoadingABPopUPManager progress = overlay.AddComponent<LoadingABPopUPManager>();
		Assert.True(Loaded("RegionSelectionScene"));
		Assert.Equal(DataModel.current.Regions.Count, progress.assetsLoaded);
	}

	[Fact]
	public void WithTheBackendDownTheConnectionErrorShowsAndARetryConnectsOnceItIsUp()
	{
		GameWorld.StartServer();
		GameWorld.Reset();
		Mobage.Auth.login("guest", (status, error, user) => { });
		int port = GameWorld.FreePort();
		AppConfig.tdServer = "http://127.0.0.1:" + port;
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		try
		{
			Assert.True(GameWorld.Until(() => Singleton<InitializationManager>.instance.CurrentState == InitializationManager.State.BootReady && Popup != null));
			Assert.Equal("Connection Error!", Popup.title);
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
