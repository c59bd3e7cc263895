using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh with the race scene that the example builds.
/// </summary>
public abstract class SceneTest
{
    protected readonly RaceScene Scene;

    protected SceneTest()
    {
        Host.Reset();
        Scene = RaceScene.Build();
    }

    public class Recorder : MonoBehaviour, IEventHandler
    {
        public readonly List<IEvent> Events = new List<IEvent>();

        public void EventHandler(IEvent gameEvent)
        {
            Events.Add(gameEvent);
        }
    }

    protected PlayerData PlayerData
    {
        get { return Scene.Service<CommonDataLoader>().PlayerData; }
    }

    protected RacesHandler Race
    {
        get { return Scene.Service<RacesHandler>(); }
    }

    protected GameObject Car
    {
        get { return Scene.Car; }
    }

    protected float AngleToRoad
    {
        get { return Helper.GetAngleToRoad(Car.transform, false); }
    }

    protected void Raise(IEvent gameEvent)
    {
        Scene.Service<EventSystemCommon>().AddEvent(gameEvent);
    }

    /// <summary>
    /// The player's car is put on the road and the intro ends.
    /// </summary>
    protected void StartRace()
    {
        Scene.Frame(0.02f);
        Scene.FinishIntro();
    }

    protected void Touch(float x, float y = 360f, float dragX = 0f)
    {
        Host.SetTouches(new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dragX, 0f) });
    }

    /// <summary>
    /// A standing traffic car, in its lane list where one lies at x.
    /// </summary>
    protected TrafficCar PlaceTraffic(string name, float x, float z, bool isForward = true)
    {
        var creator = Scene.Service<TrafficCreator>();
        var prefab = creator.CarPrefabs.First(c => c.GetComponent<TrafficCar>().Name == name);
        prefab.GetComponent<TrafficCar>().Isforward = isForward;
        var trafficCar = Object.Instantiate(prefab, new Vector3(x, 0f, z), Quaternion.identity).GetComponent<TrafficCar>();
        trafficCar.EnginePower = 0f;
        var lanes = isForward ? creator.Forwards : creator.Backwards;
        if (lanes.ContainsKey(x))
        {
            lanes[x].Add(trafficCar);
        }

        return trafficCar;
    }

    /// <summary>
    /// Unity's physics reports a contact of the player's car with a collider: 0 the head, 1 the side
    /// of a traffic car.
    /// </summary>
    protected void Hit(Component target, int collider = 1)
    {
        var hit = target.GetComponentsInChildren<Collider>()[collider];
        Car.SendMessage("OnCollisionEnter", Host.Collision(hit, hit.transform.position));
    }

    protected CarSettingUp AddTuningPanel()
    {
        var panel = new GameObject("TuningPanel");
        var tuning = panel.AddComponent<CarSettingUp>();
        foreach (var field in typeof(CarSettingUp).GetFields().Where(x => x.FieldType == typeof(UnityEngine.UI.Text)))
        {
            field.SetValue(tuning, new GameObject(field.Name).AddComponent<UnityEngine.UI.Text>());
        }

        return tuning;
    }
}
