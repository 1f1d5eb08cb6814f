using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads a scene, then plays one frame of 0.05 s per line of standard input.
/// A line holds keys (KeyCode names), UI changes (Object=value), messages (Object.Method or
/// Object.Method(arg)) and Inspector looks (Object?).
/// </summary>
public static class Program
{
    public const float FrameTime = 0.05f;
    static Dictionary<object, string> shown = new Dictionary<object, string>();
    static int frame;

    public static void Main(string[] args)
    {
        string url = Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://localhost:3000";
        Scenes.Register(url);
        Start(args.Length > 0 ? args[0] : "Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Thread.Sleep((int)(FrameTime * 1000));
        }
        Host.Reset();
    }

    public static void Start(string scene)
    {
        Host.Reset();
        shown.Clear();
        frame = 0;
        Host.LoadScene(scene);
    }

    /// <summary>
    /// Plays one frame for one line of input and prints what changed on screen.
    /// </summary>
    public static void Play(string line)
    {
        var keys = new List<KeyCode>();
        var looks = new List<string>();
        foreach (string token in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (token.EndsWith("?"))
            {
                looks.Add(token.TrimEnd('?'));
            }
            else if (token.Contains("="))
            {
                Change(token.Substring(0, token.IndexOf('=')), token.Substring(token.IndexOf('=') + 1));
            }
            else if (token.Contains("."))
            {
                Message(token);
            }
            else if (Enum.TryParse(token, true, out KeyCode key))
            {
                keys.Add(key);
            }
            else
            {
                Console.WriteLine("Unknown key: " + token);
            }
        }
        Host.Frame(FrameTime, keys);
        frame++;
        foreach (string name in looks)
        {
            Inspect(name);
        }
        string changes = Changes();
        if (changes.Length > 0)
        {
            Console.WriteLine("#" + frame + " " + changes);
        }
    }

    static GameObject Named(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("No object named " + name);
        }
        return go;
    }

    static void Change(string name, string value)
    {
        GameObject go = Named(name);
        if (go == null)
        {
            return;
        }
        if (go.GetComponent<Toggle>() is Toggle toggle)
        {
            toggle.isOn = bool.Parse(value);
        }
        else if (go.GetComponent<Dropdown>() is Dropdown dropdown)
        {
            dropdown.value = int.Parse(value);
        }
        else if (go.GetComponent<Slider>() is Slider slider)
        {
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        }
        else
        {
            Console.WriteLine(name + " has no Toggle, Dropdown or Slider");
        }
    }

    static void Message(string token)
    {
        int dot = token.IndexOf('.');
        string method = token.Substring(dot + 1);
        string argument = null;
        if (method.EndsWith(")") && method.Contains("("))
        {
            argument = method.Substring(method.IndexOf('(') + 1).TrimEnd(')');
            method = method.Substring(0, method.IndexOf('('));
        }
        Named(token.Substring(0, dot))?.SendMessage(method, argument);
    }

    /// <summary>
    /// Prints the object's components with their public and serialized fields.
    /// </summary>
    static void Inspect(string name)
    {
        GameObject go = Named(name);
        if (go == null)
        {
            return;
        }
        Console.WriteLine(name + ":");
        foreach (Component component in go.GetComponents<Component>())
        {
            Console.WriteLine("  " + component.GetType().Name);
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        Console.WriteLine("    " + field.Name + " = " + Show(field.GetValue(component)));
                    }
                }
            }
        }
    }

    static string Show(object value)
    {
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o.name;
        }
        if (value is IEnumerable items && !(value is string))
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
        }
        if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value.GetType().Namespace == "UnityEngine")
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
        }
        return "{" + string.Join(", ", value.GetType().GetProperties().Select(p => p.Name + " = " + Show(p.GetValue(value)))
            .Concat(value.GetType().GetFields().Select(f => f.Name + " = " + Show(f.GetValue(value))))) + "}";
    }

    /// <summary>
    /// What changed on screen since the last frame: objects' poses, animators, texts, images and
    /// audio, what OnGUI drew, and the screen and quality settings.
    /// </summary>
    public static string Changes()
    {
        var now = new Dictionary<object, string>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            bool moved = t.position != Vector3.zero || t.eulerAngles != Vector3.zero;
            string state = string.Join(" ", go.GetComponents<Component>().Select(Describe).Where(s => s != null));
            if (state.Length > 0 || moved)
            {
                now[go] = (t.parent == null ? "" : t.parent.gameObject.name + "/") + go.name
                    + (moved ? " pos " + t.position + " rot " + t.eulerAngles : "") + (state.Length > 0 ? " " + state : "");
            }
        }
        now["GUI"] = string.Join(" ", GUI.drawn.Select(d => "GUI draws " + (d.Value == null ? "null" : d.Value.name) + " at " + d.Key));
        now["Screen"] = string.Format("Screen {0}x{1} fullScreen={2} textureLimit={3} antiAliasing={4} vSync={5}",
            Screen.width, Screen.height, Screen.fullScreen, QualitySettings.masterTextureLimit, QualitySettings.antiAliasing, QualitySettings.vSyncCount);
        var changes = new List<string>();
        foreach (KeyValuePair<object, string> item in now)
        {
            if (item.Value.Length > 0 && (!shown.TryGetValue(item.Key, out string before) || before != item.Value))
            {
                changes.Add(item.Value);
            }
        }
        foreach (GameObject gone in shown.Keys.OfType<GameObject>().Where(k => !now.ContainsKey(k)))
        {
            changes.Add(gone.name + " gone");
        }
        shown = now;
        return string.Join(" | ", changes);
    }

    static string Describe(Component component)
    {
        switch (component)
        {
            case Animator animator:
                return animator.ToString().Length > 0 ? "animator " + animator : null;
            case Text text:
                return "text \"" + text.text + "\"";
            case Image image:
                return "alpha " + image.canvasRenderer.GetAlpha().ToString("F2", CultureInfo.InvariantCulture);
            case MeshFilter filter:
                return "mesh " + Show(filter.sharedMesh);
            case AudioSource audio:
                return "volume " + audio.volume.ToString("F2", CultureInfo.InvariantCulture);
            default:
                return null;
        }
    }
}
