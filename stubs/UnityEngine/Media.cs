// A stand-in for the Unity engine, not the engine: no renderer or speaker. Cameras map screen
// pixels to the world, animators and audio sources print what they would show or play, and the
// host sets the input and the frame time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        /// <summary>Orthographic: the screen's centre is the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - pixelWidth / 2f) * unit, c.y + (position.y - pixelHeight / 2f) * unit, c.z + position.z);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX, flipY;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string trigger)
        {
            Console.WriteLine("[" + name + "] " + trigger);
        }

        /// <summary>Prints only a change of value.</summary>
        public void SetBool(string flag, bool value)
        {
            if (GetBool(flag) != value) Console.WriteLine("[" + name + "] " + flag + " " + value);
            bools[flag] = value;
        }

        public bool GetBool(string flag)
        {
            bools.TryGetValue(flag, out bool value);
            return value;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void Play() { Console.WriteLine("[" + name + "] sound plays"); }

        public void Stop() { Console.WriteLine("[" + name + "] sound stops"); }
    }

    public static class Resources
    {
        /// <summary>The asset for Resources/path.png beside the program, else null.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new T { name = Path.GetFileName(path) };
        }
    }

    /// <summary>Set by the host: the axes, the buttons pressed this frame and the pointer in screen pixels.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return value;
        }

        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    /// <summary>The player's log is standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public FontStyle fontStyle;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public Image image;
        public bool interactable = true;
    }
}
