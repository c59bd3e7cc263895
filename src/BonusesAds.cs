using System.Collections.Generic;

/// <summary>
/// The bonuses that finished bonus ads gave.
/// </summary>
public class BonusesAds : ServicesProviderCommon
{
    private readonly List<AdsType> bonuses = new List<AdsType>();

    public bool IsHasBonus(AdsType adsType)
    {
        return bonuses.Contains(adsType);
    }

    public void AddBonus(AdsType adsType)
    {
        bonuses.Add(adsType);
        EventSystemCommon.AddEvent(new BunusChangedEvent());
    }
}
