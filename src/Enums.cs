public enum AdsType
{
    Coins,
    DoubleSpeedBeforeRace,
    DoubleDurabilityBeforeRace,
    ContinueRaceAfterCrash,
    DoubleCoins
}

/// <summary>
/// Kinds of traffic car.
/// </summary>
public enum CarType
{
    Car,
    Truck
}

public enum DirectionType
{
    None,
    Left,
    Right,
    Help
}

/// <summary>
/// Swipe comes first, so it is a new player's default.
/// </summary>
public enum ControllerType
{
    Swipe,
    Steering
}

public enum GameState
{
    CutScene,
    Started
}

public enum PlayerState
{
    None,
    Loose,
    Win
}
