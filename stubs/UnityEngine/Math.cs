// A stand-in of the Unity engine, written for this project: Unity can't run here. Vectors and
// rotations follow Unity's conventions: Euler turns about Z, then X, then Y, and a positive turn
// about up takes forward to the right.
using System;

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

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        internal float this[int axis]
        {
            // Any axis other than 0 or 1 gives z in this stub, so 5 or -1 reads z, unlike Unity,
            // whose Vector3 indexer throws IndexOutOfRangeException for an index outside 0 to 2.
            get { return axis == 0 ? x : axis == 1 ? y : z; }
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 Rest = target - current;
            float Distance = Rest.magnitude;
            if (Distance <= maxDistanceDelta || Distance == 0)
            {
                return target;
            }
            return current + Rest / Distance * maxDistanceDelta;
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

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        /// <summary>Equal within 1e-5, as in Unity.</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 Gap = a - b;
            return Gap.x * Gap.x + Gap.y * Gap.y + Gap.z * Gap.z < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            // Every vector hashes to 0 in this stub, so vectors used as dictionary or set keys all
            // share one bucket and lookups degrade to linear search, unlike Unity, which hashes
            // from x, y and z.
            return 0;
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

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            float Half = (float)Math.PI / 360f;
            Quaternion X = new Quaternion((float)Math.Sin(euler.x * Half), 0, 0, (float)Math.Cos(euler.x * Half));
            Quaternion Y = new Quaternion(0, (float)Math.Sin(euler.y * Half), 0, (float)Math.Cos(euler.y * Half));
            Quaternion Z = new Quaternion(0, 0, (float)Math.Sin(euler.z * Half), (float)Math.Cos(euler.z * Half));
            return Y * X * Z;
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        /// <summary>The rotation whose forward axis is the direction, with up kept upward.</summary>
        internal static Quaternion LookRotation(Vector3 forward)
        {
            // A zero direction divides by a zero magnitude here and yields NaN components, unlike
            // Unity, whose LookRotation logs that the viewing vector is zero and returns the
            // identity rotation.
            Vector3 F = forward / forward.magnitude;
            Vector3 R = Vector3.Cross(Vector3.up, F);
            R = R.magnitude > 0 ? R / R.magnitude : new Vector3(1, 0, 0);
            Vector3 U = Vector3.Cross(F, R);
            float Trace = R.x + U.y + F.z;
            if (Trace > 0)
            {
                float S = (float)Math.Sqrt(Trace + 1) * 2;
                return new Quaternion((U.z - F.y) / S, (F.x - R.z) / S, (R.y - U.x) / S, S / 4);
            }
            if (R.x > U.y && R.x > F.z)
            {
                float S = (float)Math.Sqrt(1 + R.x - U.y - F.z) * 2;
                return new Quaternion(S / 4, (U.x + R.y) / S, (F.x + R.z) / S, (U.z - F.y) / S);
            }
            if (U.y > F.z)
            {
                float S = (float)Math.Sqrt(1 + U.y - R.x - F.z) * 2;
                return new Quaternion((U.x + R.y) / S, S / 4, (F.y + U.z) / S, (F.x - R.z) / S);
            }
            float T = (float)Math.Sqrt(1 + F.z - R.x - U.y) * 2;
            return new Quaternion((F.x + R.z) / T, (F.y + U.z) / T, T / 4, (R.y - U.x) / T);
        }

        /// <summary>The shortest turn from a to b, t clamped to 0..1.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float Dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (Dot < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                Dot = -Dot;
            }
            float Wa = 1 - t;
            float Wb = t;
            if (Dot < 0.9995f)
            {
                double Angle = Math.Acos(Dot);
                Wa = (float)(Math.Sin((1 - t) * Angle) / Math.Sin(Angle));
                Wb = (float)(Math.Sin(t * Angle) / Math.Sin(Angle));
            }
            Quaternion Q = new Quaternion(a.x * Wa + b.x * Wb, a.y * Wa + b.y * Wb, a.z * Wa + b.z * Wb, a.w * Wa + b.w * Wb);
            float Length = (float)Math.Sqrt(Q.x * Q.x + Q.y * Q.y + Q.z * Q.z + Q.w * Q.w);
            return new Quaternion(Q.x / Length, Q.y / Length, Q.z / Length, Q.w / Length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 Axis = new Vector3(q.x, q.y, q.z);
            Vector3 T = Vector3.Cross(Axis, v) * 2;
            return v + T * q.w + Vector3.Cross(Axis, T);
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        /// <summary>Goes from 0 up to length and back down as t grows.</summary>
        public static float PingPong(float t, float length)
        {
            float Place = t - (float)Math.Floor(t / (length * 2)) * length * 2;
            return length - Math.Abs(Place - length);
        }

        public static float Log10(float f)
        {
            return (float)Math.Log10(f);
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

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public static Color green
        {
            get { return new Color(0, 1, 0, 1); }
        }

        public static Color blue
        {
            get { return new Color(0, 0, 1, 1); }
        }

        public static Color magenta
        {
            get { return new Color(1, 0, 1, 1); }
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }
}
