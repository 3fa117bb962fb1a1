// Stand-in for the Unity engine (UnityEngine): time, application, player prefs, resources, web
// requests, input, animation, GUI and the value types, with only the members that the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.now; }
        }
    }

    public static class Application
    {
        /// <summary>
        /// -1 is unset: frames then run at 60 a second.
        /// </summary>
        public static int targetFrameRate = -1;
        public static string loadedLevelName;

        /// <summary>
        /// Set by Quit; the host reads it, and no frame runs after it.
        /// </summary>
        public static bool hasQuit;

        public static void Quit()
        {
            hasQuit = true;
        }

        public static void LoadLevelAsync(string levelName)
        {
            loadedLevelName = levelName;
        }
    }

    /// <summary>
    /// Kept in a file beside the program, so the next launch sees them.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
            }
            return values;
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            int.TryParse(GetString(key), out value);
            return value;
        }

        public static string GetString(string key)
        {
            string value;
            return Values().TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(Values()));
        }
    }

    /// <summary>
    /// The Resources folder: what the host registered under each path.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset;
        }

        public static void UnloadUnusedAssets()
        {
            // Nothing is loaded beyond what the host registered, so nothing is freed.
        }
    }

    /// <summary>
    /// A real HTTP GET, done before the constructor returns; error is set when it fails.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();

        public WWW(string url)
        {
            try
            {
                text = client.GetStringAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text { get; private set; }
        public string error { get; private set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        /// <summary>
        /// True while the host holds the key (Engine.Hold).
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return Engine.heldKeys.Contains(key);
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>
    /// Plays for length seconds, which the host sets.
    /// </summary>
    public class Animation : Behaviour
    {
        public float length;
        private double end = -1;

        public bool isPlaying
        {
            get { return Engine.now < end; }
        }

        public void Play()
        {
            end = Engine.now + length;
        }

        public void Stop()
        {
            end = -1;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// The last texture drawn, for the host to read.
        /// </summary>
        public static Texture lastTexture;

        public static void DrawTexture(Rect position, Texture image)
        {
            lastTexture = image;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// A blank texture.
    /// </summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// Keeps the Euler angles it is made from.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler)
        {
            Quaternion rotation = new Quaternion();
            rotation.eulerAngles = euler;
            return rotation;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
