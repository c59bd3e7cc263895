/// <summary>
/// A colour of the garage's colour buttons.
/// </summary>
public class UIItem : ServicesProviderCommon
{
    public string ColorKey;

    public int GetCost()
    {
        return (int)(float)SettingsHolder.Settings["colors"]["cost"][ColorKey];
    }
}
