// Stand-in for the Unity engine: objects, components and their lifecycle. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal static bool IsNull(Object value)
        {
            return ReferenceEquals(value, null) || value.destroyed;
        }

        public static bool operator ==(Object left, Object right)
        {
            if (IsNull(left) || IsNull(right))
            {
                return IsNull(left) && IsNull(right);
            }

            return ReferenceEquals(left, right);
        }

        public static bool operator !=(Object left, Object right)
        {
            return !(left == right);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object value)
        {
            // Destruction takes effect at once and calls no OnDisable or OnDestroy, unlike Unity,
            // which defers it to the end of the frame and sends those messages.
            if (IsNull(value))
            {
                return;
            }

            var gameObject = value as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.parent = null;
                foreach (var item in gameObject.transform.Hierarchy())
                {
                    item.gameObject.destroyed = true;
                    item.gameObject.components.ForEach(x => x.destroyed = true);
                    GameObject.Scene.Remove(item.gameObject);
                }
            }
            else
            {
                var component = (Component)value;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned in this stub: passing a component throws
            // InvalidCastException, unlike Unity, which clones its object and returns the copied
            // component.
            var source = (GameObject)(Object)original;
            return (T)(Object)Clone(source, source.transform.position, source.transform.rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Clone((GameObject)(Object)original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)(Object)Clone((GameObject)(Object)original, position, rotation, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.Scene.Where(x => x.activeInHierarchy).SelectMany(x => x.components)
                .OfType<T>().ToArray();
        }

        private static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            var root = CopyHierarchy(source, copies);
            foreach (var pair in copies.Where(x => x.Key is Component))
            {
                CopyFields(pair.Key, pair.Value, copies);
            }

            root.activeSelf = false;
            root.transform.parent = parent;
            root.transform.position = position;
            root.transform.rotation = rotation;
            root.name = source.name + "(Clone)";
            root.SetActive(true);
            return root;
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, layer = source.layer };
            copy.activeSelf = false;
            copies.Add(source, copy);
            copies.Add(source.transform, copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Where(x => !(x is Transform)))
            {
                var instance = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(instance);
                copies.Add(component, instance);
            }

            foreach (var child in source.transform.children.ToList())
            {
                var childCopy = CopyHierarchy(child.gameObject, copies);
                childCopy.transform.SetParentLocal(copy.transform);
            }

            copy.activeSelf = source.activeSelf;
            return copy;
        }

        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
        {
            // Only public instance fields are copied, unlike Unity, which also copies private
            // fields marked SerializeField; arrays and other non-list values keep the same
            // reference in the clone, where Unity would copy serialized arrays.
            foreach (var field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(copy, MapValue(field.GetValue(source), copies));
            }

            var behaviour = source as Behaviour;
            if (behaviour != null)
            {
                ((Behaviour)copy).enabledValue = behaviour.enabledValue;
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> copies)
        {
            var unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null) && copies.ContainsKey(unityObject))
            {
                return copies[unityObject];
            }

            var list = value as IList;
            if (list != null && !list.GetType().IsArray)
            {
                var copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (var item in list)
                {
                    copy.Add(MapValue(item, copies));
                }

                return copy;
            }

            return value;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        /// <summary>
        /// Host's part: a UI object is built with a RectTransform in place of the Transform.
        /// </summary>
        public GameObject(string name, bool isRectTransform)
        {
            this.name = name;
            transform = isRectTransform ? new RectTransform() : new Transform();
            Attach(transform);
            activeSelf = true;
            Scene.Add(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null in this stub, unlike Unity, which throws.
            return Scene.FirstOrDefault(x => x.tag == tag && x.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            // Deactivating sends no OnDisable, unlike Unity.
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Activate();
            }
        }

        internal void Activate()
        {
            foreach (var item in transform.Hierarchy().Where(x => x.gameObject.activeInHierarchy).ToList())
            {
                foreach (var component in item.gameObject.components.ToList())
                {
                    component.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var added = new List<Component>();
            AddRequired(type, added);
            if (activeInHierarchy)
            {
                added.ForEach(x => x.Wake());
            }

            return added.First();
        }

        private void AddRequired(Type type, List<Component> added)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            added.Add(component);
            var required = type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>()
                .SelectMany(x => x.Types);
            foreach (var requiredType in required.Where(x => x != null))
            {
                if (!components.Any(x => requiredType.IsInstanceOfType(x)))
                {
                    AddRequired(requiredType, added);
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Components of inactive children are included, unlike Unity's overload without
            // includeInactive, which skips them.
            return transform.Hierarchy().SelectMany(x => x.gameObject.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the named message on every script of this object, enabled or not, as Unity's
        /// physics does with collisions.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles is silently ignored, unlike Unity's default,
            // which logs an error; it is also sent when the object is inactive, which Unity does
            // not do.
            foreach (var component in components.ToList())
            {
                component.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal virtual bool IsRunning
        {
            get { return !destroyed && gameObject.activeInHierarchy; }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }

            if (IsRunning)
            {
                Call("OnEnable");
            }
        }

        /// <summary>
        /// Finds a message by name on the most derived type that declares it, private ones included.
        /// </summary>
        internal void Call(string methodName, params object[] args)
        {
            var key = Tuple.Create(GetType(), methodName);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var type = GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == methodName);
                }

                messages[key] = method;
            }

            if (method == null)
            {
                return;
            }

            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                var wasRunning = IsRunning;
                // Disabling sends no OnDisable, unlike Unity.
                enabledValue = value;
                if (!wasRunning && IsRunning && awoken)
                {
                    Call("OnEnable");
                }
            }
        }

        internal override bool IsRunning
        {
            get { return enabledValue && base.IsRunning; }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine up to its first yield now; each yield waits one frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = this, Routine = routine };
            // The yielded value is ignored, so WaitForSeconds or a nested coroutine still waits
            // just one frame, unlike Unity.
            if (routine.MoveNext())
            {
                Coroutines.Add(coroutine);
            }

            return coroutine;
        }
    }
}
