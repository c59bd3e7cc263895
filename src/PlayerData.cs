/*
 * Player progress serialised by CommonDataLoader; coin changes go through SetCoins, which sends
 * CoinsChangedEvent with the new total.
 */
using System.Collections.Generic;

/// <summary>
/// The player's saved progress.
/// </summary>
public class PlayerData
{
    public int Coins;
    public int BestPoints;
    public int RaceIndex;
    public bool IsFirstPlay = true;
    public ControllerType ControllerType;
    public Dictionary<string, List<string>> BoughtCars = new Dictionary<string, List<string>>();
    public Dictionary<string, string> CarColorKeys = new Dictionary<string, string>();
    public TasksData TasksData = new TasksData();

    public void SetCarColorKey(string carName, string colorKey)
    {
        // Replaces any colour key already stored for that car.
        CarColorKeys.AddValue(carName, colorKey);
    }

    public void IncrementCoins(int value)
    {
        SetCoins(Coins + value);
    }

    public void SetCoins(int value)
    {
        Coins = value;
        // Needs an object tagged CommonServices with EventSystemCommon on it, or this throws.
        Helper.FindCommonServicesObject().GetComponent<EventSystemCommon>().AddEvent(new CoinsChangedEvent { Current = Coins });
    }
}
