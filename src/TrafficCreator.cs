/*
 * Fills both directions of the road with traffic around the player's car, and nothing runs until
 * the first CarCreatedEvent supplies that car. Each side is a dictionary from lane x position to a
 * CarsAndDistance. Every frame, each lane that is empty or whose farthest car is under 200 units
 * ahead gets one new car from a random prefab, with speed and following gap drawn from the race
 * settings for the current race index. On removeCarsTime's interval, cars left behind or fallen
 * below the player are destroyed. Light toggles apply to existing cars and, through
 * IsEnableLightsInCars, to later ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class TrafficCreator : ServicesProviderRace, IEventHandler
{
	public float SpawnDistance = 15f;
    public Cubemap CubmapCar;
    public bool IsEnableLightsInCars;
    public bool SpawnOnlyOnes;
	public List<GameObject> CarPrefabs;
    public Dictionary<float, CarsAndDistance> Forwards { get; private set; }
    public Dictionary<float, CarsAndDistance> Backwards { get; private set; }
    public GameObject car { get; private set; }
    private string raceKey
    {
        get { return RaceManager.RaceIdex.ToString(); }
    }

    private const string spawnMinDistanceForward = "spawnMinDistanceForward";
    private const string spawnMaxDistanceForward = "spawnMaxDistanceForward";
    private const string carMinSpeedForward = "carMinSpeedForward";
    private const string carMaxSpeedForward = "carMaxSpeedForward";

    private const string spawnMinDistanceBackward = "spawnMinDistanceBackward";
    private const string spawnMaxDistanceBackward = "spawnMaxDistanceBackward";
    private const string carMinSpeedBackward = "carMinSpeedBackward";
    private const string carMaxSpeedBackward = "carMaxSpeedBackward";

    private bool anySpawned;
    private float _killOvertakeCarsActionTime;
    private Timer removeCarsTime;

    private void Awake()
	{
        Helper.NullCheck(CubmapCar);
	    removeCarsTime = new Timer(2f);
	    _killOvertakeCarsActionTime = Time.time;
        InitLines();
	}

    private void InitLines() 
    {
        Forwards = new Dictionary<float, CarsAndDistance>();
        Backwards = new Dictionary<float, CarsAndDistance>();
        var roadWidth = RoadManager.RoadWidth;
        var linesCount = RoadManager.Lines;
        // Example: width 8 and 4 lines give lanes 2 wide, with forward keys 1 and 3 and backward
        // keys -1 and -3. Each side gets half the lines, so with an odd count the middle one is
        // left out.
        var widthOneLine = roadWidth / linesCount;
        var helpValue = widthOneLine / 2;
        for (int i = 0; i < linesCount/2; i++)
        {
            Forwards.AddValue(widthOneLine * i + helpValue, new CarsAndDistance());
        }
        for (int i = 0; i < linesCount/2; i++)
        {
            Backwards.AddValue(-widthOneLine * i - helpValue, new CarsAndDistance());
        }
    }

    public void AtiveLights(bool isActive)
    {
        // Stored so cars spawned later get the same light state.
        IsEnableLightsInCars = isActive;
        FindObjectsOfType<TrafficCar>().ToList().ForEach(x => 
        {
            x.EnableLights(isActive);
        });
        FindObjectOfType<CarInfo>().EnableLights(isActive);
    }

    public void AtiveLightsFlare(bool isActive)
    {
        FindObjectsOfType<TrafficCar>().ToList().ForEach(x =>
        {
            x.EnableLine(isActive);
        });
    }


	private void Update()
	{
        if (car != null)
        {
            Spawn(Forwards, true, carMinSpeedForward, carMaxSpeedForward, spawnMinDistanceForward, spawnMaxDistanceForward);
            Spawn(Backwards, false, carMinSpeedBackward, carMaxSpeedBackward, spawnMinDistanceBackward, spawnMaxDistanceBackward);
            if (removeCarsTime.IsReset())
            {
                KillOvertakeCars(Forwards);
                KillOvertakeCars(Backwards);
            }
        }
	}

    public void EventHandler(IEvent gameEvent)
    {
        if (gameEvent is CarCreatedEvent)
        {
            if (car == null)
            {
                // Only the first created car is taken as the player.
                car = (gameEvent as CarCreatedEvent).Car;                
            }
        }
    }

    public void KillOvertakeCars(Dictionary<float, CarsAndDistance> roadSide)
    {
        foreach (var value in roadSide)
        {
            // A car more than 5 units behind the player in z, or more than 1 unit lower, is
            // destroyed: with the player at z 100, a car at z 94 goes.
            var carList = value.Value.Cars
                .Where(c => ((car.transform.position - c.transform.position).z > 5 || c.transform.position.y < car.transform.position.y - 1)).ToList();
            carList.ForEach(x => x.Kill());
            // The killed cars are also taken out of the lane list, so that the lane's spawn check
            // no longer counts them.
            value.Value.Cars.RemoveAll(x => carList.Any(y => y == x));
        }
    }

    void Spawn(Dictionary<float, CarsAndDistance> roadSide, bool isForward, string minKey, string maxKey, string minDistance, string maxDistance)
    {
        foreach (var carsList in roadSide)
        {
            if (carsList.Value.SpawnCarRequred(car))
            {
                // With SpawnOnlyOnes, both calls return once any car has been spawned, so at most
                // one car is ever created.
                if (SpawnOnlyOnes && anySpawned)
                {
                    return;
                }
                anySpawned = true;
                var prefab = CarPrefabs[Random.Range(0, CarPrefabs.Count)];
                // Set on the prefab before Instantiate because TrafficCar turns itself in Awake,
                // which runs inside Instantiate.
                prefab.GetComponent<TrafficCar>().Isforward = isForward;
                var instance = Instantiate(prefab);
                instance.transform.position = new Vector3(carsList.Key, 0, carsList.Value.GetZSpawnPosition());
                var trafficCar = instance.GetComponent<TrafficCar>();
                trafficCar.EnableLights(IsEnableLightsInCars);
                trafficCar.SetCubmap(CubmapCar);
                trafficCar.Isforward = isForward;
                var startSpeed = GetRandomValue(minKey, maxKey);
                trafficCar.GetComponent<WheelsPhysics>().StartSpeed = startSpeed;
                trafficCar.GetComponent<WheelsPhysics>().M_Topspeed = startSpeed;
                carsList.Value.Add(trafficCar);
                // The gap is drawn after the car is added, so the lane's next car is placed that
                // far beyond this one.
                carsList.Value.nextSpawnDistance = GetRandomValue(minDistance, maxDistance);
            }
        }
    }

    private float GetRandomValue(string minKey, string maxKey)
    {
        // Each key holds one value per race, looked up by the race index as a string; Random.Range
        // with floats can return either bound.
        var minValue = (float)SettingsHolder.Settings["races"][minKey][raceKey];
        var maxValue = (float)SettingsHolder.Settings["races"][maxKey][raceKey];
        return Random.Range(minValue, maxValue);
    }
}
