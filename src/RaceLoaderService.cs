using UnityEngine;

/// <summary>
/// Puts the player's car at the spawn position and tells the race about it.
/// </summary>
public class RaceLoaderService : ServicesProviderRace
{
    public Vector3 SpawnPosition;
    public GameObject CarPrefab;

    private void Start()
    {
        Helper.NullCheck(CarPrefab);
        var car = Instantiate(CarPrefab, SpawnPosition, Quaternion.identity);
        EventSystemCommon.AddEvent(new CarCreatedEvent { Car = car });
    }
}
