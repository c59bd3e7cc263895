/*
 * Spawns the assigned prefab at this object's position for every near-car event, whatever its
 * combo value.
 */
using UnityEngine;

    public class NearGeneratorUi : GeneratorUi, IEventHandler
    {
        public GameObject Prefab;

        private void Start()
        {
            Helper.NullCheck(Prefab);
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is NearCarMovedEvent)
            {
                Spawn(Prefab);
            }
        }
    }
