// Stand-in for the Unity engine (UnityEngine), which cannot run here: objects, components and the
// frame loop that the game's scripts run on, with no rendering. Prefabs are placeholders that make
// missing children and components on demand; sprites and audio clips are blank, named by their path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.mDestroyed;

        /// <summary>
        /// Destruction takes effect at once here, so the object tests false straight away; Unity
        /// instead destroys the object after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => obj.OnDestroyed();

        internal virtual void OnDestroyed() => mDestroyed = true;

        // A clone copies the object, not its components: a placeholder makes them again on demand.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // The clone keeps the original's name and gets no children, whereas Unity adds a
            // "(Clone)" suffix to the name and copies the whole hierarchy.
            var clone = new GameObject(original.name) { mPlaceholder = original.mPlaceholder };
            clone.SetActive(original.activeSelf);
            clone.transform.SetParent(parent);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal bool mPlaceholder;
        internal readonly List<Component> mComponents = new List<Component>();
        private bool mActive = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.sRoots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => mActive;
        public bool activeInHierarchy => mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (!value && activeInHierarchy)
            {
                foreach (var b in GetComponentsInChildren<MonoBehaviour>(true)) b.StopAllCoroutines();
            }
            // No OnEnable or OnDisable message is sent when the state changes, unlike Unity.
            mActive = value;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            mComponents.Add(c);
            if (c is MonoBehaviour b)
            {
                MonoBehaviour.sAll.Add(b);
                // Awake runs at once even on an inactive object, whereas Unity waits to call Awake
                // until the object is first active.
                b.Call("Awake");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in mComponents) if (c is T t) return t;
            return mPlaceholder ? (T)(object)AddComponent(typeof(T)) : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(mComponents.OfType<T>());
            foreach (var child in transform.mChildren) child.gameObject.Collect(list, includeInactive);
        }

        internal override void OnDestroyed()
        {
            SetActive(false);
            base.OnDestroyed();
            // Components are only flagged as destroyed and get no OnDestroy message, unlike Unity.
            foreach (var c in mComponents) c.mDestroyed = true;
            foreach (var child in transform.mChildren.ToArray()) child.gameObject.OnDestroyed();
            transform.SetParent(null);
            SceneManager.sRoots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public int childCount => mChildren.Count;
        public Transform GetChild(int index) => mChildren[index];
        public int GetSiblingIndex() => parent == null ? SceneManager.sRoots.IndexOf(gameObject) : parent.mChildren.IndexOf(this);

        /// <summary>
        /// The local position stays as it is, whereas Unity's SetParent keeps the world position by
        /// default and changes the local one.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.mChildren.Remove(this);
            else SceneManager.sRoots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.mChildren.Add(this);
            else SceneManager.sRoots.Add(gameObject);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                var next = t.mChildren.Find(c => c.name == part);
                if (next == null && t.gameObject.mPlaceholder)
                {
                    next = new GameObject(part) { mPlaceholder = true }.transform;
                    next.SetParent(t);
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> sAll = new List<MonoBehaviour>();
        private readonly List<Routine> mRoutines = new List<Routine>();
        private readonly List<Routine> mInvokes = new List<Routine>();
        internal bool mStarted;

        private class Routine
        {
            public IEnumerator it;
            public string method;
            public int frame;
            public float until;
            public float rate;
        }

        internal bool pLive => this && gameObject.activeInHierarchy;

        internal void Call(string method)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
                return;
            }
        }

        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine; any yielded value other than
        /// WaitForSeconds, including a nested routine, just waits one frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { it = routine };
            if (Step(r)) mRoutines.Add(r);
        }

        public void StopAllCoroutines() => mRoutines.Clear();

        private static bool Step(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return false;
            }
            r.frame = Time.frameCount + 1;
            r.until = r.it.Current is WaitForSeconds w ? Time.time + w.mSeconds : 0f;
            return true;
        }

        public void InvokeRepeating(string method, float delay, float rate) =>
            mInvokes.Add(new Routine { method = method, until = Time.time + delay, rate = rate });

        public bool IsInvoking(string method) => mInvokes.Exists(i => i.method == method);

        public void CancelInvoke(string method) => mInvokes.RemoveAll(i => i.method == method);

        internal void RunTimers()
        {
            foreach (var r in mRoutines.ToArray())
            {
                if (mRoutines.Contains(r) && Time.frameCount >= r.frame && Time.time >= r.until && !Step(r)) mRoutines.Remove(r);
            }
            foreach (var i in mInvokes.ToArray())
            {
                if (!mInvokes.Contains(i) || Time.time < i.until) continue;
                i.until += i.rate;
                Call(i.method);
            }
        }
    }

    // The host's entry: one frame of the given length.
    public static class PlayerLoop
    {
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManager.Advance();
            MonoBehaviour.sAll.RemoveAll(b => !b);
            var all = MonoBehaviour.sAll.ToArray();
            foreach (var b in all.Where(b => b.pLive))
            {
                if (!b.mStarted)
                {
                    b.mStarted = true;
                    b.Call("Start");
                }
                b.Call("Update");
            }
            foreach (var b in all.Where(b => b.pLive)) b.RunTimers();
            foreach (var b in all.Where(b => b.pLive)) b.Call("LateUpdate");
            Input.sDown.Clear();
        }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1f;
        public static int frameCount;
    }

    public class WaitForSeconds
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) => mSeconds = seconds;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
            }
            if (typeof(T) == typeof(GameObject))
            {
                var prefab = new GameObject(Path.GetFileName(path)) { mPlaceholder = true };
                SceneManager.sRoots.Remove(prefab);
                return prefab as T;
            }
            var asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = path;
            return asset;
        }
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Camera : Behaviour { }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class Canvas : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public float time;
        /// <summary>
        /// withChildren is ignored and nothing is simulated; only the time field moves.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) => time = restart ? t : time + t;
    }

    // No sound device: it only records what plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        /// <summary>
        /// The delay is ignored: isPlaying turns true at once whenever a clip is set.
        /// </summary>
        public void PlayDelayed(float delay) => isPlaying = clip != null;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();
        // The host presses a key for the next frame.
        public static void Press(KeyCode key) => sDown.Add(key);
        public static bool GetKeyDown(KeyCode key) => sDown.Contains(key);
    }

    public static class Application
    {
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.GetFullPath("save");
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }
}
