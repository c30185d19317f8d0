// A plain stand-in for the Unity engine: vectors, rotations, colours and random numbers.
using System;
using Rotation = System.Numerics.Quaternion;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Vector3 also has == and != that compare approximately. This stub has neither, and
    /// Equals compares exactly.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 t_gap = a - b;
            return MathF.Sqrt(t_gap.x * t_gap.x + t_gap.y * t_gap.y + t_gap.z * t_gap.z);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        private Rotation m_value;

        public static Quaternion identity => new Quaternion { m_value = Rotation.Identity };

        // Degrees, turning about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { m_value = Rotation.CreateFromYawPitchRoll(y * m_radians, x * m_radians, z * m_radians) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { m_value = a.m_value * b.m_value };

        public Vector3 eulerAngles
        {
            get
            {
                Rotation t_q = m_value;
                float t_x = MathF.Asin(Math.Clamp(2 * (t_q.W * t_q.X - t_q.Y * t_q.Z), -1, 1));
                float t_y = MathF.Atan2(2 * (t_q.W * t_q.Y + t_q.X * t_q.Z), 1 - 2 * (t_q.X * t_q.X + t_q.Y * t_q.Y));
                float t_z = MathF.Atan2(2 * (t_q.W * t_q.Z + t_q.X * t_q.Y), 1 - 2 * (t_q.X * t_q.X + t_q.Z * t_q.Z));
                return new Vector3(Degrees(t_x), Degrees(t_y), Degrees(t_z));
            }
        }

        private const float m_radians = MathF.PI / 180;

        private static float Degrees(float radians) => (radians / m_radians + 360) % 360;
    }

    public static class Mathf
    {
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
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

        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }
}
