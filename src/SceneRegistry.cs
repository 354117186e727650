/// <summary>
/// Gives each scene a fixed integer identifier and holds loading switches that are looked up for an
/// incoming scene.
/// </summary>
public static class SceneRegistry
{
    /// <summary>
    /// Values are explicit and consecutive from 0 to 65; renumbering or reusing one would make any
    /// stored or compared integer refer to a different scene.
    /// </summary>
    public enum Scene
    {
        Default = 0,
        _NULL = 1,
        StandardPopupScene = 2,
        LoadingScene = 3,
        WelcomeOfferScene = 4,
        SplashScene = 5,
        MainMenuScene = 6,
        MiniGameScene = 7,
        RegionSelectionScene = 8,
        DeckManagementScene = 9,
        HeroProfileScene = 10,
        HeroSelectionScene = 11,
        StoreMainScene = 12,
        GachaResultsScene = 13,
        AchievementsScene = 14,
        PlayerProfile = 15,
        InboxNewScene = 16,
        SettingsScene = 17,
        CollectionScene = 18,
        EasterEggCheatScene = 19,
        HeroTrainingPointsScene = 20,
        LoginScene = 21,
        TeamManagementScene = 22,
        ComicScene = 23,
        PreBattleEnemiesScene = 24,
        YouLosePopup = 25,
        YouWinPopup = 26,
        PreBattleHeroesScene = 27,
        StoreHeroesPopup = 28,
        StoreApPointsPopup = 29,
        DialogScene = 30,
        IncomingEnemiesPopup = 31,
        AchievementsUnlocked = 32,
        GetMoreLifesScene = 33,
        LevelUPCharacterScene = 34,
        ContinuePopup = 35,
        PopupScene = 36,
        MaintenancePopup = 37,
        PauseScene = 38,
        TestFacebook = 39,
        RewardsScene = 40,
        NewEnemyNotification = 41,
        NewEnemy = 42,
        LoadingABPopUPScene = 43,
        LoadingPopUPScene = 44,
        LoadingProgressPopUPScene = 45,
        IntroAnimationScene = 46,
        IntroAnimationFinalScene = 47,
        IntroVideoScene = 48,
        PreBattleTrophiesPopup = 49,
        VictoryRewardsScene = 50,
        HeroCoinsReward = 51,
        DefaultReward = 52,
        DefeatContinueScreen = 53,
        BuyPremiumGacha = 54,
        UpgradePopup = 55,
        ComingSoonPopup = 56,
        AssetControllerTestScene = 57,
        ContinueFrameScene = 58,
        StoreSpellsPopUp = 59,
        GachaHelpPopup = 60,
        ThanksForPlay = 61,
        DailyGachaScene = 62,
        RateUS = 63,
        LikePopup = 64,
        NewGachaStoreScene = 65,
    }

#region logic
    /// <summary>
    /// Shared default for the scene-loading delay; its unit is not stated here.
    /// </summary>
    public const float kDefaultSceneLoadingDelay = 1.0f;
    /// <summary>
    /// Returns false for every scene and ignores its argument, so no incoming scene waits for the
    /// old one.
    /// </summary>
    public static bool WaitForOldSceneBeforeNextLoads(Scene incomingScene)
    {
        return false;
    }

    /// <summary>
    /// Likewise returns false for every scene, so loading is never shown immediately by this rule.
    /// </summary>
    public static bool ShowLoadingImmediately(Scene incomingScene)
    {
        return false;
    }

#endregion
}
