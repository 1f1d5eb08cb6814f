// Stand-in for the Unity engine (not Unity's code): time, input, logging, animator, character
// controller, camera, screen and settings, meshes, and GUI drawing. GUI.DrawTexture is the renderer
// stand-in: it only remembers what was drawn this frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double elapsed;

        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)elapsed; }
        }
    }

    public enum KeyCode
    {
        None,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        RightShift,
        LeftShift,
        RightControl,
        LeftControl,
        RightAlt,
        LeftAlt,
        Mouse0,
        Mouse1,
        Mouse2
    }

    /// <summary>
    /// The host hands in the keys held each frame; Down and Up compare with the frame before.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> last = new HashSet<KeyCode>();

        internal static void NextFrame(IEnumerable<KeyCode> keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// By name, such as "space" or "left shift".
        /// </summary>
        public static bool GetKey(string name)
        {
            return GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !last.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !held.Contains(key) && last.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static bool GetButton(string buttonName)
        {
            switch (buttonName)
            {
                case "Fire1":
                    return GetKey(KeyCode.Mouse0) || GetKey(KeyCode.LeftControl);
                case "Fire2":
                    return GetKey(KeyCode.Mouse1) || GetKey(KeyCode.LeftAlt);
                default:
                    throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            }
        }

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return Pair(KeyCode.D, KeyCode.RightArrow) - Pair(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical":
                    return Pair(KeyCode.W, KeyCode.UpArrow) - Pair(KeyCode.S, KeyCode.DownArrow);
                case "Mouse X":
                case "Mouse Y":
                    return 0;
                default:
                    throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }

        static float Pair(KeyCode key, KeyCode arrow)
        {
            return GetKey(key) || GetKey(arrow) ? 1 : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>
    /// Keeps its parameters by hash; a damped SetFloat eases toward the value.
    /// </summary>
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        Dictionary<int, object> parameters = new Dictionary<int, object>();
        Dictionary<int, float> velocities = new Dictionary<int, float>();
        Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                hash = hash * 31 + c;
            }
            names[hash] = name;
            return hash;
        }

        internal override void OnCloned()
        {
            parameters = new Dictionary<int, object>(parameters);
            velocities = new Dictionary<int, float>();
            layerWeights = new Dictionary<int, float>(layerWeights);
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(StringToHash(name), value);
        }

        public void SetFloat(int id, float value)
        {
            parameters[id] = value;
        }

        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            SetFloat(StringToHash(name), value, dampTime, deltaTime);
        }

        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            velocities.TryGetValue(id, out float velocity);
            parameters[id] = Mathf.SmoothDamp(GetFloat(id), value, ref velocity, dampTime, Mathf.Infinity, deltaTime);
            velocities[id] = velocity;
        }

        public float GetFloat(string name)
        {
            return GetFloat(StringToHash(name));
        }

        public float GetFloat(int id)
        {
            return parameters.TryGetValue(id, out object value) && value is float f ? f : 0;
        }

        public void SetBool(string name, bool value)
        {
            parameters[StringToHash(name)] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(StringToHash(name), out object value) && value is bool b && b;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            layerWeights[layerIndex] = weight;
        }

        /// <summary>
        /// The parameters as name=value, by name.
        /// </summary>
        public override string ToString()
        {
            return string.Join(" ", parameters.Select(p => names[p.Key] + "=" + Convert.ToString(p.Value is float f ? Math.Round(f, 2) : p.Value, CultureInfo.InvariantCulture)).OrderBy(s => s, StringComparer.Ordinal));
        }
    }

    /// <summary>
    /// The ground is the plane y = 0: a move stops there and the controller is grounded.
    /// </summary>
    public class CharacterController : Behaviour
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            if (!enabled)
            {
                return;
            }
            Vector3 position = transform.position + motion;
            isGrounded = position.y <= 0;
            if (isGrounded)
            {
                position.y = 0;
            }
            transform.position = position;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The first enabled camera on an active object.
        /// </summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
        }

        /// <summary>
        /// Plain perspective projection; pixels from the bottom left, z is the depth.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Screen.width / 2f + local.x / local.z * scale, Screen.height / 2f + local.y / local.z * scale, local.z);
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    /// <summary>
    /// A small stand-in display.
    /// </summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }

        public static Resolution[] resolutions
        {
            get
            {
                return new[]
                {
                    new Resolution { width = 800, height = 600, refreshRate = 60 },
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 }
                };
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public static class GUI
    {
        /// <summary>
        /// What was drawn in this frame's OnGUI.
        /// </summary>
        public static readonly List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
        }
    }
}
