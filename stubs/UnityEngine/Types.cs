// Stand-in for the Unity engine (not Unity's code): values, renderers, colliders, sound, files and
// input, with only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);

        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        /// <summary>
        /// Prints only x and y, with at most two decimals. Unity's Vector3 prints all three
        /// components.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            float part = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * part, current.y + dy * part, current.z + dz * part);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);

        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Contains(Vector3 point) =>
            Math.Abs(point.x - center.x) * 2 <= size.x && Math.Abs(point.y - center.y) * 2 <= size.y && Math.Abs(point.z - center.z) * 2 <= size.z;
    }

    public class Collider : Behaviour
    {
        /// <summary>A box around the position, sized by the scale; empty (no point inside) when disabled or inactive.</summary>
        public Bounds bounds => new Bounds(transform.position, enabled && gameObject.activeInHierarchy ? transform.localScale : new Vector3(-1, -1, -1));
    }

    public class BoxCollider : Collider { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Behaviour
    {
        public Material material;
        public bool useWorldSpace;
        Vector3[] positions = new Vector3[0];

        public int positionCount => positions.Length;
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        /// <summary>
        /// Does nothing here. Unity sets the line's start and end widths.
        /// </summary>
        public void SetWidth(float start, float end) { }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>A text asset under Application.dataPath/Resources, named without its .json ending; null when there is none.</summary>
        public static Object Load(string path)
        {
            string file = Application.dataPath + "/Resources/" + path + ".json";
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
    }

    /// <summary>Kept in PlayerPrefs.json beside the program, so progress lasts between runs.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Application.dataPath + "/PlayerPrefs.json";
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(values));
    }

    /// <summary>The mouse, which the host sets (Host.SetMouse).</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool held, wasHeld;

        /// <summary>
        /// The button number is ignored, so any button reads as the one mouse that Host sets. Unity
        /// tells its buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
        public static bool GetMouseButton(int button) => held;
    }

    public class Camera
    {
        public static Camera main = new Camera();
        /// <summary>The screen and the world share their units here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>JSON over public fields, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
