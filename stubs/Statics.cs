// Stand-in for Unity, not the engine: render settings, random numbers, prefs kept in memory, the
// loaded level's name and the Resources folder shipped beside the scripts.
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // The top value is excluded.
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static void InitState(int seed) => generator = new System.Random(seed);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string loadedLevelName => SceneManager.GetActiveScene().name;
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));

        // A .prefab file gives a GameObject named after the file, a .png a Sprite; null when there
        // is none. What it loads is an asset, not part of the scene.
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
            {
                GameObject prefab = new GameObject(name);
                SceneManager.objects.Remove(prefab);
                return prefab;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
            {
                return new Sprite { name = name };
            }
            return null;
        }
    }
}
