using System;
using System.IO;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One game for every test, started as the example starts it, saved settings in a temporary file.</summary>
static class Host
{
    public static readonly ScoresApi.ScoresServer Api = new ScoresApi.ScoresServer();
    public static readonly string Url;

    static Host()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), $"prefs-{Guid.NewGuid()}.json"));
        Url = Api.Start();
        Register(Url);
        SceneManager.LoadScene("Intro");
        Frames(60);
    }

    public static void Register(string url, string video = null) =>
        Scenes.Register(url + "/sendScore", url + "/getScores", video ?? Path.Combine(AppContext.BaseDirectory, "placeholder.mp4"));

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>Fresh saved settings, then the scene as the player reaches it.</summary>
    public static void Load(string scene, bool clearPrefs = true)
    {
        if (clearPrefs) PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    public static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        Frames(2);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static string Text(string name) => Find(name).GetComponent<Text>()?.text ?? Find(name).GetComponent<TMP_Text>().text;
    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Frames until the condition holds, giving web replies time to arrive.</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) { Engine.Frame(); Thread.Sleep(10); }
    }

    /// <summary>What the scripts print while the action runs.</summary>
    public static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
