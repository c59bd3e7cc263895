/*
 * Runs one race without Unity: builds the scene, steps one 0.02 s frame and ends the intro, then
 * steps frames until the player wins or loses or game time reaches 200 s. At 8 s it holds a touch
 * on the right quarter of the screen for 0.2 s. It then touches the left quarter while the car
 * points more than 2 degrees right of the road, and stops touching once the car has come back.
 * Once a game second it prints race figures, and at the end the outcome.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part for one race, steering right and back, and prints its figures.
/// </summary>
public static class Program
{
    private const float FrameSeconds = 0.02f;

    public static void Main()
    {
        var scene = RaceScene.Build();
        scene.Frame(FrameSeconds);
        scene.FinishIntro();

        var racesHandler = scene.Service<RacesHandler>();
        var car = scene.Car;
        // Zero, so the first looped frame prints a report.
        var nextReport = 0f;
        var turnedAt = 8f;
        var isBack = false;
        while (racesHandler.PlayerState == PlayerState.None && Time.time < 200f)
        {
            var angleToRoad = Helper.GetAngleToRoad(car.transform, false);
            if (Time.time >= turnedAt && Time.time < turnedAt + 0.2f)
            {
                Touch(Screen.width * 0.75f);
            }
            else if (Time.time >= turnedAt + 0.2f && !isBack && angleToRoad < -2f)
            {
                Touch(Screen.width * 0.25f);
            }
            else
            {
                // Before the turn window this stays false; after it, the car counts as back once
                // its angle reaches -2 or more.
                isBack |= Time.time >= turnedAt + 0.2f;
                Host.SetTouches();
            }

            scene.Frame(FrameSeconds);
            if (Time.time >= nextReport)
            {
                nextReport += 1f;
                Console.WriteLine("time left {0,5:F1} s  distance {1,7:F1} m  speed {2,5:F1} km/h  health {3:F2}  points {4,5}  traffic {5}",
                    racesHandler.GetTimeLeft().TotalSeconds, racesHandler.GetRichDistance(),
                    Helper.M_SToKm_H(car.GetComponent<CarControllerMove>().SpeedCurrent), car.GetComponent<CarCollideHandler>().Health,
                    racesHandler.GetTotalRacePoints(), UnityEngine.Object.FindObjectsOfType<TrafficCar>().Length);
            }
        }

        Console.WriteLine("Race over: {0}, points {1}, best {2}, cars hit {3}, combo reward {4}, game-over menu {5}",
            racesHandler.PlayerState, racesHandler.GetTotalRacePoints(), scene.Service<CommonDataLoader>().PlayerData.BestPoints,
            racesHandler.CountCars.Values.Sum(), scene.Service<ComboService>().ComboRewardRace, scene.GameoverMenu.activeSelf ? "shown" : "hidden");
    }

    private static void Touch(float x)
    {
        Host.SetTouches(new Touch { position = new Vector2(x, Screen.height / 2f) });
    }
}
