/*
 * Checks HUD pieces on the race scene: coin and best-score texts, the point and combo labels
 * spawned by events, the broken glass after a crash ad, the show and hide bases, and the traffic
 * light switches. Ui makes a named object, optionally under a parent, carrying one component.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
    private static T Ui<T>(GameObject parent = null) where T : Component
    {
        var gameObject = new GameObject(typeof(T).Name, true);
        gameObject.transform.parent = parent == null ? null : parent.transform;
        return gameObject.AddComponent<T>();
    }

    [Fact]
    public void HudTextsFollowThePlayerData()
    {
        Scene.Frame(0.02f);
        PlayerData.SetCoins(70);
        Assert.Equal("70", Scene.CoinsText.text);
        // Coins are set directly while the label is inactive. They must appear once the label is
        // enabled again, so the label is expected to refresh on enable, not only on SetCoins.
        Scene.CoinsText.gameObject.SetActive(false);
        PlayerData.Coins = 90;
        Scene.CoinsText.gameObject.SetActive(true);
        Assert.Equal("90", Scene.CoinsText.text);

        PlayerData.BestPoints = 500;
        Scene.Frame(0.02f);
        Assert.Equal("500", Scene.BestPointsText.text);
        // A bank label created after the scene shows 100, the same amount the garage bank button
        // adds.
        Assert.Equal("100", Ui<CoinsBankUi>().GetComponent<Text>().text);
    }

    [Fact]
    public void GeneratorsSpawnTheirLabels()
    {
        Scene.Frame(0.02f);
        Raise(new TrafficCarDestroyedEvent { Poins = 25 });
        // Combo 1 makes no x label. Combos 2 to 6 make five labels, placed at 0, 40, 80, 120 and
        // again 0 above 400, so the offset wraps after four and the first label reads x2.
        for (var combo = 1; combo <= 6; combo++)
        {
            Raise(new NearCarMovedEvent { Combo = combo });
        }

        var labels = Object.FindObjectsOfType<Text>();
        Assert.Single(labels, x => x.text == "+25");
        Assert.Equal(6, labels.Count(x => x.name == "Near(Clone)"));
        Assert.Equal(new[] { 0f, 40f, 80f, 120f, 0f }, labels.Where(x => x.text.StartsWith("x")).Select(x => x.transform.position.y - 400f));
        Assert.Equal("x2", labels.First(x => x.text.StartsWith("x")).text);
    }

    [Fact]
    public void TheBrokenGlassGoesWithAnyAdResult()
    {
        Scene.Frame(0.02f);
        Raise(new HeadColissionEvent());
        Host.SetNextAdResult(ShowResult.Skipped);
        // A skipped continue ad still clears the broken glass and opens the game-over menu.
        Scene.Service<UnityAds>().ShowAd(AdsType.ContinueRaceAfterCrash);

        Assert.False(Scene.BrokenGlass.enabled);
        Assert.True(Scene.GameoverMenu.activeSelf);
    }

    [Fact]
    public void BasesShowAndHideTheirImageTextAndButton()
    {
        var button = Ui<ButtonBase>();
        var label = Ui<Text>(button.gameObject);
        var raceButton = Ui<ButtonBaseRace>();
        Ui<Text>(raceButton.gameObject);
        var visibles = new IVisible[] { button, raceButton, Ui<ImageBase>(), Ui<ImageBaseRace>(), Ui<TextBase>(), Ui<TextBaseRace>() };
        // Collects every Text, Image and Button under the six bases, child labels included, to
        // check that Hide and Show reach all of them.
        var shown = visibles.SelectMany(x => ((Component)x).GetComponentsInChildren<Behaviour>().Where(y => y is Text || y is Image || y is Button)).ToList();

        visibles.ToList().ForEach(x => x.Hide());
        Assert.All(shown, x => Assert.False(x.enabled));
        visibles.ToList().ForEach(x => x.Show());
        Assert.All(shown, x => Assert.True(x.enabled));

        // Innactive turns off the button's Button and Image but leaves its child label enabled.
        button.Innactive();
        Assert.False(button.GetComponent<Button>().enabled);
        Assert.False(button.GetComponent<Image>().enabled);
        Assert.True(label.enabled);
    }

    [Fact]
    public void TrafficCreatorSwitchesTheLights()
    {
        StartRace();
        var creator = Scene.Service<TrafficCreator>();
        var lineLights = Object.FindObjectsOfType<TrafficCar>().Select(x => x.LineLight).ToList();
        // Line lights start switched off on every traffic car.
        Assert.All(lineLights, x => Assert.False(x.activeSelf));

        creator.AtiveLights(true);
        Assert.All(lineLights, x => Assert.True(x.activeSelf));
        creator.AtiveLights(false);
        // Switching the lights off is also expected to turn off the player car's lights container.
        Assert.False(Car.GetComponent<CarInfo>().LightsContainer.activeSelf);

        // The flare switch leaves IsEnableLightsInCars false and toggles only the first child of
        // each line light.
        creator.AtiveLightsFlare(true);
        Assert.False(creator.IsEnableLightsInCars);
        Assert.All(lineLights, x => Assert.True(x.transform.GetChild(0).gameObject.activeSelf));
        creator.AtiveLightsFlare(false);
        Assert.All(lineLights, x => Assert.False(x.transform.GetChild(0).gameObject.activeSelf));
    }
}
