/*
 * Builds a garage scene by hand under a canvas and checks how its parts react to purchases, ads
 * and events. The parts are a car info panel, a selector with two car prefabs, colour and bonus
 * buttons, a bank button, a coin counter and a coin offer panel. The constructor resets the host,
 * creates the common services and wires every reference while the canvas is still inactive. It
 * then activates the canvas and steps one frame. xUnit makes a new instance for each test, so each
 * test gets its own scene. PlayerData is always read from the CommonDataLoader found in the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A garage scene, built the way the example builds its race scene.
/// </summary>
public class GarageTests
{
    private readonly CarSelector selector;
    private readonly CarInfoPanel panel;
    private readonly BuyColorButton buyColor;
    private readonly LightBonusButonUi speedBonus;
    private readonly LightBonusButonUi durabilityBonus;
    private readonly BankCoinsButtonUi bank;
    private readonly Text coins;
    private readonly GameObject coinsOffer;
    /// <summary>
    /// Collects the events raised during a test. The colour test inspects its ColorBoughtEvent and
    /// NoEnoughCoinsEvent entries.
    /// </summary>
    private readonly SceneTest.Recorder recorder;

    public GarageTests()
    {
        Host.Reset();
        RaceScene.BuildCommonServices();
        var canvas = RaceScene.Create("Canvas", null, true);
        panel = Ui<CarInfoPanel>(canvas);
        // Gives every public Text field of the panel its own label by reflection, so a Text field
        // added to CarInfoPanel is filled without changing this constructor.
        foreach (var field in typeof(CarInfoPanel).GetFields().Where(x => x.FieldType == typeof(Text)))
        {
            field.SetValue(panel, Ui<Text>(canvas));
        }

        panel.ButtonInactiveImage = Ui<Image>(canvas);
        panel.ButtonBuyObject = Ui<ButtonBase>(canvas).gameObject;
        // The buy button gets a child label. The first test expects that label to stay enabled
        // when the button is greyed out.
        Ui<Text>(panel.ButtonBuyObject);

        selector = Ui<CarSelector>(canvas);
        // Sport is listed first, and the first test expects it to be the car shown at start.
        selector.CarPrefabs = new List<GameObject> { GarageCar("Sport"), GarageCar("Sedan") };
        selector.CarInfoPanel = panel;
        selector.ColourInfoAnimator = Ui<Animator>(canvas);
        buyColor = Ui<BuyColorButton>(canvas);
        speedBonus = BonusButton(canvas, AdsType.DoubleSpeedBeforeRace);
        durabilityBonus = BonusButton(canvas, AdsType.DoubleDurabilityBeforeRace);
        bank = Ui<BankCoinsButtonUi>(canvas);
        coins = Ui<CoinsUi>(canvas).GetComponent<Text>();
        // The offer panel starts inactive. The colour test expects it to open only when coins run
        // short.
        coinsOffer = RaceScene.Create("CoinsOffer", null, true, canvas);
        coinsOffer.SetActive(false);
        Ui<CoinsSuggestUi>(canvas).Panel = coinsOffer;
        recorder = Ui<SceneTest.Recorder>(canvas);
        // The canvas is activated only after every reference is set, and one 0.02 s frame is
        // stepped before any test acts.
        canvas.SetActive(true);
        Host.Frame(0.02f);
    }

    private PlayerData PlayerData
    {
        get { return Object.FindObjectOfType<CommonDataLoader>().PlayerData; }
    }

    private static T Ui<T>(GameObject parent) where T : Component
    {
        // Each UI piece is a new object named after the component type, made a child of the given
        // parent, with one component of that type.
        return RaceScene.Create(typeof(T).Name, null, true, parent).AddComponent<T>();
    }

    private static GameObject GarageCar(string name)
    {
        var car = RaceScene.Prefab(name);
        var info = car.AddComponent<CarInfo>();
        info.Name = name;
        info.UiSprite = new Sprite();
        // The car has a single body renderer. The colour test checks that SetColor changes the
        // shown instance and leaves the prefab's material white.
        info.MainMeshRenderers = new List<MeshRenderer> { RaceScene.Model(car, "Body", Vector3.zero, Vector3.one) };
        info.LightsContainer = RaceScene.Prefab("Lights", car);
        return car;
    }

    private static LightBonusButonUi BonusButton(GameObject canvas, AdsType adsType)
    {
        var button = Ui<LightBonusButonUi>(canvas);
        // GetBonus sits on the button's own object. The selected, inactive and toggle images are
        // child objects of the button.
        button.GetBonus = button.gameObject.AddComponent<GetBonus>();
        button.GetBonus.AdsType = adsType;
        button.SelectedImage = Ui<Image>(button.gameObject);
        button.InactiveImage = Ui<Image>(button.gameObject);
        button.TogglImage = Ui<Image>(button.gameObject);
        return button;
    }

    private UIItem Colour(string colorKey)
    {
        // Makes a loose object that carries only a colour key, used to choose what the colour
        // button buys.
        var item = new GameObject(colorKey).AddComponent<UIItem>();
        item.ColorKey = colorKey;
        return item;
    }

    [Fact]
    public void TheGarageShowsTheFirstCarAndGreysTheBuyButtonOnceBought()
    {
        Assert.Equal("Sport", selector.VisibleInstanceCar.GetComponent<CarInfo>().Name);
        // The expected panel values are those of Sport: speed 50, power 0.8, rank 2, class B and
        // cost 5000.
        Assert.Equal(new[] { "50", "0.8", "2", "B", "5000", "Sport" },
            new[] { panel.SpeedText, panel.PowerText, panel.RankText, panel.ClassText, panel.CostText, panel.CarNameText }.Select(x => x.text));
        Assert.True(panel.ButtonBuyObject.GetComponent<Button>().enabled);
        Assert.False(panel.ButtonInactiveImage.enabled);

        // The car is added to the bought list before the event is raised. The panel, expected to
        // switch to Sedan, then finds Sedan bought and greys out the buy button, while its label
        // and the inactive image are shown.
        PlayerData.BoughtCars.Add("Sedan", new List<string>());
        Object.FindObjectOfType<EventSystemCommon>().AddEvent(new BoughtСarEvent { Name = "Sedan" });

        Assert.Equal("Sedan", panel.CarNameText.text);
        Assert.False(panel.ButtonBuyObject.GetComponent<Button>().enabled);
        Assert.False(panel.ButtonBuyObject.GetComponent<Image>().enabled);
        Assert.True(panel.ButtonBuyObject.GetComponentsInChildren<Text>().Single().enabled);
        Assert.True(panel.ButtonInactiveImage.enabled);
    }

    [Fact]
    public void BuyingAColourTakesItsCostOrOpensTheCoinOffer()
    {
        PlayerData.BoughtCars.Add("Sport", new List<string> { "white" });
        // 150 coins buy red and leave 50, so red costs 100 here. The later purchase of blue with
        // 50 coins is refused: the balance stays, one NoEnoughCoinsEvent is raised and the offer
        // opens.
        PlayerData.SetCoins(150);
        buyColor.SetUiItem(Colour("red"));
        buyColor.OnPointerDown(new PointerEventData());

        Assert.Equal("50", coins.text);
        Assert.Equal(new[] { "white", "red" }, PlayerData.BoughtCars["Sport"]);
        Assert.Equal("red", PlayerData.CarColorKeys["Sport"]);
        Assert.True(selector.ColourInfoAnimator.GetBool("isHidden"));
        // A new loader reads 50, so the purchase was saved as well as applied.
        Assert.Equal(50, new GameObject().AddComponent<CommonDataLoader>().PlayerData.Coins);
        Assert.Equal("red", recorder.Events.OfType<ColorBoughtEvent>().Single().ColorKey);
        Assert.False(coinsOffer.activeSelf);

        buyColor.SetUiItem(Colour("blue"));
        buyColor.OnPointerDown(new PointerEventData());

        Assert.Equal(50, PlayerData.Coins);
        Assert.Single(recorder.Events.OfType<NoEnoughCoinsEvent>());
        Assert.True(coinsOffer.activeSelf);
    }

    [Fact]
    public void ABonusButtonShowsItsAdAndLightsOnceWatched()
    {
        // Only the next ad is skipped. The durability ad is therefore refused, and the speed ad
        // that follows is expected to succeed.
        Host.SetNextAdResult(ShowResult.Skipped);
        durabilityBonus.GetBonus.OnPointerClick(new PointerEventData());
        speedBonus.GetBonus.OnPointerClick(new PointerEventData());

        var bonuses = Object.FindObjectOfType<BonusesAds>();
        Assert.True(bonuses.IsHasBonus(AdsType.DoubleSpeedBeforeRace));
        Assert.True(speedBonus.SelectedImage.enabled);
        // A watched bonus hides the button's own image and shows its selected image instead.
        Assert.False(speedBonus.GetComponent<Image>().enabled);
        Assert.False(bonuses.IsHasBonus(AdsType.DoubleDurabilityBeforeRace));
        Assert.False(durabilityBonus.SelectedImage.enabled);
    }

    [Fact]
    public void TheBankCoinsButtonAddsTheSettingsAmount()
    {
        bank.OnPointerClick(new PointerEventData());

        Assert.Equal(100, PlayerData.Coins);
        Assert.Equal("100", coins.text);
    }

    [Fact]
    public void CarInfoSetsColourCubemapAndLights()
    {
        var info = selector.VisibleInstanceCar.GetComponent<CarInfo>();
        var cubemap = new Cubemap();
        // The red key at 0.5 is expected to give the colour (0.5, 0, 0, 0.5) on the body material.
        info.SetColor("red", 0.5f);
        info.SetCubmap(cubemap);
        info.EnableLights(false);

        var body = info.MainMeshRenderers.Single();
        Assert.Equal(new Color(0.5f, 0f, 0f, 0.5f), body.sharedMaterial.color);
        // The prefab stays white, so the shown car's renderer must hold its own material rather
        // than share the prefab's.
        Assert.Equal(new Color(1f, 1f, 1f), selector.CarPrefabs[0].GetComponentsInChildren<MeshRenderer>().Single().sharedMaterial.color);
        // The cubemap is expected on the body material under the texture name _Cube.
        Assert.Same(cubemap, body.sharedMaterial.GetTexture("_Cube"));
        Assert.False(info.LightsContainer.activeSelf);
    }
}
