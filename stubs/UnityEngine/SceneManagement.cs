// Stand-in for UnityEngine.SceneManagement: the build scenes that the host registers, each built
// by its own code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.roots.Select(t => t.gameObject).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static (string name, Action build)[] scenes = new (string, Action)[0];
        internal static int pending = -1;
        private static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// The scene loads at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void Load(int index)
        {
            Unload();
            pending = -1;
            active = new Scene { buildIndex = index, name = scenes[index].name };
            Console.WriteLine("scene: " + index + " " + active.name);

            Player.loading = true;
            scenes[index].build();
            Player.loading = false;

            foreach (Transform root in roots.ToList())
            {
                Player.Refresh(root);
            }
        }

        /// <summary>
        /// OnDisable on every live behaviour, so that static event handlers come off.
        /// </summary>
        internal static void Unload()
        {
            foreach (Behaviour behaviour in Player.Objects(roots, true).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.live))
            {
                behaviour.live = false;
                behaviour.Call("OnDisable");
            }

            roots.Clear();
            Player.Clear();
        }
    }
}
