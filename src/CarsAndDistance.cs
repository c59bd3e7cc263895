/*
 * Holds the traffic cars of one lane and the gap before its next car, and answers whether the lane
 * needs another car and at what z.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CarsAndDistance
{
    public List<TrafficCar> Cars;
    public float nextSpawnDistance;

    public CarsAndDistance()
    {
        Cars = new List<TrafficCar>();
        nextSpawnDistance = 0;
    }

    public void Add(TrafficCar car)
    {
        if (Cars == null)
        {
            Cars = new List<TrafficCar>();
        }
        Cars.Add(car);
    }

    public bool SpawnCarRequred(GameObject carPlayer)
    {
        // Destroyed cars compare equal to null in Unity and are dropped here; GetZSpawnPosition
        // does not drop them, so callers ask this first, as TrafficCreator does.
        Cars.RemoveAll(x => x==null);
        var carFarAway = Cars.OrderBy(x => x.transform.position.z).LastOrDefault();
        if (carFarAway == null) return true;

        // A lane is refilled until its farthest car is at least 200 units ahead of the player in
        // z.
        if (carFarAway.transform.position.z - carPlayer.transform.position.z < 200)
        {
            return true;
        }
        return false;
    }

    public float GetZSpawnPosition()
    {
        var carFarAway = Cars.OrderBy(x => x.transform.position.z).LastOrDefault();
        if (carFarAway == null) return 50;

        return carFarAway.transform.position.z + nextSpawnDistance;
    }
}
