// Stands in for Unity's UnityEngine value types and static services: vectors, time, random,
// layers, player prefs, resources and the application. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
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

        public static Vector2 zero => new Vector2(0f, 0f);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float share = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * share, current.y + (target.y - current.y) * share);
        }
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

        public float sqrMagnitude => x * x + y * y + z * z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public readonly record struct Vector3Int(int x, int y, int z);

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        /// <summary>
        /// The constructor discards its arguments, so every Rect here has no position or size,
        /// unlike Unity's, which keeps all four.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Ceil(float f) => MathF.Ceiling(f);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive <= maxExclusive
                ? minInclusive + random.Next(maxExclusive - minInclusive)
                : minInclusive - random.Next(minInclusive - maxExclusive);
        }

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself never comes back here, though Unity's
        /// float Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>
        /// An unknown name gets the next free number from 8 up, where Unity returns -1, so every
        /// name maps to a layer here.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            layers.TryAdd(layerName, layers.Count + 8);
            return layers[layerName];
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
        }
    }

    public static class Application
    {
        public static bool quit;

        public static void Quit()
        {
            quit = true;
        }
    }

    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(path))
                return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Only .wav files in a Resources folder beside the program load, and only as AudioClip; a
        /// missing file or a T that AudioClip is not gives null, unlike Unity, which loads assets
        /// of any type.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(file))
                return null;
            byte[] wav = File.ReadAllBytes(file);
            return new AudioClip { name = path, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) } as T;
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
}
