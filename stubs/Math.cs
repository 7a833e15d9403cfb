// Stand-in for Unity's vector and math types (Vector2, Vector3, Quaternion, Mathf, Random, Color, Bounds): not Unity.
using System;

namespace UnityEngine
{
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 left { get { return new Vector2(-1, 0); } }

        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        internal Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            var delta = target - current;
            float distance = delta.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            return current + delta / distance * maxDistanceDelta;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public bool Equals(Vector2 other) { return x == other.x && y == other.y; }
    }

    public struct Vector3 : IEquatable<Vector3>
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public bool Equals(Vector3 other) { return x == other.x && y == other.y && z == other.z; }
    }

    public struct Quaternion
    {
        // Only the z rotation is kept, as z and w of a rotation about z.
        readonly float z;
        readonly float w;

        Quaternion(float z, float w) { this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 1); } }

        // Rotation about z, the only axis this 2D game turns things around.
        public static Quaternion Euler(float x, float y, float z)
        {
            // Only the z argument is used here, and x and y are dropped, while Unity combines all
            // three angles.
            double half = z * Math.PI / 360.0;
            return new Quaternion((float)Math.Sin(half), (float)Math.Cos(half));
        }

        internal Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, Mathf.Repeat((float)(Math.Atan2(z, w) * 360.0 / Math.PI), 360f)); }
        }

        /// <summary>
        /// Rotates the point about z only, leaving z as it is; Unity's operator applies the full 3D
        /// rotation.
        /// </summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double angle = Math.Atan2(rotation.z, rotation.w) * 2.0;
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return new Vector3((float)(point.x * cos - point.y * sin), (float)(point.x * sin + point.y * cos), point.z);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        internal static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        // Unity's bounds: the int maximum is exclusive, the float maximum inclusive.
        public static int Range(int min, int max) { return max > min ? _random.Next(min, max) : min; }

        /// <summary>
        /// NextDouble stays below 1, so this stub never returns max exactly, unlike Unity, where
        /// max is inclusive.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
    }

    public struct Color
    {
        // Only the alpha the scripts fade is kept.
        public float a;
    }

    public struct Bounds
    {
        internal Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2f; }

        internal Vector3 min { get { return center - extents; } }
        internal Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds other)
        {
            // Only x and y are compared, so boxes apart in z still intersect here; Unity's
            // Intersects checks z as well.
            return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y;
        }
    }
}
