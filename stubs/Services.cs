// Stand-in for the game engine's services: simulated Time, host-driven Input and Screen, in-memory
// PlayerPrefs, Resources read from the program's folder, Debug, Application and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameStep = 1f / 60;
        internal static bool inFixedStep;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameStep * timeScale;

        internal static void Advance()
        {
            time += frameStep * timeScale;
            unscaledTime += frameStep;
        }

        internal static void Reset()
        {
            time = 0; unscaledTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; inFixedStep = false;
        }
    }

    public static class Input
    {
        static bool pointerDown, wasDown, isDown;
        static Vector3 pointer;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>For the host: where the pointer is and whether it is pressed, from the next frame on.</summary>
        public static void SetPointer(bool down, Vector3 position)
        {
            pointerDown = down;
            pointer = position;
        }

        internal static void Step()
        {
            wasDown = isDown;
            isDown = pointerDown;
            mousePosition = pointer;
        }

        /// <summary>
        /// Only button 0 is simulated, so any other button always reads false, while Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && isDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && isDown && !wasDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !isDown && wasDown;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        /// <summary>
        /// Values stay only in memory in this stub, while Unity's Save writes them to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only TextAsset loads, from a .txt file, while Unity loads any asset type.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
