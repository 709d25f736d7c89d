// Stand-in for the Unity engine, not Unity itself: the frame loop, coroutines, scene loading from
// builders that the host registers, time, input, screen and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What the host program calls: it registers the scene builders and steps the frames.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
            public float At;
        }

        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static List<Routine> routines = new List<Routine>();
        private static int frameCount;

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.Live && !behaviour.started)
                {
                    behaviour.started = true;
                    var routine = behaviour.Call("Start") as IEnumerator;
                    if (routine != null)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.Live && behaviour.started)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (var routine in routines.ToList())
            {
                if (routine.Frame <= frameCount && routine.At <= Time.time)
                {
                    Step(routine);
                }
            }
            GUI.drawn.Clear();
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.Live)
                {
                    behaviour.Call("OnGUI");
                }
            }
            Input.down.Clear();
            frameCount++;
            SceneManager.EndOfFrame();
        }

        /// <summary>
        /// Destroys every object, kept ones too, and drops the running coroutines.
        /// </summary>
        public static void Reset()
        {
            foreach (var gameObject in GameObject.all.ToList())
            {
                Object.Destroy(gameObject);
            }
            routines.Clear();
            SceneManager.pending = null;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().ToList();
        }

        private static void Step(Routine routine)
        {
            if (!routine.Owner.Live || !routine.Body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.Body.Current as WaitForSeconds;
            routine.Frame = frameCount + 1;
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator or an
            // AsyncOperation, only waits one frame here, whereas Unity waits for the nested
            // coroutine or the operation to finish.
            routine.At = Time.time + (wait == null ? 0 : wait.seconds);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public float progress;
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// Host: the key is down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1920 by 1080 here, unlike Unity, which reports the actual
        /// display or window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Loads only files in a Resources folder next to the executable, matched by name
            // without extension, and always as a TextAsset or null; Unity loads any asset type
            // from the project's Resources folders.
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var folder = Path.GetDirectoryName(full);
            var file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full))
                : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(full), text = File.ReadAllText(file) };
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // System.Text.Json reads public fields and properties only, so unlike Unity's
            // JsonUtility private [SerializeField] fields stay unset.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        internal static bool loading;
        internal static AsyncOperation pending;
        private static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            pending = new AsyncOperation { sceneName = sceneName, progress = 0.9f };
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // progress stays 0 until the first frame end, jumps to 0.9, and the scene loads at a
            // later frame end once allowSceneActivation is true, unlike Unity's gradual progress.
            pending = new AsyncOperation { sceneName = sceneName };
            return pending;
        }

        internal static void EndOfFrame()
        {
            var operation = pending;
            if (operation == null)
            {
                return;
            }
            if (operation.progress < 0.9f)
            {
                operation.progress = 0.9f;
            }
            else if (operation.allowSceneActivation)
            {
                pending = null;
                Load(operation.sceneName);
                operation.progress = 1f;
            }
        }

        private static void Load(string sceneName)
        {
            foreach (var old in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                Object.Destroy(old);
            }
            active = new Scene { name = sceneName };
            var first = GameObject.all.Count;
            loading = true;
            Engine.scenes[sceneName]();
            loading = false;
            foreach (var root in GameObject.all.Skip(first).Where(g => g.transform.parent == null).ToList())
            {
                if (root.activeInHierarchy)
                {
                    root.Enable();
                }
            }
            if (sceneLoaded != null)
            {
                sceneLoaded(active, LoadSceneMode.Single);
            }
        }
    }
}
