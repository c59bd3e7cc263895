/*
 * Gets the player's car from CarCreatedEvent and takes its z as the last spawn point. Each time
 * the car has gone SpawnDistance further, that point moves to the car and a pickup is placed at
 * the centre of a random lane, SpawnDistance ahead.
 */
using UnityEngine;

/// <summary>
/// Puts a health pickup on a random lane ahead of the player's car every SpawnDistance metres.
/// </summary>
public class HealthSpawner : ServicesProviderRace, IEventHandler
{
    public GameObject HealthPrefab;
    public GameObject SpawnWhenBring;
    public float SpawnDistance = 300f;

    private GameObject car;
    private float lastSpawnZ;

    private void Start()
    {
        Helper.NullCheck(HealthPrefab);
        Helper.NullCheck(SpawnWhenBring);
    }

    public void EventHandler(IEvent gameEvent)
    {
        if (gameEvent is CarCreatedEvent)
        {
            car = (gameEvent as CarCreatedEvent).Car;
            lastSpawnZ = car.transform.position.z;
        }
    }

    private void Update()
    {
        if (car == null || car.transform.position.z - lastSpawnZ < SpawnDistance)
        {
            return;
        }

        lastSpawnZ = car.transform.position.z;
        var widthOneLine = RoadManager.RoadWidth / RoadManager.Lines;
        // With RoadWidth 20 and 4 lanes, each lane is 5 wide and x is -7.5, -2.5, 2.5 or 7.5.
        var x = -RoadManager.RoadWidth / 2 + widthOneLine * (Random.Range(0, RoadManager.Lines) + 0.5f);
        Instantiate(HealthPrefab, new Vector3(x, 0, lastSpawnZ + SpawnDistance), Quaternion.identity);
    }
}
