/*
 * ShowIfRequired only sets a flag on its first call; every later call runs the callback.
 */
using System;

public static class RatingPopupManager
{
  static bool userRatingPrompted;

  public static void Init()
  {
  }

  public static void ShowIfRequired(Action cb)
  {
    if (!userRatingPrompted)
    {
      userRatingPrompted = true;
    }
    else
    {
      cb();
    }
  }
}
