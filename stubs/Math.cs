// Stand-in for the Unity engine: the vector, rotation and math helpers that src/ uses.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float sqrMagnitude => x * x + y * y;

        public Vector2 normalized
        {
            get
            {
                float length = MathF.Sqrt(sqrMagnitude);
                return length > 0 ? new Vector2(x / length, y / length) : this;
            }
        }

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        /// <summary>t is clamped to 0..1.</summary>
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>Degrees; rotates about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            float toHalfRadians = MathF.PI / 360;
            float sx = MathF.Sin(x * toHalfRadians), cx = MathF.Cos(x * toHalfRadians);
            float sy = MathF.Sin(y * toHalfRadians), cy = MathF.Cos(y * toHalfRadians);
            float sz = MathF.Sin(z * toHalfRadians), cz = MathF.Cos(z * toHalfRadians);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }

        /// <summary>The degrees that Euler turns back into this rotation.</summary>
        public Vector3 eulerAngles => new Vector3(
            MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)) * 180 / MathF.PI,
            MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * 180 / MathF.PI,
            MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * 180 / MathF.PI);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Sin(float f) => MathF.Sin(f);

        /// <summary>Halves round to the even number.</summary>
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }
}
