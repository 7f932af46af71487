/*
 * Shows a rewarded video from the rewardedVideoZone placement only when the ad service reports it
 * ready, and returns whether it was shown. The result callback grants 20 money only for a finished
 * view, and logs skips and failures.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAd
{
    public bool ShowRewardedVideoIfAvailable()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            ShowOptions options = new ShowOptions()
            {
                resultCallback = HandleRewardedResult
            };
            Advertisement.Show("rewardedVideoZone", options);
            return true;
        }
        return false;
    }

    private static void HandleRewardedResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished: SoomlaHelper.UpdateMoney(20, false); break;
            case ShowResult.Skipped: Debug.Log("The ad was skipped before reaching the end."); break;
            case ShowResult.Failed: Debug.LogError("The ad failed to be shown."); break;
        }
    }
}
