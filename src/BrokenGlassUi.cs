/*
 * Shows this image when a HeadColissionEvent arrives and hides it when a continue-after-crash ad
 * result event arrives, whatever that result is.
 */
using UnityEngine;
using UnityEngine.UI;

    public class BrokenGlassUi : ImageBase, IEventHandler
    {
        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is ContinueRaceAfterCrashAdsResultEvent)
            {
                Image.enabled = false;
            }

            if (gameEvent is HeadColissionEvent)
            {
                Image.enabled = true;
            }
        }
    }
