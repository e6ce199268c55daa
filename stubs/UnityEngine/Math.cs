// Stand-in for Unity's engine (UnityEngine), not the engine itself: vectors, rotations, colours and
// maths. The arithmetic is System.Numerics'; the axes are Unity's left-handed ones, with euler angles
// applied in Z, X, Y order.
using System;
using N = System.Numerics;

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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public float magnitude { get { return Numerics.Length(); } }

        public float sqrMagnitude { get { return Numerics.LengthSquared(); } }

        public Vector3 normalized
        {
            get { return magnitude > 0.00001f ? From(N.Vector3.Normalize(Numerics)) : zero; }
        }

        internal N.Vector3 Numerics { get { return new N.Vector3(x, y, z); } }

        internal static Vector3 From(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return N.Vector3.Distance(a.Numerics, b.Numerics);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return N.Vector3.Dot(a.Numerics, b.Numerics);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return From(N.Vector3.Lerp(a.Numerics, b.Numerics, Mathf.Clamp01(t)));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return From(a.Numerics + b.Numerics);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return From(a.Numerics - b.Numerics);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return From(-a.Numerics);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return From(a.Numerics * d);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude { get { return new N.Vector2(x, y).Length(); } }

        public Vector2 normalized
        {
            get { return magnitude > 0.00001f ? new Vector2(x / magnitude, y / magnitude) : new Vector2(0, 0); }
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
    }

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

        /// <summary>
        /// This is internal here, as are eulerAngles and Inverse, while Unity makes all three
        /// public.
        /// </summary>
        internal static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        internal N.Quaternion Numerics { get { return new N.Quaternion(x, y, z, w); } }

        internal static Quaternion From(N.Quaternion q)
        {
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }

        /// <summary>
        /// The angles of a rotation made of Z, then X, then Y, each from 0 to 360.
        /// </summary>
        internal Vector3 eulerAngles
        {
            get
            {
                float pitch = (float)Math.Asin(Mathf.Clamp(-2 * (y * z - w * x), -1, 1));
                float yaw = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float roll = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        private static float Degrees(float radians)
        {
            float degrees = radians * 180 / (float)Math.PI;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return From(N.Quaternion.Inverse(q.Numerics));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            float toRadians = (float)Math.PI / 180;
            return From(N.Quaternion.CreateFromYawPitchRoll(euler.y * toRadians, euler.x * toRadians, euler.z * toRadians));
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Numerics), angle * (float)Math.PI / 180));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return From(N.Quaternion.Lerp(a.Numerics, b.Numerics, Mathf.Clamp01(t)));
        }

        /// <summary>
        /// The rotation that turns Z to forward and Y as near to up as it can; a zero forward gives
        /// no rotation.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            if (forward.sqrMagnitude < 0.0000001f)
            {
                return identity;
            }
            N.Vector3 z = N.Vector3.Normalize(forward.Numerics);
            // An up parallel to forward makes this cross product zero and Normalize gives NaN
            // components, while Unity still returns a usable rotation.
            N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(up.Numerics, z));
            N.Vector3 y = N.Vector3.Cross(z, x);
            return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return From(a.Numerics * b.Numerics);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return Vector3.From(N.Vector3.Transform(v.Numerics, q.Numerics));
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0, 1);
        }

        public static float Clamp(float value, float min, float max)
        {
            // When min is above max this gives max, while Unity's Mathf.Clamp gives min. For
            // Clamp(5, 10, 0), Max(5, 10) = 10 and then Min(10, 0) = 0 here, but Unity gives 10.
            // The int overload below does the same.
            return Math.Min(Math.Max(value, min), max);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }
}
