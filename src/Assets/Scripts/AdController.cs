/*
 * Shows the rewarded video ad through Unity Ads and passes its outcome to GameManager; when no ad
 * is loaded, Show is never called and AdFailed runs at once.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdController : Singleton<AdController>
{
  public bool isReady
  {
    get
    {
      return Advertisement.IsReady("rewardedVideo");
    }
  }

  public void ShowRewardedAd()
  {
    if(isReady)
    {
      ShowOptions so = new ShowOptions
      {
        resultCallback = HandleShowResult
      };
      Advertisement.Show("rewardedVideo", so);
    }
    else
    {
      GameManager.Instance.AdFailed();
    }
  }

  private void HandleShowResult(ShowResult result)
  {
    switch(result)
    {
      case ShowResult.Finished:
        GameManager.Instance.RewardUser();
        break;
      // A skipped ad gives no reward; only the ad button is hidden.
      case ShowResult.Skipped:
        GameManager.Instance.HideVideoAdButton();
        break;
      case ShowResult.Failed:
        GameManager.Instance.AdFailed();
        break;
    }
  }
}
