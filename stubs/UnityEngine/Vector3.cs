// Stand-in for the Unity engine's Vector3.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? this * (1 / length) : zero;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return from + (to - from) * t;
        }

        /// <summary>
        /// As Unity defines it: the direction turns by angle and the length changes linearly.
        /// </summary>
        public static Vector3 Slerp(Vector3 from, Vector3 to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float fromLength = from.magnitude;
            float toLength = to.magnitude;
            if (fromLength < 1e-5f || toLength < 1e-5f)
                return Lerp(from, to, t);
            Vector3 fromDirection = from * (1 / fromLength);
            Vector3 toDirection = to * (1 / toLength);
            float cos = Math.Clamp(fromDirection.x * toDirection.x + fromDirection.y * toDirection.y + fromDirection.z * toDirection.z, -1, 1);
            double angle = Math.Acos(cos);
            Vector3 across = toDirection - fromDirection * cos;
            if (angle < 1e-4 || across.magnitude < 1e-6f)
                return Lerp(from, to, t);
            across.Normalize();
            Vector3 direction = fromDirection * (float)Math.Cos(angle * t) + across * (float)Math.Sin(angle * t);
            return direction * (fromLength + (toLength - fromLength) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }
}
