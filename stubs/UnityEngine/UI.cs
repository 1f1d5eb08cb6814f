// Stand-in for the Unity engine (not Unity's code): UI controls, UnityEvent and SceneManager.
// Setting a control's value fires its onValueChanged, as a player's click would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray())
            {
                try
                {
                    listener(arg0);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame: every object not kept by DontDestroyOnLoad goes, then the
        /// scene's builder runs.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!Host.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Host.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class CanvasRenderer
    {
        float alpha = 1;

        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;
        }

        public float GetAlpha()
        {
            return alpha;
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// CrossFadeAlpha moves the alpha to its target over the duration, a little each frame.
    /// </summary>
    public class Image : Behaviour
    {
        public CanvasRenderer canvasRenderer { get; private set; } = new CanvasRenderer();
        float fadeFrom;
        float fadeTo;
        float fadeDuration;
        float fadeElapsed = -1;

        internal override void OnCloned()
        {
            canvasRenderer = new CanvasRenderer();
        }

        /// <summary>
        /// Here ignoreTimeScale is ignored and the fade always advances by Time.deltaTime; in
        /// Unity, passing true fades with unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeDuration = duration;
            fadeElapsed = 0;
        }

        void Update()
        {
            if (fadeElapsed < 0)
            {
                return;
            }
            fadeElapsed += Time.deltaTime;
            float t = fadeDuration > 0 ? Math.Min(1, fadeElapsed / fadeDuration) : 1;
            canvasRenderer.SetAlpha(fadeFrom + (fadeTo - fadeFrom) * t);
            if (t >= 1)
            {
                fadeElapsed = -1;
            }
        }
    }

    public class Toggle : Behaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>
    /// As in Unity, the value is kept within the options.
    /// </summary>
    public class Dropdown : Behaviour
    {
        int selected;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return selected; }
            set
            {
                value = Math.Max(0, Math.Min(value, options.Count - 1));
                if (selected != value)
                {
                    selected = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void ClearOptions()
        {
            options.Clear();
        }

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// Here the value is stored as given, with no minValue or maxValue; Unity's Slider clamps
        /// its value to that range, 0 to 1 by default.
        /// </summary>
        public float value
        {
            get { return current; }
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
