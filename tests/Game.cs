// Test helpers: a fresh start of a scene through the example's host, with the stand-ins' flags and saved prefs reset.
using System.Linq;
using GooglePlayGames;
using Lean;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A test fails too where a script logged an error: the engine logs a script's exception and goes on.</summary>
public abstract class GameTest : System.IDisposable
{
    public void Dispose() => Assert.DoesNotContain(Debug.lines, l => l.StartsWith("ERROR"));
}

static class Game
{
    public static void Start(string scene = "main", params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Debug.lines.Clear();
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        PlayGamesPlatform.signInWorks = true;
        PlayGamesPlatform.Instance.scores.Clear();
        PlayGamesPlatform.Instance.achievements.Clear();
        UnityEngine.Random.InitState(7);
        Host.Start(scene);
    }

    /// <summary>Starts a run: play, push, and the 7.4 s of the detonator sequence.</summary>
    public static void Drive()
    {
        Start();
        Press("play", "push");
        Wait(7.4f);
    }

    /// <summary>Takes the traffic, the coins and their spawners off the road, for tests that place their own.</summary>
    public static void Quiet()
    {
        foreach (var spawner in new[] { "SpawnerA", "SpawnerB", "Spawner" }) O(spawner).SetActive(false);
        foreach (var car in Object.FindObjectsOfType<AiCarController>()) car.gameObject.SetActive(false);
        foreach (var coin in Object.FindObjectsOfType<MoneyMagnettedController>()) coin.gameObject.SetActive(false);
    }

    public static void Press(params string[] commands)
    {
        foreach (var command in commands) Assert.True(Host.Press(command), command);
    }

    public static void Wait(float seconds) => Engine.Run(seconds);

    public static GameObject O(string name) => Host.objects[name];

    public static T C<T>(string name) where T : class => O(name).GetComponent<T>();

    public static string Text(string name) => C<Text>(name).text;

    public static int Score => int.Parse(Text("Score"));

    public static int Money => PlayerPrefs.GetInt("Money");

    public static string SceneName => SceneManager.GetActiveScene().name;

    public static Vector3 PlayerAt => O("Player").transform.position;

    /// <summary>Spawns a prefab from the pool where it touches the player, and runs the physics step that tells them.</summary>
    public static GameObject Hit(string prefab, float dx = 0, float dy = 0)
    {
        var clone = LeanPool.Spawn(O(prefab), PlayerAt + new Vector3(dx, dy, 0), Quaternion.Euler(0, 0, 0));
        Wait(0.05f);
        return clone;
    }

    public static T[] Active<T>(string name) where T : Component =>
        Object.FindObjectsOfType<T>().Where(c => c.gameObject.name == name).ToArray();

    public static bool Logged(string line) => Debug.lines.Any(l => l.Contains(line));
}
