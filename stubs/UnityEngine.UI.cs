// Stand-in for Unity's UI and scene modules (UnityEngine.UI, UnityEngine.SceneManagement): plain
// data components and a scene load that takes a few frames. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Slider : Behaviour { public float value; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Button : Behaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action mListeners;
            public void AddListener(Action call) => mListeners += call;
            public void Invoke() => mListeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        /// <summary>
        /// In this stub every scene returns the same sRoots list whatever its name, unlike Unity,
        /// which gives only that scene's roots.
        /// </summary>
        public GameObject[] GetRootGameObjects() => SceneManager.sRoots.ToArray();
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> sRoots = new List<GameObject>();
        private static readonly Dictionary<AsyncOperation, string> sLoads = new Dictionary<AsyncOperation, string>();
        private static string sActive = "";

        public static Scene GetActiveScene() => new Scene { name = sActive };

        /// <summary>
        /// Any name is accepted here, unlike Unity, which refuses a scene that is not in the build.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var load = new AsyncOperation();
            sLoads[load] = name;
            return load;
        }

        internal static void Advance()
        {
            foreach (var load in new List<AsyncOperation>(sLoads.Keys))
            {
                load.progress = Math.Min(1f, load.progress + 0.25f);
                if (load.progress < 1f) continue;
                load.isDone = true;
                sActive = sLoads[load];
                sLoads.Remove(load);
            }
        }
    }
}
