// Stand-in for the Unity engine: time, input, screen, immediate-mode GUI, application, saved
// preferences, resources, animator, layers and the script attributes. The host sets the values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static Touch[] Touches = new Touch[0];

        public static int touchCount
        {
            get { return Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return Touches[index];
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class GUI
    {
        internal static readonly List<string> Clicks = new List<string>();
        internal static readonly List<string> Drawn = new List<string>();
        internal static string Typed;

        public static bool Button(Rect position, string text)
        {
            Drawn.Add(text);
            return Clicks.Remove(text);
        }

        public static string TextArea(Rect position, string text)
        {
            Drawn.Add(text);
            return text;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            if (Typed != null)
            {
                text = Typed.Length > maxLength ? Typed.Substring(0, maxLength) : Typed;
                Typed = null;
            }

            Drawn.Add(text);
            return text;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting; unlike Unity, where a built player closes, the process keeps
        /// running after the call.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null)
            {
                quitting();
            }
        }
    }

    /// <summary>
    /// Kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        /// <summary>
        /// A missing key throws KeyNotFoundException in this stub, unlike Unity, which returns a
        /// default value.
        /// </summary>
        public static string GetString(string key) { return Values[key]; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>
        /// The art is missing: every prefab loads as a blank placeholder.
        /// </summary>
        public static Object Load(string path)
        {
            var placeholder = new GameObject(path);
            placeholder.activeSelf = false;
            return placeholder;
        }

        /// <summary>
        /// Reads the text files under Resources/ beside the program.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // A missing folder throws DirectoryNotFoundException, and a T other than TextAsset
            // fails in Cast, unlike Unity, which returns an empty array or only the assets of that
            // type.
            return Directory.GetFiles(folder).OrderBy(x => x)
                .Select(x => new TextAsset(File.ReadAllText(x)) { name = Path.GetFileNameWithoutExtension(x) })
                .Cast<T>().ToArray();
        }
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 direction) { }
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>
        /// Numbers each name on first use, from the first user layer, 8.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            lock (layers)
            {
                // Unity returns -1 for a name that is not a defined layer; this stub never does,
                // so any name gets a layer.
                if (!layers.ContainsKey(layerName))
                {
                    layers.Add(layerName, 8 + layers.Count);
                }

                return layers[layerName];
            }
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type[] Types;

        public RequireComponent(Type requiredComponent) { Types = new[] { requiredComponent }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { Types = new[] { requiredComponent, requiredComponent2 }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { Types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
