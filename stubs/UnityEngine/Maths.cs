// Part of the stand-in for the Unity engine: vectors, rotations, colours, bounds and rays, in Unity's left-handed conventions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

        public static float Angle(Vector2 from, Vector2 to)
        {
            double d = Math.Sqrt(((double)from.x * from.x + (double)from.y * from.y) * ((double)to.x * to.x + (double)to.y * to.y));
            return d < 1e-15 ? 0 : (float)(Math.Acos(Math.Clamp((from.x * (double)to.x + from.y * (double)to.y) / d, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        internal float this[int i]
        {
            // Any index other than 0 or 1 reads or writes z in this stub, whereas Unity's Vector3
            // indexer throws IndexOutOfRangeException.
            get { return i == 0 ? x : i == 1 ? y : z; }
            set { if (i == 0) { x = value; } else if (i == 1) { y = value; } else { z = value; } }
        }

        public float magnitude { get { return (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z); } }

        internal Vector3 normalized
        {
            get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
    }

    // Rotations are worked and kept in double, and read as floats, so that right angles turn whole vectors into whole vectors.
    public struct Quaternion
    {
        double qx, qy, qz, qw;

        Quaternion(double x, double y, double z, double w) { qx = x; qy = y; qz = z; qw = w; }

        public float x { get { return (float)qx; } set { qx = value; } }
        public float y { get { return (float)qy; } set { qy = value; } }
        public float z { get { return (float)qz; } set { qz = value; } }
        public float w { get { return (float)qw; } set { qw = value; } }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.qw * b.qx + a.qx * b.qw + a.qy * b.qz - a.qz * b.qy, a.qw * b.qy + a.qy * b.qw + a.qz * b.qx - a.qx * b.qz,
                a.qw * b.qz + a.qz * b.qw + a.qx * b.qy - a.qy * b.qx, a.qw * b.qw - a.qx * b.qx - a.qy * b.qy - a.qz * b.qz);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double x = q.qx, y = q.qy, z = q.qz, w = q.qw;
            double tx = 2 * (y * v.z - z * v.y), ty = 2 * (z * v.x - x * v.z), tz = 2 * (x * v.y - y * v.x);
            return new Vector3((float)(v.x + w * tx + y * tz - z * ty), (float)(v.y + w * ty + z * tx - x * tz), (float)(v.z + w * tz + x * ty - y * tx));
        }

        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

        // Turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360, cx = Math.Cos(x * h), sx = Math.Sin(x * h), cy = Math.Cos(y * h), sy = Math.Sin(y * h), cz = Math.Cos(z * h), sz = Math.Sin(z * h);
            double ax = cy * sx, ay = sy * cx, az = -sy * sx, aw = cy * cx;
            return new Quaternion(ax * cz + ay * sz, ay * cz - ax * sz, aw * sz + az * cz, aw * cz - az * sz);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Clamp(-2 * (qy * qz - qw * qx), -1, 1));
                double ey = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
                double ez = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
                Func<double, float> deg = r => (float)((r * 180 / Math.PI + 360) % 360);
                return new Vector3(deg(ex), deg(ey), deg(ez));
            }
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double h = angle * Math.PI / 360, s = Math.Sin(h) / axis.magnitude;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Math.Cos(h));
        }

        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            Vector3 a = from.normalized, b = to.normalized;
            double d = (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z;
            if (d < -0.999999)
            {
                Vector3 axis = Vector3.Cross(a, Vector3.right);
                return AngleAxis(180, axis.magnitude < 1e-3f ? Vector3.Cross(a, Vector3.up) : axis);
            }
            return new Quaternion((double)a.y * b.z - (double)a.z * b.y, (double)a.z * b.x - (double)a.x * b.z, (double)a.x * b.y - (double)a.y * b.x, 1 + d).Normalized();
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.qx, -q.qy, -q.qz, q.qw);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            double u = Mathf.Clamp(t, 0, 1), s = a.qx * b.qx + a.qy * b.qy + a.qz * b.qz + a.qw * b.qw < 0 ? -1 : 1;
            return new Quaternion(a.qx + (s * b.qx - a.qx) * u, a.qy + (s * b.qy - a.qy) * u, a.qz + (s * b.qz - a.qz) * u, a.qw + (s * b.qw - a.qw) * u).Normalized();
        }

        internal Quaternion Normalized()
        {
            double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
            return n < 1e-12 ? identity : new Quaternion(qx / n, qy / n, qz / n, qw / n);
        }
    }

    public struct Matrix4x4
    {
        internal Vector3 c0, c1, c2, c3;

        internal Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return c0 * p.x + c1 * p.y + c2 * p.z + c3;
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Rad2Deg = (float)(180 / Math.PI);
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Atan(float f) { return (float)Math.Atan(f); }
        internal static float Asin(float f) { return (float)Math.Asin(f); }
        internal static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2; } }
        public Vector3 min { get { return center - extents; } }
        internal Vector3 max { get { return center + extents; } }

        internal static Bounds Around(IEnumerable<Vector3> points)
        {
            Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
            foreach (Vector3 p in points)
            {
                for (int i = 0; i < 3; i++) { lo[i] = Math.Min(lo[i], p[i]); hi[i] = Math.Max(hi[i], p[i]); }
            }
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }

        // Overlap by more than a hair on every axis; touching faces do not overlap.
        internal bool Intersects(Bounds b)
        {
            Vector3 lo = min, hi = max;
            // Unity's Bounds.Intersects compares with <= and >=, so boxes that only touch count as
            // intersecting there; this stub needs more than 1e-4 of overlap on every axis.
            return Enumerable.Range(0, 3).All(i => lo[i] < b.max[i] - 1e-4f && b.min[i] < hi[i] - 1e-4f);
        }

        internal bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return Enumerable.Range(0, 3).All(i => lo[i] < p[i] && p[i] < hi[i]);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
}
