// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which cannot be reached here: no video
// is shown. An ad is ready and watched to the end unless a test sets another answer.
using System;

namespace UnityEngine.Advertisements
{
  /// <summary>How a shown ad ended.</summary>
  public enum ShowResult
  {
    Failed,
    Skipped,
    Finished
  }

  /// <summary>What to do once an ad is shown.</summary>
  public class ShowOptions
  {
    /// <summary>Called with the result.</summary>
    public Action<ShowResult> resultCallback;
  }

  /// <summary>Shows ads.</summary>
  public static class Advertisement
  {
    /// <summary>What IsReady answers; a test may set false.</summary>
    public static bool ready = true;

    /// <summary>The result Show hands on; a test may set Skipped or Failed.</summary>
    public static ShowResult result = ShowResult.Finished;

    /// <summary>Whether an ad of that placement can be shown.</summary>
    public static bool IsReady(string placementId) => ready;

    /// <summary>Shows the ad, then calls the options' resultCallback with the result.</summary>
    public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);
  }
}
