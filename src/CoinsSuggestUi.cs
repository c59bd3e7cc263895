/*
 * Activates the assigned panel whenever a NoEnoughCoinsEvent arrives; nothing here deactivates it
 * again.
 */
using UnityEngine;

    public class CoinsSuggestUi : ServicesProviderCommon, IEventHandler
    {
        public GameObject Panel;

        private void Start()
        {
            Helper.NullCheck(Panel);
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is NoEnoughCoinsEvent)
            {
                Panel.SetActive(true);
            }
        }
    }
