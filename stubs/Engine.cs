// Stand-in for the Unity engine's player loop: Engine runs frames at 60 a second with a 0.02 s fixed step (Start,
// FixedUpdate and the 2D physics step, Update, coroutines and invokes, LateUpdate, then scene loads), and Time,
// Debug, Application, QualitySettings and PlayerPrefs (kept in a file when one is named) as the scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's handle on the loop: the example and the tests run the game with Frame and Run.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static int frame;
        static int steps;
        static bool inFixedStep;

        internal static double Now => inFixedStep ? steps * 0.02 : frame / 60.0;
        internal static float DeltaTime => inFixedStep ? 0.02f : 1f / 60f;

        public static void Frame()
        {
            frame++;
            Each(b => b.Tick(null));
            while ((steps + 1) * 0.02 <= frame / 60.0 + 1e-9)
            {
                steps++;
                inFixedStep = true;
                Each(b => b.Tick("FixedUpdate"));
                Physics2D.Step();
                inFixedStep = false;
            }
            Each(b => b.Tick("Update"));
            Each(b => b.Resume());
            Each(b => b.Tick("LateUpdate"));
            SceneManager.EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        static void Each(Action<MonoBehaviour> message)
        {
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                    if (o.activeInHierarchy) message(b);
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.DeltaTime;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Debug
    {
        /// <summary>Every line printed, for the tests to read.</summary>
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message) => Print(message.ToString());
        public static void LogError(object message) => Print("ERROR: " + message);

        static void Print(string line)
        {
            lines.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void OpenURL(string url) => Debug.Log("[open] " + url);
    }

    public static class QualitySettings
    {
        public static int antiAliasing = 2;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        /// <summary>The file the prefs are kept in; null (as in the tests) keeps them in memory only.</summary>
        public static string file
        {
            get => path;
            set
            {
                path = value;
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path).Select(l => l.Split('=')))
                        values[line[0]] = int.Parse(line[1]);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => values.Clear();
    }
}
