// Stand-in for Unity's value types and static services: Vector3, Quaternion, Color, Rect, Mathf,
// Random, Time, Input, GUI, Debug, PlayerPrefs (in memory), Application, QualitySettings,
// AudioListener, LayerMask and DynamicGI. Only what the scripts call, plus what the host needs.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        /// <summary>
        /// A zero vector gives NaN or infinite components here, because magnitude 0 makes 1f /
        /// magnitude infinite. Unity's normalized returns a zero vector when the magnitude is very
        /// small.
        /// </summary>
        public Vector3 normalized => this * (1f / magnitude);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        // Yaw about the up axis, then pitch, so that forward points along the given direction.
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            double yaw = Math.Atan2(f.x, f.z) / 2, pitch = -Math.Asin(f.y) / 2;
            float sy = (float)Math.Sin(yaw), cy = (float)Math.Cos(yaw), sp = (float)Math.Sin(pitch), cp = (float)Math.Cos(pitch);
            return new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color cyan => new Color(0, 1, 1);
        public static Color magenta => new Color(1, 0, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float LinearToGammaSpace(float value) => (float)Math.Pow(value, 1 / 2.2);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned here. Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        /// <summary>
        /// Any name the host has not put in Engine.axes reads 0 here. Unity throws an
        /// ArgumentException for an axis name that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0f;
    }

    public static class GUI
    {
        // True for the first button, in this OnGUI pass, that holds the click the host queued.
        public static bool Button(Rect position, string text)
        {
            if (!(Engine.click is var (x, y)) || !position.Contains(x, y)) return false;
            Engine.click = null;
            return true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        public static bool HasKey(string key) => Engine.prefs.ContainsKey(key);
        public static void SetInt(string key, int value) => Engine.prefs[key] = value;
        public static void SetFloat(string key, float value) => Engine.prefs[key] = value;
        public static void SetString(string key, string value) => Engine.prefs[key] = value;
        public static int GetInt(string key) => Engine.prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Engine.prefs.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => Engine.prefs.TryGetValue(key, out var v) && v is string s ? s : "";
    }

    public static class Application
    {
        public static int loadedLevel;
        public static int targetFrameRate = -1;
        // The level is loaded at the end of the frame.
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void Quit() => Engine.quit = true;
    }

    public static class QualitySettings
    {
        internal static int level;
        public static int pixelLightCount;
        /// <summary>
        /// Only the index is kept here. Unity also applies that level's settings, so fields such as
        /// pixelLightCount change with it.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => Engine.layers.TryGetValue(layerName, out var layer) ? layer : -1;
    }

    public static class DynamicGI
    {
        /// <summary>
        /// Does nothing here. Unity updates the renderer's emission for realtime global
        /// illumination.
        /// </summary>
        public static void SetEmissive(Renderer renderer, Color color) { }
    }
}
