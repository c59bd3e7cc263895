/*
 * Opens the game-over menu when time runs out, when the player wins, or when a
 * continue-after-crash ad result arrives with anything other than Finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VisibleGameoverUI : MonoBehaviour, IEventHandler
    {
        public GameObject GameoverMenu;

        private void Start()
        {
            Helper.NullCheck(GameoverMenu);
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is TimeIsOutEvent || gameEvent is PlayerWinEvent)
            {
                GameoverMenu.SetActive(true);
            }

            if (gameEvent is ContinueRaceAfterCrashAdsResultEvent)
            {
                var result = (gameEvent as ContinueRaceAfterCrashAdsResultEvent).Result;

                // A skipped or failed ad ends the race here, while a finished one is left to
                // RacesHandler to revive the player, and the menu stays as it is.
                if (result != ShowResult.Finished)
                {
                    GameoverMenu.SetActive(true);
                }
            }
        }
    }
