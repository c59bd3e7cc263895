/*
 * Event payloads passed through EventSystemCommon; most carry no data, and the rest carry one
 * field such as a coin total, combo count, car object or ad result.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CoinsChangedEvent : IEvent
{
    public int Current;
}

public class ColorBoughtEvent : IEvent
{
    public string ColorKey;
}

public class NoEnoughCoinsEvent : IEvent
{
}

public class BoughtСarEvent : IEvent
{
    public string Name;
}

public class BunusChangedEvent : IEvent
{
}

public class NearCarMovedEvent : IEvent
{
    /// <summary>
    /// The combo after the pass: 1 when it came outside ComboTime of the last.
    /// </summary>
    public int Combo;
}

public class MoedOnBackwardEvent : IEvent
{
}

public class HeadColissionEvent : IEvent
{
}

public class TrafficCarDestroyedEvent : IEvent
{
    public int Poins;
}

public class CarIsDeadEvent : IEvent
{
}

public class CarCreatedEvent : IEvent
{
    public GameObject Car;
}

public class ControllerChanged : IEvent
{
    public CarRotator Controller;
}

public class ControllerSettingsChangedEvent : IEvent
{
}

public class ContinueRaceAfterCrashAdsResultEvent : IEvent
{
    /// <summary>
    /// Sent for every ad result, not only finished ones.
    /// </summary>
    public ShowResult Result;
}

public class DoubleCoinsAdsEvent : IEvent
{
}

public class PlayerWinEvent : IEvent
{
}

public class TimeIsOutEvent : IEvent
{
}

public class StartAnimationFinishedEvent : IEvent
{
}
