// Stand-in for the Unity engine: vectors, rotations and the math helpers that the game's scripts call.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => Magnitude(this);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static float Magnitude(Vector3 v) => (float)System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Turns about z, then x, then y, by the given degrees.</summary>
        public static Quaternion Euler(Vector3 degrees)
        {
            Quaternion Axis(float angle, int axis)
            {
                float half = angle * Mathf.Deg2Rad / 2, sin = (float)System.Math.Sin(half);
                return new Quaternion(axis == 0 ? sin : 0, axis == 1 ? sin : 0, axis == 2 ? sin : 0, (float)System.Math.Cos(half));
            }
            return Multiply(Axis(degrees.y, 1), Multiply(Axis(degrees.x, 0), Axis(degrees.z, 2)));
        }

        private static Quaternion Multiply(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / System.Math.PI);
        public const float Deg2Rad = (float)(System.Math.PI / 180);

        public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>From min up to, but not including, max.</summary>
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
