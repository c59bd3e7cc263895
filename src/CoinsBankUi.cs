/// <summary>
/// Each time it's enabled, shows the coins value from the common settings.
/// </summary>
public class CoinsBankUi : TextBase
    {
        private void OnEnable()
        {
            Text.text = SettingsHolder.Settings["common"]["coins"]["values"].ToString();
        }
    }
