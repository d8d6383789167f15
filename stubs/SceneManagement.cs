// Stand-in for Unity, not the engine: the loaded scene. LoadScene starts an empty scene; objects
// made before it are assets that Find never sees.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() =>
            SceneManager.objects.FindAll(gameObject => gameObject.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            objects.Clear();
            PlayerLoop.waiting.Clear();
            PlayerLoop.doomed.Clear();
        }
    }
}
