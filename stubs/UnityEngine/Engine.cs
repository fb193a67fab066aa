/*
 * Stand-in for the engine's static services: Time, Input, Screen, Application, Debug, PlayerPrefs
 * (kept in a file under persistentDataPath, so they survive a restart) and SceneManager. What a
 * device would do, such as opening a URL or quitting, is printed as one line.
 */
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        internal static float realtime;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape,
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static Touch touch;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touch;
        }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }

        public static void Quit()
        {
            Host.Print("[app] quit");
            Host.quit = true;
        }

        public static void OpenURL(string url)
        {
            Host.Print("[url] " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print("" + message);
        }

        public static void LogError(object message)
        {
            Host.Print("error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] pair = line.Split('\t');
                values[pair[0]] = int.Parse(pair[1]);
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads scene i of the build list at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.Scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Host.pendingScene = sceneBuildIndex;
        }
    }
}
