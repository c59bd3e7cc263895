/*
 * Drives races on the SceneTest scene and checks the player car and the rules around it. The areas
 * covered are speed and its bonus, swipe and helm steering with the autopilot, body lean and
 * wheels, traffic lanes, crashes, damage and healing, losing, reviving and winning, the combo and
 * opposite side, tasks and the tuning panel. Bonuses, the controller choice and the tuning panel
 * are set up before StartRace. Time then advances through Scene.Run or single 0.02 s Scene.Frame
 * steps. Contacts and traffic cars are made with the Hit and PlaceTraffic helpers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    /// <summary>
    /// The speed bonus raises the top speed from 40 to 48, a factor of 1.2. After 40 s, the current
    /// speed is expected within 1 % below that top speed.
    /// </summary>
    [Theory]
    [InlineData(false, 40f)]
    [InlineData(true, 48f)]
    public void TheCarSpeedsUpToItsTopSpeedRaisedByTheSpeedBonus(bool hasBonus, float topSpeed)
    {
        if (hasBonus)
        {
            Scene.Service<BonusesAds>().AddBonus(AdsType.DoubleSpeedBeforeRace);
        }

        StartRace();
        Scene.Run(40f);

        Assert.Equal(topSpeed, Car.GetComponent<WheelsPhysics>().M_Topspeed, 3);
        Assert.InRange(Car.GetComponent<CarControllerMove>().SpeedCurrent, topSpeed * 0.99f, topSpeed);
    }

    [Fact]
    public void SwipeTurnsTheCarAndTheAutopilotStraightensIt()
    {
        StartRace();
        Scene.Run(2f);
        // A swipe at x 1000 is held for 0.04 s and released. Half a second later the car should
        // point 2 to 5 degrees off the road, with a negative angle. Three seconds after that, the
        // autopilot should have straightened it to within 0.1 degree, right of x 0.5.
        Touch(1000f);
        Scene.Run(0.04f);
        Host.SetTouches();
        Scene.Run(0.5f);
        Assert.InRange(AngleToRoad, -5f, -2f);

        Scene.Run(3f);
        Assert.InRange(AngleToRoad, -0.1f, 0.1f);
        Assert.True(Car.transform.position.x > 0.5f);
    }

    [Fact]
    public void HelmTurnsOnlyForADragStartedOnItAndSpringsBack()
    {
        PlayerData.ControllerType = ControllerType.Steering;
        StartRace();
        var helm = Car.GetComponent<CarSteeringController>();
        // The press at x 200 leaves the helm at 0. After a frame with no touches, the press at x
        // 1100 turns it to 4 within 0.04 s.
        Touch(200f, 150f, 20f);
        Scene.Run(0.1f);
        Assert.Equal(0f, helm.AngleHelm);

        Host.SetTouches();
        Scene.Frame(0.02f);
        Touch(1100f, 150f, 20f);
        Scene.Run(0.04f);
        Assert.Equal(4f, helm.AngleHelm, 3);

        Host.SetTouches();
        Scene.Run(0.5f);
        Assert.True(AngleToRoad < -2f);
        Scene.Run(5f);
        // Once released, the helm returns to 0 and the car straightens to within 0.5 degree.
        Assert.Equal(0f, helm.AngleHelm);
        Assert.InRange(AngleToRoad, -0.5f, 0.5f);
    }

    [Fact]
    public void TheControllerFollowsTheSavedChoiceAndTheTuningPanelSwitchesIt()
    {
        var tuning = AddTuningPanel();
        StartRace();
        Assert.True(Car.GetComponent<CarSwipeController>().enabled);
        Assert.False(Car.GetComponent<CarSteeringController>().enabled);

        // The panel takes the controller as an int. Switching saves the choice in PlayerData and
        // swaps which controller component is enabled.
        tuning.SetControllerType((int)ControllerType.Steering);

        Assert.Equal(ControllerType.Steering, PlayerData.ControllerType);
        Assert.False(Car.GetComponent<CarSwipeController>().enabled);
        Assert.True(Car.GetComponent<CarSteeringController>().enabled);
    }

    [Fact]
    public void TheBodyLeansInATurnOnly()
    {
        StartRace();
        var body = Car.GetComponent<CarDeclinationPhysics>().CarBody.transform;
        var move = Car.GetComponent<CarControllerMove>();
        // With movement off and velocity zeroed, the body must not lean. Driving straight for 5 s
        // keeps its lean at 0. Only after a swipe does the z angle reach 0.5 to 45.
        move.enabled = false;
        Car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Scene.Frame(0.02f);
        Assert.Equal(0f, body.localRotation.eulerAngles.z);

        move.enabled = true;
        Scene.Run(5f);
        Assert.Equal(0f, body.localRotation.eulerAngles.z, 3);

        Touch(1000f);
        Scene.Run(0.1f);
        Assert.InRange(body.localRotation.eulerAngles.z, 0.5f, 45f);
    }

    [Fact]
    public void TheWheelsRollAndTheFrontOnesSteer()
    {
        StartRace();
        Scene.Run(2f);
        var axis = Car.GetComponent<CarAxisInitializer>();
        var rolled = axis.WheelRL.transform.localRotation;
        Touch(1000f);
        Scene.Frame(0.02f);

        Assert.NotEqual(rolled, axis.WheelRL.transform.localRotation);
        // Minus the z of the front-left wheel's right vector is the sine of its steering yaw. A
        // range of 0.02 to 0.5 means roughly 1 to 30 degrees.
        Assert.InRange(-axis.WheelFL.transform.right.z, 0.02f, 0.5f);
        Assert.Equal(0.3f, axis.WheelRadius, 3);
    }

    [Fact]
    public void TrafficSpawnsOnEachLaneAtTheSettingsSpeedsAndPassedCarsGo()
    {
        StartRace();
        var creator = Scene.Service<TrafficCreator>();
        // Lanes at 2.5 and 7.5 drive forward and lanes at -2.5 and -7.5 drive backward. The first
        // car of each lane sits on the lane's x and faces +z or -z by the lane's sign.
        Assert.Equal(new[] { 2.5f, 7.5f, -2.5f, -7.5f }, creator.Forwards.Keys.Concat(creator.Backwards.Keys));
        foreach (var lane in creator.Forwards.Concat(creator.Backwards))
        {
            var trafficCar = lane.Value.Cars.First();
            Assert.Equal(lane.Key, trafficCar.transform.position.x);
            Assert.Equal(lane.Key > 0 ? 1f : -1f, trafficCar.transform.forward.z, 3);
            Assert.InRange(trafficCar.GetComponent<WheelsPhysics>().StartSpeed, 15f, 20f);
        }

        // After 20 s, every traffic car still in the scene belongs to a lane, and none is more
        // than 130 behind the player.
        Scene.Run(20f);
        var inLanes = creator.Forwards.Values.Concat(creator.Backwards.Values).SelectMany(x => x.Cars).ToList();
        Assert.All(Object.FindObjectsOfType<TrafficCar>(), x => Assert.Contains(x, inLanes));
        Assert.All(inLanes, x => Assert.True(x.transform.position.z > Car.transform.position.z - 130f));
    }

    [Theory]
    [InlineData(false, 0.8f)]
    [InlineData(true, 0.9f)]
    public void ACrashScoresTakesDamageAndTheWreckGoes(bool hasDurabilityBonus, float health)
    {
        if (hasDurabilityBonus)
        {
            Scene.Service<BonusesAds>().AddBonus(AdsType.DoubleDurabilityBeforeRace);
        }

        StartRace();
        // Two frames after a car is placed at x 0 and z 2.5, the hit is expected to be scored.
        var trafficCar = PlaceTraffic("Car", 0f, 2.5f);
        Scene.Frame(0.02f);
        Scene.Frame(0.02f);

        Assert.Equal(health, Car.GetComponent<CarCollideHandler>().Health, 3);
        // One car hit scores 10 points and counts one car. The wreck's first object is shown, and
        // the wreck is destroyed within 3 s, which Unity's equality reports as null.
        Assert.Equal(10, Race.PointsRace[CarType.Car]);
        Assert.Equal(1, Race.CountCars[CarType.Car]);
        Assert.True(trafficCar.GetComponent<ObjectContainer>().Objects[0].activeSelf);
        Scene.Run(3f);
        Assert.True(trafficCar == null);
    }

    [Fact]
    public void AHeadOnHitShowsTheBrokenGlass()
    {
        StartRace();
        // Only the contact with index 0 is expected to show the broken glass.
        Hit(PlaceTraffic("Car", 20f, 50f), 1);
        Assert.False(Scene.BrokenGlass.enabled);

        Hit(PlaceTraffic("Car", 20f, 60f), 0);
        Assert.True(Scene.BrokenGlass.enabled);
    }

    [Fact]
    public void WallDamageComesAtMostOnceADelaySideDamage()
    {
        // The wall is tagged and layered Wall. Hitting it every frame for 45 frames, 0.9 s, costs
        // only 0.2 health in total.
        var wall = new GameObject("Wall") { tag = "Wall", layer = LayerMask.NameToLayer("Wall") }.AddComponent<BoxCollider>();
        StartRace();
        Scene.Run(1f);
        for (var frame = 0; frame < 45; frame++)
        {
            Hit(wall, 0);
            Scene.Frame(0.02f);
        }

        Assert.Equal(0.8f, Car.GetComponent<CarCollideHandler>().Health, 3);
    }

    [Fact]
    public void AHealthPickupAheadHeals()
    {
        Scene.Service<TrafficCreator>().enabled = false;
        StartRace();
        // A truck hit lowers health first. With traffic off, the pickup found after 15 s must be
        // on one of the four lanes and ahead of the car.
        Hit(PlaceTraffic("Truck", 20f, 50f));
        Scene.Run(15f);
        var pickup = GameObject.FindGameObjectWithTag("Health");
        Assert.Contains(pickup.transform.position.x, new[] { -7.5f, -2.5f, 2.5f, 7.5f });
        Assert.True(pickup.transform.position.z > Car.transform.position.z);

        // Moving the car onto the pickup and stepping a frame heals it to 0.9, destroys the pickup
        // and adds a HealEffect clone under the car.
        Car.transform.position = pickup.transform.position;
        Scene.Frame(0.02f);

        Assert.Equal(0.9f, Car.GetComponent<CarCollideHandler>().Health, 3);
        Assert.True(pickup == null);
        Assert.Contains(Car.GetComponentsInChildren<Transform>(), x => x.name == "HealEffect(Clone)");
    }

    [Fact]
    public void DeathThenASkippedAdShowsGameOverAndAWatchedOneRevives()
    {
        StartRace();
        var collide = Car.GetComponent<CarCollideHandler>();
        // Truck hits at z 10, 20 and 30 are expected to bring health to 0 and end the race as
        // lost.
        for (var z = 10f; z < 40f; z += 10f)
        {
            Hit(PlaceTraffic("Truck", 20f, z));
        }

        Scene.Frame(0.02f);
        Assert.Equal(PlayerState.Loose, Race.PlayerState);
        Assert.False(Car.GetComponent<CarSwipeController>().enabled);
        // The time left is kept so the check after the revive can expect exactly 10 s more.
        var timeLeft = Race.GetTimeLeft().TotalSeconds;

        // A skipped continue ad keeps the loss and shows game over. The next ad, with no result
        // set, restores full health, the state, a time scale of 1 and swipe control.
        Host.SetNextAdResult(ShowResult.Skipped);
        Scene.Service<UnityAds>().ShowAd(AdsType.ContinueRaceAfterCrash);
        Assert.True(Scene.GameoverMenu.activeSelf);
        Assert.Equal(0f, collide.Health);

        Scene.Service<UnityAds>().ShowAd(AdsType.ContinueRaceAfterCrash);
        Assert.Equal(1f, collide.Health);
        Assert.Equal(PlayerState.None, Race.PlayerState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(timeLeft + 10, Race.GetTimeLeft().TotalSeconds, 3);
        Assert.True(Car.GetComponent<CarSwipeController>().enabled);
    }

    [Fact]
    public void TheTimeRunsOut()
    {
        StartRace();
        // With movement off, time runs out at 60 s. A revive gives 10 s more, so another 10.1 s
        // loses again.
        Car.GetComponent<CarControllerMove>().enabled = false;
        Scene.Run(60.1f);

        Assert.Equal(PlayerState.Loose, Race.PlayerState);
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(Scene.GameoverMenu.activeSelf);

        Scene.Service<UnityAds>().ShowAd(AdsType.ContinueRaceAfterCrash);
        Assert.Equal(PlayerState.None, Race.PlayerState);
        Scene.Run(10.1f);
        Assert.Equal(PlayerState.Loose, Race.PlayerState);
    }

    [Fact]
    public void ReachingTheDistanceWinsAndSetsTheBestPoints()
    {
        Scene.Service<TrafficCreator>().enabled = false;
        StartRace();
        // Steps at most 3000 frames, 60 s, until the state leaves None.
        for (var frame = 0; frame < 3000 && Race.PlayerState == PlayerState.None; frame++)
        {
            Scene.Frame(0.02f);
        }

        Assert.Equal(PlayerState.Win, Race.PlayerState);
        Assert.True(Race.GetLeftDistance() <= 0);
        Assert.Equal(Race.GetTotalRacePoints(), PlayerData.BestPoints);
        Assert.True(Scene.GameoverMenu.activeSelf);
        Assert.False(Car.GetComponent<CarSwipeController>().enabled);
    }

    [Fact]
    public void TheDoubleCoinsAdPaysTheLevelReward()
    {
        StartRace();
        Scene.Service<UnityAds>().ShowAd(AdsType.DoubleCoins);

        Assert.Equal(100, PlayerData.Coins);
    }

    [Fact]
    public void NearPassesBuildACombo()
    {
        Scene.Service<TrafficCreator>().enabled = false;
        var recorder = new GameObject().AddComponent<Recorder>();
        StartRace();
        // The cars at z 30, 45 and 60 are passed in that order and give combos 1, 2 and 1. Their
        // rewards sum to 1 + 2 + 1 = 4.
        PlaceTraffic("Car", 2.5f, 30f);
        PlaceTraffic("Car", 2.5f, 60f);
        PlaceTraffic("Car", 7.5f, 45f);
        PlaceTraffic("Truck", -2.5f, 300f, false);
        Scene.Run(4.5f);
        Assert.Contains(Object.FindObjectsOfType<Text>(), x => x.text == "x2");

        Scene.Run(8f);
        Assert.Equal(new[] { 1, 2, 1 }, recorder.Events.OfType<NearCarMovedEvent>().Select(x => x.Combo));
        Assert.Equal(4, Scene.Service<ComboService>().ComboRewardRace);
    }

    [Fact]
    public void TheOppositeSideShowsItsLabelAndText()
    {
        StartRace();
        Assert.False(Scene.ComboOppositText.enabled);

        // x -2.5 is a backward lane. Two frames there are expected to show the opposite-side text
        // and spawn one Opposit label.
        Car.transform.position = new Vector3(-2.5f, 0f, 10f);
        Scene.Frame(0.02f);
        Scene.Frame(0.02f);

        Assert.True(Scene.ComboOppositText.enabled);
        Assert.Single(Object.FindObjectsOfType<AnimateUi>(), x => x.name == "Opposit(Clone)");
    }

    [Fact]
    public void ATaskFinishesAtItsDistance()
    {
        StartRace();
        // The first task must still be open just under 499 and finished 0.1 s later, while the
        // second task stays open.
        while (Race.GetRichDistance() < 499f)
        {
            Scene.Frame(0.02f);
        }

        Assert.False(PlayerData.TasksData.Tasks[0].IsFinished);
        Scene.Run(0.1f);
        Assert.Equal(new[] { true, false }, PlayerData.TasksData.Tasks.Select(x => x.IsFinished));
        // The task data keeps the distance driven, equal to the race's within 0.1.
        Assert.Equal(Race.GetRichDistance(), PlayerData.TasksData.DistanceRaces, 1);
    }

    [Fact]
    public void TheTuningPanelAddsToTheCarAndShowsItsValues()
    {
        var tuning = AddTuningPanel();
        StartRace();
        // The panel adds to the car's values. Speed 40 plus 5 gives a top speed of 45, and the
        // texts show 600 sensitivity, 1300 mass and 0 autopilot delay after adding -5.
        tuning.AddSensivity(100f);
        tuning.AddMassCar(100);
        tuning.AddSpeed(5f);
        tuning.AddDelayAutopilot(-5f);
        Scene.Frame(0.02f);

        Assert.Equal(45f, Car.GetComponent<WheelsPhysics>().M_Topspeed);
        Assert.Equal("600", tuning.SensivityText.text);
        Assert.Equal("1300", tuning.MassCarText.text);
        Assert.Equal("0", tuning.DelayAutopilot.text);
    }
}
