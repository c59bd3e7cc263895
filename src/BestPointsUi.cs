/// <summary>
/// Every frame, copies the player's best score into this text.
/// </summary>
public class BestPointsUi : TextBase
    {
        private void Update()
        {
            Text.text = CommonDataLoader.PlayerData.BestPoints.ToString();
        }
    }
