// Stand-in for the Unity engine, not Unity itself: vectors, rotations, rectangles, Mathf, Random and Time.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        internal Num.Vector3 N => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public float sqrMagnitude => Dot(this, this);
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : default;

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);
        public static Vector3 operator /(Vector3 a, float d) => From(a.N / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => N.GetHashCode();
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";

        public static float Dot(Vector3 a, Vector3 b) => Num.Vector3.Dot(a.N, b.N);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float step)
        {
            var d = to - from;
            return d.magnitude <= step || d.magnitude == 0 ? to : from + d / d.magnitude * step;
        }
    }

    public struct Quaternion
    {
        Num.Quaternion q;
        public static Quaternion identity => new Quaternion { q = Num.Quaternion.Identity };
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
        public static Vector3 operator *(Quaternion r, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.N, r.q));
        public static Quaternion Inverse(Quaternion r) => new Quaternion { q = Num.Quaternion.Inverse(r.q) };
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = Num.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)) };
        // Facing along +z turned toward the direction, the y axis up.
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            return new Quaternion { q = Num.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), -MathF.Asin(Math.Clamp(f.y, -1, 1)), 0) };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
        public override string ToString() => $"(x:{x:0}, y:{y:0}, width:{width:0}, height:{height:0})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
    }

    public static class Random
    {
        /// <summary>
        /// Unity seeds its generator differently on each run; this stub always starts from seed 1,
        /// so every run draws the same numbers.
        /// </summary>
        static readonly System.Random random = new System.Random(1);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // A fixed frame step; deltaTime is that step scaled by timeScale.
    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime from the real length of each frame. Here every frame counts as
        /// 0.02 s, so 50 frames make one second of game time.
        /// </summary>
        public const float step = 0.02f;
        public static float time, timeScale = 1;
        public static float deltaTime => step * timeScale;
    }
}
