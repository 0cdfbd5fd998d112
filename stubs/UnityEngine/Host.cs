// Stand-in for the Unity engine (which can't run here): the part of the engine that the host
// program drives, stepping frames, setting input and building scenes by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly Dictionary<string, float> input = new Dictionary<string, float>();
        internal static string pendingScene;
        internal static int frame;

        /// <summary>
        /// Builds the objects of the scene of that name; SceneManager.LoadScene calls it.
        /// </summary>
        public static Action<string> BuildScene;

        public static bool QuitCalled { get; internal set; }

        public static void SetInput(string name, float value)
        {
            input[name] = value;
        }

        public static void ReleaseInput()
        {
            input.Clear();
        }

        /// <summary>
        /// Destroys every object, kept ones too, and starts the clock and input afresh.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList())
            {
                o.DestroyNow();
            }
            pendingDestroys.Clear();
            input.Clear();
            pendingScene = null;
            frame = 0;
            QuitCalled = false;
        }

        /// <summary>
        /// Steps that many frames, or until Application.Quit is called. A frame runs the Starts due,
        /// the Updates and the coroutines of active objects, then the destroys and a pending
        /// scene load.
        /// </summary>
        public static void Step(int frames)
        {
            for (int i = 0; i < frames && !QuitCalled; i++)
            {
                frame++;
                List<MonoBehaviour> behaviours = Active<MonoBehaviour>().ToList();
                foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour != null && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.Send("Update");
                    }
                }
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    behaviour.RunCoroutines();
                }

                foreach (Object obj in pendingDestroys.ToList())
                {
                    obj.DestroyNow();
                }
                pendingDestroys.Clear();
                if (pendingScene != null)
                {
                    string scene = pendingScene;
                    pendingScene = null;
                    foreach (GameObject o in objects.Where(o => !o.kept).ToList())
                    {
                        o.DestroyNow();
                    }
                    BuildScene(scene);
                }
            }
        }

        /// <summary>
        /// The components of that type on active objects.
        /// </summary>
        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }
    }
}
