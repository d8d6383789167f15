// Stand-in for Unity, not the engine: behaviours, coroutines, and the player loop that Unity runs
// itself, here one frame a call from the example and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the named method (a private one too) up to its first yield now, the rest later.
        public void StartCoroutine(string methodName)
        {
            PlayerLoop.Resume((IEnumerator)Call(methodName));
        }

        public static void print(object message) => System.Console.WriteLine(message);

        internal object Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerLoop
    {
        public const float step = 0.02f;

        internal static float time;
        internal static readonly List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();

        // Start on the scene's enabled behaviours not yet started, Update on each, the coroutines
        // whose wait is over, then the destroyed objects go; the clock moves on one step.
        public static void RunFrame()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in SceneManager.objects)
            {
                if (!gameObject.activeInHierarchy) continue;
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled) behaviours.Add(behaviour);
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started) continue;
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach (var wait in waiting.ToArray())
            {
                if (wait.at > time) continue;
                waiting.Remove(wait);
                Resume(wait.routine);
            }
            foreach (GameObject gameObject in doomed)
            {
                gameObject.transform.parent = null;
                Remove(gameObject);
            }
            doomed.Clear();
            time += step;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            SceneManager.objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform)
            {
                Remove(child.gameObject);
            }
        }
    }
}
