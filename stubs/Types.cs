// Stand-in for the Unity engine, which no registry serves: its values, physics parts and services,
// with only the members that the scripts in src/ use. The game is 2D: a turn is about z alone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void Normalize()
        {
            float length = MathF.Sqrt(x * x + y * y);
            // A vector of any length above zero is scaled to length 1 here, while Unity sets a
            // vector too small to normalize to zero.
            if (length > 0) this = new Vector2(x / length, y / length);
        }

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public struct Quaternion
    {
        internal float z;

        /// <summary>
        /// Only z is kept and x and y are dropped here, unlike Unity, where Euler builds a full 3D
        /// rotation from all three angles.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };

        /// <summary>
        /// x and y always read as 0 here, and z is wrapped into 0 up to 360, so z = -90 gives 270;
        /// Unity reports all three axes of the rotation.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(0, 0, (z % 360 + 360) % 360);
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public const float Deg2Rad = MathF.PI / 180;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        public static float Abs(float f) => MathF.Abs(f);

        public static float Clamp(float value, float min, float max) => MathF.Max(min, MathF.Min(max, value));

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        // The short way round.
        public static float LerpAngle(float a, float b, float t) => a + (((b - a) % 360 + 540) % 360 - 180) * Clamp(t, 0, 1);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    // Its colours stand evenly spread from 0 to 1.
    public class Gradient
    {
        public Color[] colors = { new Color(1, 1, 1) };

        public Color Evaluate(float time)
        {
            float at = Mathf.Clamp(time, 0, 1) * (colors.Length - 1);
            int i = (int)at;
            Color from = colors[i], to = colors[Math.Min(i + 1, colors.Length - 1)];
            float t = at - i;
            return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
        }
    }

    public class Sprite : Object { }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Its state is the host's to set: axes held, buttons that go down on the next frame, mouse button 0.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> pressed = new HashSet<string>();
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        internal static HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        /// <summary>
        /// Buttons other than 0 always read as not held in this stub, unlike Unity, which reports
        /// the right and middle mouse buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
    }

    // An orthographic camera, looking along z, that shows orthographicSize world units above and below its centre.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Resolution screen = Screen.currentResolution;
            float unit = 2 * orthographicSize / screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x - screen.width / 2f) * unit, at.y + (point.y - screen.height / 2f) * unit, at.z + point.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // A box about its object's position; size is the stand-in's own plain field.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name) => triggers.Add(name);

        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    // Kept for the run.
    public static class PlayerPrefs
    {
        public static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;

        public static int GetInt(string key) => values.TryGetValue(key, out object value) ? (int)value : 0;

        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public struct Resolution
    {
        public int width, height;
    }

    // A display with a few resolutions.
    public static class Screen
    {
        public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 }, new Resolution { width = 2560, height = 1440 } };
        public static Resolution currentResolution = resolutions[1];
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int level;

        public static void SetQualityLevel(int index) => level = index;
    }

    public static class Application
    {
        public static bool quit;

        /// <summary>
        /// Only a flag is set and the run goes on, whereas Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // A load takes place at the start of the next frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };

        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}
