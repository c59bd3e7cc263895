/*
 * On each near-car event whose combo is above 1, spawns a prefab labelled like "x3" and stacks
 * successive labels upward in 40-unit steps, wrapping back to the base once the offset passes 120.
 */
using UnityEngine;
using UnityEngine.UI;

    public class BonusXGeneratorUi : GeneratorUi, IEventHandler
    {
        public GameObject Prefab;
        private float lastY;

        private void Start()
        {
            Helper.NullCheck(Prefab);
            lastY = 0f;
        }

        public void EventHandler(IEvent gameEvent)
        {
            if (gameEvent is NearCarMovedEvent)
            {
                var value = (gameEvent as NearCarMovedEvent).Combo;

                if (value > 1)
                {
                    var instance = Spawn(Prefab);
                    instance.GetComponent<Text>().text = "x" + value;

                    // Offsets run 0, 40, 80, 120 and then back to 0, because the 160 left after
                    // the fourth label is reset here before use.
                    if (lastY > 120f)
                    {
                        lastY = 0f;
                    }

                    instance.transform.position += Vector3.up * lastY;
                    lastY += 40f;
                }
            }
        }
    }
