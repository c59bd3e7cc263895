/// <summary>
/// Shows the player's coin count when enabled, then updates it from the Current value of each
/// coins-changed event.
/// </summary>
public class CoinsUi : TextBase, IEventHandler
    {
        private void OnEnable()
        {
            Text.text = CommonDataLoader.PlayerData.Coins.ToString();
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is CoinsChangedEvent)
            {
                Text.text = (gameEvent as CoinsChangedEvent).Current.ToString();
            }
        }
    }
