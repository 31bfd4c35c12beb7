// Stand-in for the Unity engine's Quaternion. Euler angles turn about z, then x, then y.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        public Vector3 eulerAngles
        {
            get
            {
                double sinX = Math.Clamp(2 * (x * w - y * z), -1, 1);
                double angleX = Math.Asin(sinX);
                double angleY, angleZ = 0;
                if (Math.Abs(sinX) > 0.99999)
                {
                    angleY = Math.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z));
                }
                else
                {
                    angleY = Math.Atan2(2 * (x * z + y * w), 1 - 2 * (x * x + y * y));
                    angleZ = Math.Atan2(2 * (x * y + z * w), 1 - 2 * (x * x + z * z));
                }
                return new Vector3(Degrees(angleX), Degrees(angleY), Degrees(angleZ));
            }
            set { this = Euler(value.x, value.y, value.z); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return AboutAxis(0, 1, 0, y) * AboutAxis(1, 0, 0, x) * AboutAxis(0, 0, 1, z);
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Quaternion turned = rotation * new Quaternion(point.x, point.y, point.z, 0) * Inverse(rotation);
            return new Vector3(turned.x, turned.y, turned.z);
        }

        public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float cos = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
            if (cos < 0)
            {
                to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
                cos = -cos;
            }
            double fromWeight = 1 - t, toWeight = t;
            if (cos < 0.9995f)
            {
                double angle = Math.Acos(cos);
                fromWeight = Math.Sin((1 - t) * angle) / Math.Sin(angle);
                toWeight = Math.Sin(t * angle) / Math.Sin(angle);
            }
            Quaternion mixed = new Quaternion(
                (float)(from.x * fromWeight + to.x * toWeight), (float)(from.y * fromWeight + to.y * toWeight),
                (float)(from.z * fromWeight + to.z * toWeight), (float)(from.w * fromWeight + to.w * toWeight));
            float length = (float)Math.Sqrt(mixed.x * mixed.x + mixed.y * mixed.y + mixed.z * mixed.z + mixed.w * mixed.w);
            return new Quaternion(mixed.x / length, mixed.y / length, mixed.z / length, mixed.w / length);
        }

        static Quaternion AboutAxis(float axisX, float axisY, float axisZ, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float sin = (float)Math.Sin(half);
            return new Quaternion(axisX * sin, axisY * sin, axisZ * sin, (float)Math.Cos(half));
        }

        static float Degrees(double radians)
        {
            float degrees = (float)(radians * 180 / Math.PI) % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }
}
