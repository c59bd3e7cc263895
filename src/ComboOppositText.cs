/// <summary>
/// Each frame, shows this text only while the combo service reports backward driving.
/// </summary>
public class ComboOppositText : TextBaseRace
    {
        private void Update()
        {
            Text.enabled = ComboService.IsBackward;
        }
    }
