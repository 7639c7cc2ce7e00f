// Stand-in for the Unity engine's time, input, logging, application, saved settings, screenshots,
// sound and art. Clips, sprites and materials are named placeholders; a sound that plays prints
// its clip's name, and a screenshot is a blank image, as there is no renderer or speaker.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        // The frame's length times timeScale.
        public static float deltaTime;
    }

    public enum KeyCode
    {
        Space
    }

    public static class Input
    {
        // The key the start program pressed, for one frame.
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key)
        {
            return down == key;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool isEditor
        {
            get { return false; }
        }

        // The package name of the player settings, as the store link in ShareScore gives it.
        public static string identifier
        {
            get { return "com.example.eggjump"; }
        }

        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
            }
        }

        // There is no browser.
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        // Ends the frame loop. As the program ends, the next start reads the saved settings anew.
        public static void Quit()
        {
            PlayerPrefs.Save();
            PlayerPrefs.values = null;
            Engine.Running = false;
        }
    }

    // Held in memory, kept in one file in persistentDataPath.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class ScreenCapture
    {
        // A blank 1 by 1 PNG.
        static readonly byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename, int superSize)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), blank);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Canvas : Component
    {
        public string sortingLayerName;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool playOnAwake;
        public bool loop;
        public float volume = 1;

        public void Play()
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }
}
