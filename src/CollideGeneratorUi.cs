/*
 * When a traffic car is destroyed, spawns the prefab at this object's position and sets its Text
 * to the points awarded, such as "+50".
 */
using UnityEngine;
using UnityEngine.UI;

    public class CollideGeneratorUi : GeneratorUi, IEventHandler
    {
        public GameObject Prefab;

        private void Start()
        {
            Helper.NullCheck(Prefab);
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is TrafficCarDestroyedEvent)
            {
                var value = (gameEvent as TrafficCarDestroyedEvent).Poins;

                Spawn(Prefab).GetComponent<Text>().text = "+" + value;
            }
        }
    }
