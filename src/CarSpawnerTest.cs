/*
 * Keeps the number of traffic cars in a test scene equal to Count, which UI text fields set
 * together with the prefab index. Update adds or removes at most one car per frame, so a change
 * from 0 to 5 takes five frames. Each new car is placed 20 units ahead in z of the last one, or at
 * z 10 for the first, with engine power and start speed at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarSpawnerTest : MonoBehaviour
{
    public float SpawnDistance = 15f;
    public int Count;
    public int PrefabIndex;
    public bool SpawnOnlyOnes;
    public List<GameObject> CarPrefabs;
    public GameObject car
    {
        get { return gameObject; }
    }
    private Dictionary<float, CarsAndDistance> forwards = new Dictionary<float, CarsAndDistance>();
    private Dictionary<float, CarsAndDistance> backwards = new Dictionary<float, CarsAndDistance>();
    private List<TrafficCar> carsActive = new List<TrafficCar>();

    private bool anySpawned;
    private float _killOvertakeCarsActionTime;
    private Timer removeCarsTime;

    private void Awake()
    {
        removeCarsTime = new Timer(4f);
        _killOvertakeCarsActionTime = Time.time;
        InitLines();
    }

    private void InitLines()
    {
        var roadWidth = 5;
        var linesCount = 4;
        // Integer division: 5 / 4 is 1, so lanes sit at x 0.5 and 1.5 forward and at -0.5 and -1.5
        // backward.
        var widthOneLine = roadWidth / linesCount;
        var helpValue = widthOneLine / 2f;
        for (int i = 0; i < linesCount / 2; i++)
        {
            forwards.AddValue(widthOneLine * i + helpValue, new CarsAndDistance());
        }
        for (int i = 0; i < linesCount / 2; i++)
        {
            backwards.AddValue(-widthOneLine * i - helpValue, new CarsAndDistance());
        }
    }

    public void CountChanged(string count)
    {
        // Text that is not a number, such as a cleared field, gives 0.
        Int32.TryParse(count, out Count);
    }


    public void IndexChanged(string prefabIndex)
    {
        Int32.TryParse(prefabIndex, out PrefabIndex);
    }

    private void Update()
    {
        if (carsActive.Count < Count)
        {
            carsActive.Add(Spawn());
        }
        else if (carsActive.Count > Count)
        {
            // Removes the newest car first, destroying its GameObject before dropping it from the
            // list.
            Destroy(carsActive.Last().gameObject);
            carsActive.Remove(carsActive.Last());
        }
    }

    private TrafficCar Spawn()
    {
        var spawnPosition = carsActive.Any()? carsActive.Last().transform.position + Vector3.forward * 20: Vector3.zero + Vector3.forward * 10;
        anySpawned = true;
        var prefab = CarPrefabs[PrefabIndex];
        // The flag is set on the prefab before Instantiate, since TrafficCar reads it in Awake,
        // which runs during Instantiate.
        prefab.GetComponent<TrafficCar>().Isforward = true;
        var instance = Instantiate(prefab);
        instance.transform.position = spawnPosition;
        var trafficCar = instance.GetComponent<TrafficCar>();
        trafficCar.EnginePower = 0;


        trafficCar.GetComponent<WheelsPhysics>().StartSpeed = 0;
        trafficCar.GetComponent<WheelsPhysics>().M_Topspeed = 100;
        return trafficCar;
    }
}
