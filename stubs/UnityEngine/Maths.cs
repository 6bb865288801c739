// Stand-in for the Unity engine's maths types, with Unity's conventions. Rotations and matrices
// hand on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }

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

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static implicit operator N.Vector3(Vector3 v)
        {
            return new N.Vector3(v.x, v.y, v.z);
        }

        public static implicit operator Vector3(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static implicit operator Vector4(Color c)
        {
            return new Vector4(c.r, c.g, c.b, c.a);
        }

        public static implicit operator Color(Vector4 v)
        {
            return new Color(v.x, v.y, v.z, v.w);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }

        public static Color green
        {
            get { return new Color(0, 1, 0); }
        }

        public static Color red
        {
            get { return new Color(1, 0, 0); }
        }

        public static Color blue
        {
            get { return new Color(0, 0, 1); }
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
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

        /// <summary>
        /// Degrees; z, then x, then y, as in Unity.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            const float toRadians = MathF.PI / 180;
            return N.Quaternion.CreateFromYawPitchRoll(euler.y * toRadians, euler.x * toRadians, euler.z * toRadians);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return N.Quaternion.Multiply(a, b);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return N.Vector3.Transform(point, rotation);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return N.Quaternion.Lerp(a, b, Mathf.Clamp01(t));
        }

        internal static Quaternion Inverse(Quaternion rotation)
        {
            return N.Quaternion.Inverse(rotation);
        }

        /// <summary>
        /// The rotation whose forward is the given direction, with the world up as up.
        /// </summary>
        internal static Quaternion LookRotation(Vector3 forward)
        {
            // A zero forward gives NaN components here, because Normalize divides by a zero
            // length, where Unity returns the identity; a forward pointing straight up or down
            // also gives NaN here, through the zero cross product with the world up.
            N.Vector3 z = N.Vector3.Normalize(forward);
            N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
            N.Vector3 y = N.Vector3.Cross(z, x);
            return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1));
        }

        public static implicit operator N.Quaternion(Quaternion q)
        {
            return new N.Quaternion(q.x, q.y, q.z, q.w);
        }

        public static implicit operator Quaternion(N.Quaternion q)
        {
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }

    /// <summary>
    /// Holds System.Numerics' row-vector form, which is the transpose of Unity's matrix.
    /// </summary>
    public struct Matrix4x4
    {
        readonly N.Matrix4x4 rows;

        Matrix4x4(N.Matrix4x4 rows)
        {
            this.rows = rows;
        }

        /// <summary>
        /// Unlike Unity's public TRS, this one is internal, takes no scale and always builds a
        /// unit-scale matrix.
        /// </summary>
        internal static Matrix4x4 TRS(Vector3 position, Quaternion rotation)
        {
            return new Matrix4x4(N.Matrix4x4.CreateFromQuaternion(rotation) * N.Matrix4x4.CreateTranslation(position));
        }

        public Matrix4x4 inverse
        {
            get
            {
                N.Matrix4x4.Invert(rows, out N.Matrix4x4 inverted);
                return new Matrix4x4(inverted);
            }
        }

        public Matrix4x4 transpose
        {
            get { return new Matrix4x4(N.Matrix4x4.Transpose(rows)); }
        }

        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return N.Vector3.Transform(point, rows);
        }

        public Vector3 MultiplyVector(Vector3 vector)
        {
            return N.Vector3.TransformNormal(vector, rows);
        }
    }

    public static class Mathf
    {
        public static float Exp(float power)
        {
            return MathF.Exp(power);
        }

        public static float Pow(float f, float p)
        {
            return MathF.Pow(f, p);
        }

        public static float Max(float a, float b)
        {
            return MathF.Max(a, b);
        }

        public static float Abs(float f)
        {
            return MathF.Abs(f);
        }

        internal static float Clamp01(float value)
        {
            return Math.Clamp(value, 0, 1);
        }
    }

    public struct Bounds
    {
        readonly Vector3 center;
        readonly Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public bool Contains(Vector3 point)
        {
            return MathF.Abs(point.x - center.x) <= size.x / 2 && MathF.Abs(point.y - center.y) <= size.y / 2 && MathF.Abs(point.z - center.z) <= size.z / 2;
        }
    }
}
