/// <summary>
/// Process-wide static flags; resetStageStartedFlags clears only prebattleDeckEdit and leaves the
/// other flags as they are.
/// </summary>
public static class GameState
{
  public static bool secondaryDownloadDone = false;
  public static bool isShowingMobageBalanceButton;
  public static bool shouldRefreshProxies;
  public static bool canSendAnalytics;
  public static bool prebattleDeckEdit;

  public static void resetStageStartedFlags()
  {
    prebattleDeckEdit = false;
  }
}
