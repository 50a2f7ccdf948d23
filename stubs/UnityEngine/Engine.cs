// Stand-in for the Unity engine: the frame loop, time, input, quitting and scenes, with the calls its host makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Stand-in only: what the host calls to make prefabs, play frames and start again.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(), destroying = new List<GameObject>();
        internal static readonly List<(int frame, MonoBehaviour target, string method)> invokes = new List<(int, MonoBehaviour, string)>();
        internal static int frame;

        public static IReadOnlyList<GameObject> liveObjects => objects;

        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Reset()
        {
            objects.ForEach(o => o.isDestroyed = true);
            objects.Clear();
            destroying.Clear();
            invokes.Clear();
            frame = 0;
            Physics2D.touching.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Application.quitting = false;
            SceneManager.Reset();
        }

        public static void Step()
        {
            SceneManager.LoadPending();
            // FixedUpdate runs exactly once per step here, unlike Unity, where it can run zero or
            // several times per frame.
            Run("FixedUpdate");
            Physics2D.Step();
            Run("Update");
            foreach (var due in invokes.Where(i => i.frame <= frame).ToList())
            {
                invokes.Remove(due);
                if (due.target != null)
                {
                    Call(due.target, due.method);
                }
            }
            destroying.ForEach(Kill);
            destroying.Clear();
            Input.down.Clear();
            frame++;
        }

        // Scripts that have not started do so first: one on an object activated during the frame starts before its first Update.
        static void Run(string message)
        {
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => s.enabled && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            Live<MonoBehaviour>().Where(s => s.enabled && s.started).ToList().ForEach(s => Call(s, message));
        }

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Kill(GameObject target)
        {
            target.isDestroyed = true;
            objects.Remove(target);
            target.transform.children.ToList().ForEach(child => Kill(child.gameObject));
        }

        internal static void Send(GameObject target, string message, object argument)
        {
            if (target != null)
            {
                target.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, message, argument));
            }
        }

        static void Call(MonoBehaviour script, string message, params object[] arguments)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 in this stub, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only six keys are defined here, unlike Unity's KeyCode, which has many more.
        /// </summary>
        Space, Escape, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Stand-in only: the host holds and releases keys.
        public static void Hold(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }
    }

    public static class Application
    {
        // Stand-in only: set by Quit, for the host to stop on.
        public static bool quitting;

        public static void Quit()
        {
            // Only sets a flag in this stub, unlike Unity, where a built player closes.
            quitting = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Stand-in only: the host registers the scenes in build order, and hears of each load.
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static Action<Scene> sceneLoaded;
        static Scene active;
        static int? pending;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending is int index)
            {
                pending = null;
                Engine.objects.Where(o => !Root(o).kept).ToList().ForEach(Engine.Kill);
                active = new Scene { name = scenes[index].name, buildIndex = index };
                scenes[index].build();
                sceneLoaded?.Invoke(active);
            }
        }

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

        internal static void Reset()
        {
            scenes.Clear();
            sceneLoaded = null;
            active = new Scene();
            pending = null;
        }
    }
}
