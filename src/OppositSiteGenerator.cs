/*
 * Spawns the assigned prefab at this object's position each time a MoedOnBackwardEvent arrives.
 */
using UnityEngine;
using UnityEngine.UI;

    public class OppositSiteGenerator : GeneratorUi, IEventHandler
    {
        public GameObject Prefab;

        private void Start()
        {
            Helper.NullCheck(Prefab);
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is MoedOnBackwardEvent)
            {
                Spawn(Prefab);
            }
        }
    }
