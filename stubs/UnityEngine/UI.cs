// Stand-in for the Unity engine: UI widgets, events, text, audio placeholders and the animator.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try { call(); }
                catch (Exception e) { Console.WriteLine(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Button : MonoBehaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
    public class RawImage : MonoBehaviour { public Texture texture; }
    public class AspectRatioFitter : MonoBehaviour { public float aspectRatio = 1f; }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour { public string text = ""; }
    public class TMP_InputField : UnityEngine.MonoBehaviour { public string text = ""; }
}

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    /// <summary>A named placeholder: no sound is made.</summary>
    public class AudioClip : Object
    {
        /// <summary>HOST: a clip with this name.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip current;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public AudioClip clip
        {
            get => current;
            set { if (value != current) isPlaying = false; current = value; }
        }

        /// <summary>
        /// isPlaying stays true until Stop or a new clip, unlike Unity, where a clip that does not
        /// loop stops at its end.
        /// </summary>
        public void Play() { if (current != null) isPlaying = true; }
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Does nothing here, unlike Unity, which plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
    }
}
