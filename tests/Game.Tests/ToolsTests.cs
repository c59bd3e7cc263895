/*
 * Tests for tool and debug components run inside the race scene that the base class builds. Each
 * test adds or instantiates one component, advances the scene with a single Frame or a timed Run,
 * and then checks what it changed: the GUI text Host recorded, the player data, spawned traffic
 * cars or transforms.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ToolsTests : SceneTest
{
    /// <summary>
    /// Passes each label to Host.ClickButton in the given order, then advances one 0.02 s frame,
    /// which the assertions after each call rely on.
    /// </summary>
    private void ClickAndFrame(params string[] labels)
    {
        labels.ToList().ForEach(Host.ClickButton);
        Scene.Frame(0.02f);
    }

    [Fact]
    public void TheCheatMenuOpensAndEachButtonEditsThePlayerData()
    {
        new GameObject("Cheats").AddComponent<CheateMenu>();
        PlayerData.BoughtCars.Add("Sedan", new List<string> { "red" });
        PlayerData.RaceIndex = 2;
        PlayerData.IsFirstPlay = false;
        Scene.Frame(0.02f);
        Assert.Equal(new[] { "Cheats" }, Host.DrawnGui);

        ClickAndFrame("Cheats");
        Assert.Contains("Racelevel: 2", Host.DrawnGui);
        // The amount typed before the click is "many", yet the coins come out at 250, so the test
        // expects text that isn't a number to leave the last amount, 250, in use.
        Host.TypeText("250");
        Scene.Frame(0.02f);
        Host.TypeText("many");
        ClickAndFrame("add coins");
        Assert.Equal(250, PlayerData.Coins);
        // The second "add coins" adds the same 250, bringing the total to 500.
        ClickAndFrame("add coins", "set first color is bought", "celar level progress", "finished tasks", "clearFirstStart");
        Assert.Equal(500, PlayerData.Coins);
        Assert.Equal(new[] { "red", "white" }, PlayerData.BoughtCars["Sedan"]);
        Assert.Equal(0, PlayerData.RaceIndex);
        Assert.All(PlayerData.TasksData.Tasks, x => Assert.True(x.IsFinished));
        Assert.True(PlayerData.IsFirstPlay);

        ClickAndFrame("Clear coins", "remove bought cars");
        Assert.Equal(0, PlayerData.Coins);
        Assert.Empty(PlayerData.BoughtCars);
        ClickAndFrame("Cheats");
        Assert.Equal(new[] { "Cheats" }, Host.DrawnGui);
    }

    [Fact]
    public void CarDebugShowsTheSpeedSampledEvery07Seconds()
    {
        StartRace();
        Scene.Run(1f);
        var debug = Car.AddComponent<CarDebug>();
        // The 0.72 s run passes the first 0.7 s sample point after CarDebug is added.
        Scene.Run(0.72f);
        var speed = debug.CurrentSpeed;
        Assert.Contains("v (км/ч): " + Helper.M_SToKm_H(speed), Host.DrawnGui);
        Assert.Contains(Host.DrawnGui, x => x.StartsWith("a (м/c*с):"));

        // 0.72 + 0.6 = 1.32 s is short of the next sample at 1.4 s, so the speed is unchanged; 0.1
        // s more passes it.
        Scene.Run(0.6f);
        Assert.Equal(speed, debug.CurrentSpeed);
        Scene.Run(0.1f);
        Assert.InRange(debug.CurrentSpeed, 8f, 20f);
    }

    [Fact]
    public void TheCarSpawnerKeepsAStandingRowOfTheChosenPrefab()
    {
        Scene.Service<TrafficCreator>().enabled = false;
        var spawner = new GameObject("Spawner").AddComponent<CarSpawnerTest>();
        spawner.CarPrefabs = Scene.Service<TrafficCreator>().CarPrefabs;
        // Index "1" is expected to pick the Truck prefab, and count "3" a row at z 10, 30 and 50.
        spawner.IndexChanged("1");
        spawner.CountChanged("3");
        Scene.Run(1f);

        var trucks = Object.FindObjectsOfType<TrafficCar>();
        Assert.All(trucks, x => Assert.Equal("Truck", x.Name));
        Assert.Equal(new[] { 10f, 30f, 50f }, trucks.Select(x => x.transform.position.z));

        spawner.CountChanged("1");
        Scene.Run(0.04f);
        Assert.Single(Object.FindObjectsOfType<TrafficCar>());
    }

    [Fact]
    public void ALabelGrowsWaitsSlidesRightAndGoes()
    {
        var label = Object.Instantiate(Object.FindObjectOfType<NearGeneratorUi>().Prefab, new Vector3(640f, 400f, 0f), Quaternion.identity);
        Scene.Run(0.3f);
        Assert.True(label.transform.localScale.x >= 1.3f);
        Scene.Run(0.4f);
        Assert.Equal(640f, label.transform.position.x);

        Scene.Run(0.4f);
        Assert.True(label.transform.position.x > 640f);
        Scene.Run(1f);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(label == null);
    }

    [Fact]
    public void EachRotateTurnsTheCameraAQuarterAboutY()
    {
        var camera = new GameObject("Camera").AddComponent<CameraController>().gameObject.AddComponent<Rotate>();
        camera.RotateMy();
        Scene.Frame(0.02f);
        // Forward starts at +z; one quarter turn about Y gives +x and a second gives -z.
        Assert.Equal(1f, camera.transform.forward.x, 3);

        camera.RotateMy();
        Scene.Frame(0.02f);
        Assert.Equal(-1f, camera.transform.forward.z, 3);
    }

    [Fact]
    public void TestMovesItsObjectForward50UnitsASecond()
    {
        var mover = new GameObject("Mover").AddComponent<Test>();
        Scene.Run(1f);

        Assert.Equal(50f, mover.transform.position.z, 3);
    }

    [Fact]
    public void TheExitButtonQuits()
    {
        var quit = false;
        System.Action onQuit = () => quit = true;
        // The handler is removed after the click so it can't leak into later tests.
        Application.quitting += onQuit;
        new GameObject("Exit").AddComponent<ExitButtonUi>().OnPointerClick(new PointerEventData());
        Application.quitting -= onQuit;

        Assert.True(quit);
    }
}
