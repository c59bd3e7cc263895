/*
 * Gets the player's car from CarCreatedEvent, then each frame raises MoedOnBackwardEvent when the
 * car crosses below x 0 and counts near passes. A traffic car is remembered while ahead of the
 * player on z; when it is next seen level or behind, it is dropped and scores a pass if within
 * NearDistance on x. A pass within ComboTime of the last raises the combo by one, otherwise it
 * restarts at 1; ComboRewardRace sums the combos, so three quick passes add 1+2+3 = 6.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Watches the player's car: the opposite road side, and near passes of traffic cars, which build a
/// combo while each comes within ComboTime of the last.
/// </summary>
public class ComboService : ServicesProviderRace, IEventHandler
{
    public float NearDistance = 4f;
    public float ComboTime = 3f;

    public bool IsBackward { get; private set; }
    public int ComboRewardRace { get; private set; }

    private GameObject car;
    private int combo;
    private Timer comboTimer;
    private readonly HashSet<TrafficCar> carsAhead = new HashSet<TrafficCar>();

    public void EventHandler(IEvent gameEvent)
    {
        if (gameEvent is CarCreatedEvent)
        {
            car = (gameEvent as CarCreatedEvent).Car;
        }
    }

    private void Update()
    {
        if (car == null)
        {
            return;
        }

        // The backward lanes lie below x 0.
        var isBackward = car.transform.position.x < 0;
        // Fires only on the frame of crossing, not while the car stays there.
        if (isBackward && !IsBackward)
        {
            EventSystemCommon.AddEvent(new MoedOnBackwardEvent());
        }

        IsBackward = isBackward;

        // Drops destroyed traffic cars so the set does not keep them.
        carsAhead.RemoveWhere(x => x == null);
        var trafficCars = TrafficCreator.Forwards.Values.Concat(TrafficCreator.Backwards.Values).SelectMany(x => x.Cars).Where(x => x != null);
        foreach (var trafficCar in trafficCars.ToList())
        {
            var position = trafficCar.transform.position;
            if (position.z > car.transform.position.z)
            {
                carsAhead.Add(trafficCar);
            }
            else if (carsAhead.Remove(trafficCar) && Mathf.Abs(position.x - car.transform.position.x) <= NearDistance)
            {
                AddNearPass();
            }
        }
    }

    private void AddNearPass()
    {
        combo = comboTimer != null && !comboTimer.IsExpired() ? combo + 1 : 1;
        comboTimer = new Timer(ComboTime);
        ComboRewardRace += combo;
        EventSystemCommon.AddEvent(new NearCarMovedEvent { Combo = combo });
    }
}
