// A plain stand-in for the Unity engine's own part: frames, input, time, scene loading and quitting.
// A host sets SceneManager.sceneBuilder, loads a scene with Engine.Load and runs Engine.Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static IReadOnlyList<GameObject> Objects => objects;

        // Clears the scene and hands its name to SceneManager.sceneBuilder, which creates its objects.
        public static void Load(string name)
        {
            objects.Clear();
            touching.Clear();
            SceneManager.activeScene = name;
            SceneManager.sceneBuilder(name);
        }

        // Runs one frame: Start once on new scripts, trigger messages, then Update on every script of
        // each active object; destroyed objects go and a requested scene loads at the end.
        public static void Frame(float deltaTime, params string[] held)
        {
            Time.deltaTime = deltaTime;
            Input.held = held;
            List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            Touch();
            foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeSelf))
            {
                Send(script, "Update");
            }
            objects.RemoveAll(o => o.destroyed);
            if (SceneManager.pending != null)
            {
                string name = SceneManager.pending;
                SceneManager.pending = null;
                Load(name);
            }
        }

        // Sends OnTriggerEnter2D to both objects when two boxes, one of them a trigger, begin to overlap.
        private static void Touch()
        {
            List<BoxCollider2D> boxes = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Transform ta = a.transform, tb = b.transform;
                    if ((a.isTrigger || b.isTrigger)
                        && Math.Abs(ta.position.x - tb.position.x) * 2 < Math.Abs(ta.localScale.x) + Math.Abs(tb.localScale.x)
                        && Math.Abs(ta.position.y - tb.position.y) * 2 < Math.Abs(ta.localScale.y) + Math.Abs(tb.localScale.y))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter2D", b));
                            b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter2D", a));
                        }
                    }
                }
            }
            touching = now;
        }

        // Calls a script's message method, private or public, found by name as the engine does.
        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        Escape
    }

    // Buttons and keys are held for a frame by name, such as "Up", "Down" and "Escape".
    public static class Input
    {
        internal static string[] held = new string[0];

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
    }

    public static class Application
    {
        // Set once Quit is called, for the host to end.
        public static bool quit;

        public static void Quit()
        {
            quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host: creates the objects of the scene with the given name.
        public static Action<string> sceneBuilder;
        public static string activeScene;
        internal static string pending;

        // Carried out at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
