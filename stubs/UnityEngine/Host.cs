// Stand-in for the Unity engine (not Unity's code): the player loop. The host program (the example,
// or a test) registers scene builders, loads a scene and plays frames; messages such as Awake,
// Start and Update are found by name through reflection, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs play on a shared object list: a scene load first destroys the roots that are not kept,
    /// then runs the builder registered under that name and then wakes every root object. Each
    /// Frame sends Start, then Update, then resumes coroutines, then sends OnGUI, and ends with
    /// queued destroys and any pending scene load. Messages are found by reflection and invoked on
    /// the target.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int building;
        internal static int frameCount;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;

        /// <summary>
        /// The builder creates the scene's objects and sets their fields, as a scene file would.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name)
        {
            return name != null && scenes.ContainsKey(name);
        }

        /// <summary>
        /// Loads the scene now, outside a frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            EndOfFrame();
        }

        /// <summary>
        /// One frame: time and input, Starts, Updates, coroutines, OnGUI, then destroys and a
        /// pending scene load.
        /// </summary>
        public static void Frame(float deltaTime, IEnumerable<KeyCode> heldKeys)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.elapsed += deltaTime;
            Input.NextFrame(heldKeys);
            foreach (Behaviour behaviour in Live())
            {
                if (!behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Only Start, Update and OnGUI are sent each frame, while Unity also sends FixedUpdate
            // and LateUpdate, which this stub never calls.
            foreach (Behaviour behaviour in Live())
            {
                if (behaviour.started && Running(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (frameCount >= coroutine.resumeFrame && Time.elapsed + 1e-4 >= coroutine.resumeTime && !Step(coroutine))
                {
                    coroutines.Remove(coroutine);
                }
            }
            GUI.drawn.Clear();
            foreach (Behaviour behaviour in Live())
            {
                if (behaviour.started && Running(behaviour))
                {
                    // OnGUI is sent once per frame here, while Unity sends it once per GUI event,
                    // several times a frame.
                    Send(behaviour, "OnGUI");
                }
            }
            EndOfFrame();
        }

        /// <summary>
        /// Destroys every object, kept ones too, and forgets time, input and coroutines.
        /// </summary>
        public static void Reset()
        {
            pendingScene = null;
            pendingDestroys.AddRange(objects);
            EndOfFrame();
            coroutines.Clear();
            Time.elapsed = 0;
            Input.NextFrame(new KeyCode[0]);
            Input.NextFrame(new KeyCode[0]);
        }

        static Behaviour[] Live()
        {
            return objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<Behaviour>().ToArray();
        }

        static bool Running(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy;
        }

        static void EndOfFrame()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] targets = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object target in targets)
                {
                    DestroyNow(target);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.keep).ToArray())
                {
                    DestroyNow(root);
                }
                building++;
                try
                {
                    scenes[name]();
                }
                finally
                {
                    building--;
                }
                foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray())
                {
                    Activate(root);
                }
                EndOfFrame();
            }
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go.components.ToArray())
                {
                    DestroyNow(component);
                }
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (target is Component component)
            {
                if (component is Behaviour behaviour && behaviour.enabledState)
                {
                    behaviour.enabledState = false;
                    Send(behaviour, "OnDisable");
                }
                if (component.awoken)
                {
                    Send(component, "OnDestroy");
                }
                if (!(component is Transform))
                {
                    component.gameObject.components.Remove(component);
                }
            }
            target.destroyed = true;
        }

        /// <summary>
        /// Awake once, then OnEnable, for each component of an active object and its children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                Wake(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Wake(Component component)
        {
            if (building > 0 || component.destroyed || !component.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.enabled && !behaviour.enabledState && !behaviour.destroyed)
            {
                behaviour.enabledState = true;
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour behaviour in go.components.OfType<Behaviour>().Where(b => b.enabledState).ToArray())
            {
                behaviour.enabledState = false;
                Send(behaviour, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                // The copy is shallow: a field that points at another object in the source
                // hierarchy still points at the original, whereas Unity's Instantiate repoints
                // such references to their copies.
                var copy = (Component)component.CloneRaw();
                copy.gameObject = go;
                copy.awoken = copy.started = false;
                if (copy is Behaviour behaviour)
                {
                    behaviour.enabledState = false;
                }
                copy.OnCloned();
                go.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                Clone(child.gameObject, go.transform, map);
            }
            return go;
        }

        internal static T InChildren<T>(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return default(T);
            }
            if (go.GetComponent<T>() is T found)
            {
                return found;
            }
            foreach (Transform child in go.transform.children)
            {
                if (InChildren<T>(child.gameObject) is T inChild)
                {
                    return inChild;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Runs a coroutine to its next yield; false once it has ended.
        /// </summary>
        internal static bool Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            coroutine.resumeFrame = frameCount + 1;
            // Any yielded value but WaitForSeconds resumes on the next frame, while Unity, given a
            // yielded Coroutine, waits for that coroutine to finish.
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? Time.elapsed + wait.seconds : 0;
            return true;
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls a message by name, private ones too; an exception is logged and play goes on.
        /// A string argument is converted to the parameter's type. False if there is no such
        /// method.
        /// </summary>
        internal static bool Send(Object target, string name, object argument = null)
        {
            MethodInfo method = Find(target.GetType(), name, argument == null ? 0 : 1);
            if (method == null)
            {
                return false;
            }
            try
            {
                object[] arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
                object result = method.Invoke(target, arguments);
                if (result is System.Collections.IEnumerator routine && target is MonoBehaviour behaviour)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
            return true;
        }
    }
}
