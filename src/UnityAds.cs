using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded ad and acts on its result.
/// </summary>
public class UnityAds : ServicesProviderCommon
{
    private const string placementId = "rewardedVideo";

    /// <summary>
    /// False when no ad is ready.
    /// </summary>
    public bool ShowAd(AdsType adsType)
    {
        if (!Advertisement.IsReady(placementId))
        {
            return false;
        }

        Advertisement.Show(placementId, new ShowOptions { resultCallback = result => HandleResult(adsType, result) });
        return true;
    }

    private void HandleResult(AdsType adsType, ShowResult result)
    {
        // Only the revive hears of every result; the other rewards need a finished ad.
        if (adsType == AdsType.ContinueRaceAfterCrash)
        {
            EventSystemCommon.AddEvent(new ContinueRaceAfterCrashAdsResultEvent { Result = result });
            return;
        }

        if (result != ShowResult.Finished)
        {
            return;
        }

        if (adsType == AdsType.Coins)
        {
            CommonDataLoader.PlayerData.IncrementCoins((int)(float)SettingsHolder.Settings["common"]["coins"]["values"]);
        }
        else if (adsType == AdsType.DoubleCoins)
        {
            EventSystemCommon.AddEvent(new DoubleCoinsAdsEvent());
        }
        else
        {
            BonusesAds.AddBonus(adsType);
        }
    }
}
