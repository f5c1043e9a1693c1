// Stand-in for the Unity engine, not Unity's code: the player loop, levels, time, keys, layers and the log.
// The host registers the levels in build order, sets the keys held and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        static List<string> levels = new List<string>();
        static List<Action> builders = new List<Action>();
        static string pending;

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; }

        public static void AddLevel(string name, Action build)
        {
            levels.Add(name);
            builders.Add(build);
        }

        // The level loads at the end of the frame.
        public static void LoadLevel(int index)
        {
            pending = levels[index];
        }

        public static void LoadLevel(string name)
        {
            pending = name;
        }

        // One frame of Time.deltaTime: FixedUpdate, a physics step, Update, then the end of the frame.
        public static void RunFrame()
        {
            foreach (Component component in GameObject.LiveComponents())
            {
                component.Tick("FixedUpdate");
            }
            Physics2D.Step();
            foreach (Component component in GameObject.LiveComponents())
            {
                component.Tick("Update");
            }
            EndFrame();
        }

        // Destroyed objects go, then a level asked for replaces every object not kept across loads.
        public static void EndFrame()
        {
            GameObject.RemoveDestroyed();
            Input.EndFrame();
            if (pending == null)
            {
                return;
            }
            loadedLevel = levels.IndexOf(pending);
            loadedLevelName = pending;
            pending = null;
            GameObject.Unload();
            builders[loadedLevel]();
            GameObject.Wake();
        }
    }

    public static class Time
    {
        public static readonly float deltaTime = 0.02f;
    }

    public enum KeyCode
    {
        UpArrow, DownArrow, RightArrow, LeftArrow, Z, X, C
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }

        // The keys held from the next frame on; those let go count as released in that frame only.
        public static void SetKeys(IEnumerable<KeyCode> keys)
        {
            HashSet<KeyCode> now = new HashSet<KeyCode>(keys);
            released = new HashSet<KeyCode>(held.Except(now));
            held = now;
        }

        internal static void EndFrame()
        {
            released.Clear();
        }
    }

    public static class LayerMask
    {
        // Filled by the host as its project settings; layer 0 is "Default".
        public static readonly string[] names = new string[32];

        public static int NameToLayer(string layerName)
        {
            return layerName == "Default" ? 0 : Array.IndexOf(names, layerName);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
