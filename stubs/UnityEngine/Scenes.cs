// Stand-in for the Unity engine: scenes, saved settings, JSON, input, time and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => Engine.RootObjects().Where(g => !g.kept).ToArray();
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>HOST: registers the code that builds a scene.</summary>
        public static void AddScene(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            if (sceneName != null && builders.ContainsKey(sceneName)) pending = sceneName;
            else Debug.Log($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject g in Engine.RootObjects().Where(g => !g.kept)) Engine.DestroyNow(g);
            active = new Scene { name = name };
            Engine.Build(builders[name]);
            foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                try { handler(active, LoadSceneMode.Single); }
                catch (Exception e) { Console.WriteLine(e); }
            }
        }
    }
}

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store;
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) { Data.ints.Remove(key); Data.strings[key] = value; }
        public static int GetInt(string key) => Data.ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) { Data.strings.Remove(key); Data.ints[key] = value; }
        public static bool HasKey(string key) => Data.strings.ContainsKey(key) || Data.ints.ContainsKey(key);
        public static void DeleteAll() { Data.strings.Clear(); Data.ints.Clear(); }
        /// <summary>
        /// Only this call writes the file, unlike Unity, which also saves the prefs when the
        /// application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With System.Text.Json, public properties are written too, unlike Unity's JsonUtility,
        /// which writes only public fields and fields marked SerializeField.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum KeyCode { Space }

    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>HOST: the key is down for the next frame.</summary>
        public static void PressKey(string name) => down.Add(name);
        /// <summary>HOST: sets an axis until it is set again.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame() => down.Clear();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only the quitting event is raised and nothing stops, unlike Unity, where Quit closes a
        /// built player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AsyncOperation
    {
        volatile bool done;
        public bool isDone { get => done; internal set => done = value; }
    }
}
