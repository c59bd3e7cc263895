// Stand-in for the Unity engine: the host's part, which Unity's own player holds. The example and
// the tests play the player with it: they run frames, set touches, the screen and GUI input, read
// what the GUI drew, and report collisions as Unity's physics would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// A fresh start of the player: an empty scene, time at zero, no input, no saved preferences.
        /// </summary>
        public static void Reset()
        {
            GameObject.Scene.ToList().ForEach(Object.Destroy);
            MonoBehaviour.Coroutines.Clear();
            PlayerPrefs.Values.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            SetScreen(1280, 720);
            SetTouches();
            GUI.Clicks.Clear();
            GUI.Typed = null;
            Advertisement.NextResult = ShowResult.Finished;
        }

        /// <summary>
        /// One frame of the given length in seconds, scaled by Time.timeScale: Start for new scripts,
        /// FixedUpdate, the physics step, Update, the coroutines, then OnGUI.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> pending;
            while ((pending = Running().Where(x => !x.started).ToList()).Any())
            {
                pending.ForEach(x => x.started = true);
                pending.Where(x => x.IsRunning).ToList().ForEach(x => x.Call("Start"));
            }

            Call("FixedUpdate");
            foreach (var body in GameObject.Scene.Where(x => x.activeInHierarchy).SelectMany(x => x.GetComponents<Rigidbody>()).ToList())
            {
                body.Step(Time.deltaTime);
            }

            Call("Update");
            foreach (var coroutine in MonoBehaviour.Coroutines.ToList())
            {
                if (!coroutine.Owner.gameObject.activeInHierarchy || coroutine.Owner.destroyed || !coroutine.Routine.MoveNext())
                {
                    MonoBehaviour.Coroutines.Remove(coroutine);
                }
            }

            GUI.Drawn.Clear();
            Call("OnGUI");
            GUI.Clicks.Clear();
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.Touches = touches;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>
        /// A click on the GUI button with this label, taken when the next OnGUI draws it.
        /// </summary>
        public static void ClickButton(string label)
        {
            GUI.Clicks.Add(label);
        }

        /// <summary>
        /// Text typed into the next GUI text field that is drawn.
        /// </summary>
        public static void TypeText(string text)
        {
            GUI.Typed = text;
        }

        /// <summary>
        /// The labels and texts that the last OnGUI pass drew.
        /// </summary>
        public static IList<string> DrawnGui
        {
            get { return GUI.Drawn.ToList(); }
        }

        /// <summary>
        /// The result of the next ad shown; later ads finish again.
        /// </summary>
        public static void SetNextAdResult(ShowResult result)
        {
            Advertisement.NextResult = result;
        }

        /// <summary>
        /// A contact with this collider at this point, to send as "OnCollisionEnter".
        /// </summary>
        public static Collision Collision(Collider collider, Vector3 point)
        {
            return new Collision { collider = collider, contacts = new[] { new ContactPoint { point = point } } };
        }

        private static IEnumerable<MonoBehaviour> Running()
        {
            return GameObject.Scene.Where(x => x.activeInHierarchy).SelectMany(x => x.GetComponents<MonoBehaviour>())
                .Where(x => x.IsRunning).ToList();
        }

        private static void Call(string message)
        {
            foreach (var behaviour in Running().Where(x => x.started).ToList())
            {
                if (behaviour.IsRunning)
                {
                    behaviour.Call(message);
                }
            }
        }
    }
}
