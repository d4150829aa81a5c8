// A stand-in for the Unity engine: its static services (resources, prefs, time, input, GUI, screen,
// log, random numbers). GUI draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Resources {
        /// <summary>
        /// The asset at Resources/path.png beside the program, named after the path's last part; null
        /// when the file is missing.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) {
                return null;
            }
            return new T { name = Path.GetFileName(path) };
        }
    }

    /// <summary>
    /// Int values by key, saved to a file in the working folder that the next start reads back.
    /// </summary>
    public static class PlayerPrefs {
        const string File = "playerprefs.txt";
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value) {
            values[key] = value;
        }
        public static int GetInt(string key) {
            return values.TryGetValue(key, out int value) ? value : 0;
        }
        public static bool HasKey(string key) {
            return values.ContainsKey(key);
        }
        public static void Save() {
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "=" + p.Value));
        }
        /// <summary>
        /// Removes every key, from the file too.
        /// </summary>
        public static void DeleteAll() {
            values.Clear();
            System.IO.File.Delete(File);
        }
        internal static void Read() {
            values.Clear();
            if (System.IO.File.Exists(File)) {
                foreach (string line in System.IO.File.ReadAllLines(File)) {
                    int at = line.LastIndexOf('=');
                    values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                }
            }
        }
    }

    public static class Time {
        public static float timeScale = 1;

        /// <summary>
        /// The frame's length times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Input {
        public static bool GetKeyDown(string name) {
            return Host.keys.Contains(name);
        }
    }

    public static class GUI {
        public static Matrix4x4 matrix { get; set; }

        public static void DrawTexture(Rect position, Texture2D image) {
        }
        public static void DrawTextureWithTexCoords(Rect position, Texture2D image, Rect texCoords) {
        }
    }

    public static class Screen {
        public static int width {
            get { return 1920; }
        }
        public static int height {
            get { return 1080; }
        }
    }

    public static class Debug {
        /// <summary>
        /// False, as in a player's build; a test sets it to play as a development build.
        /// </summary>
        public static bool isDebugBuild;

        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Random {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) {
            generator = new System.Random(seed);
        }
        /// <summary>
        /// An int from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            Host.loading = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Advertisements {
    /// <summary>
    /// No ad network is reached: an ad is always ready, and showing one writes a line.
    /// </summary>
    public static class Advertisement {
        public static bool IsReady() {
            return true;
        }
        public static void Show() {
            Console.WriteLine("An ad is shown.");
        }
    }
}
