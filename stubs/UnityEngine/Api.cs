// Stand-in for the Unity engine's static services: time, input, logging, random numbers, saved settings,
// resources, scene loading, the application and the social platform (no sign-in service here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Frames are 1/60 s, scaled by timeScale.</summary>
        public static float deltaTime => timeScale / 60f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Engine.down.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>Kept in a plain text file, PlayerPrefs.txt or the path in PLAYERPREFS_FILE, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) => Engine.Load(path, systemTypeInstance);
    }

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated => false;
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        /// <summary>No leaderboard service here: the score is not posted and the callback hears so.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene goes and the named one is built.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
        public static void LoadSceneAsync(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
