/*
 * Checks game-wide services on the scene that the SceneTest base prepares: the settings table,
 * saving and reloading player data, event delivery and the ad payouts. Each test reaches services
 * through Scene.Service and checks the shared PlayerData or the scene's texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class FoundationTests : SceneTest
{
    [Fact]
    public void SettingsReadNumbersAsFloatsAndTextAsStrings()
    {
        var cars = Scene.Service<SettingsHolder>().Settings["cars"];

        // Numbers in the settings come back as floats and text as strings, so the speed is cast
        // and the class is compared as a string.
        Assert.Equal(40f, (float)cars["speed"]["Sedan"]);
        Assert.Equal("B", cars["class"]["Sport"]);
    }

    [Fact]
    public void SavedPlayerDataComesBackInANewLoader()
    {
        PlayerData.SetCoins(250);
        PlayerData.BoughtCars.Add("Sedan", new List<string> { "red" });
        PlayerData.TasksData.Tasks[1].IsFinished = true;
        Scene.Service<CommonDataLoader>().SavePlayerPrefs();

        // A fresh loader on a new object must read back what SavePlayerPrefs stored, and
        // IsFirstPlay is still expected true after the reload.
        var loaded = new GameObject().AddComponent<CommonDataLoader>().PlayerData;

        Assert.Equal(250, loaded.Coins);
        Assert.Equal(new[] { "red" }, loaded.BoughtCars["Sedan"]);
        // Only the second task was marked finished, so the expected flags are false, then true.
        Assert.Equal(new[] { false, true }, loaded.TasksData.Tasks.ConvertAll(x => x.IsFinished));
        Assert.True(loaded.IsFirstPlay);
    }

    [Fact]
    public void AnEventReachesRegisteredAndSceneHandlersButNotDestroyedOnes()
    {
        var registered = new GameObject().AddComponent<Recorder>();
        var inScene = new GameObject().AddComponent<Recorder>();
        var destroyed = new GameObject().AddComponent<Recorder>();
        Scene.Service<EventSystemCommon>().Registrate(registered);
        Scene.Service<EventSystemCommon>().Registrate(destroyed);
        // Deactivating a registered handler does not stop delivery to it. The destroyed one gets
        // nothing, and the scene handler is reached without Registrate.
        registered.gameObject.SetActive(false);
        Object.Destroy(destroyed.gameObject);

        Raise(new PlayerWinEvent());

        Assert.Single(registered.Events);
        Assert.Single(inScene.Events);
        Assert.Empty(destroyed.Events);
    }

    [Fact]
    public void UnityAdsRewardsAFinishedAdOnly()
    {
        var ads = Scene.Service<UnityAds>();

        // With no result set, the first ad is expected to count as watched and pay. The two
        // skipped ads pay neither coins nor the speed bonus, so the balance holds one reward of
        // 100.
        Assert.True(ads.ShowAd(AdsType.Coins));
        Host.SetNextAdResult(ShowResult.Skipped);
        ads.ShowAd(AdsType.Coins);
        Host.SetNextAdResult(ShowResult.Skipped);
        ads.ShowAd(AdsType.DoubleSpeedBeforeRace);

        Assert.Equal(100, PlayerData.Coins);
        Assert.Equal("100", Scene.CoinsText.text);
        Assert.False(Scene.Service<BonusesAds>().IsHasBonus(AdsType.DoubleSpeedBeforeRace));
    }
}
