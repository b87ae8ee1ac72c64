// Stand-in for Unity's vector, rotation and Mathf maths (left-handed: x right, y up, z forward; degrees).
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal N.Vector3 Numeric => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        /// <summary>
        /// Prints up to two decimals with trailing zeros dropped, e.g. (300, 0, -20), where Unity
        /// pads to a fixed number of decimals.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        private N.Quaternion q;
        private const float Rad = MathF.PI / 180;

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad) };

        internal static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Numeric), angle * Rad) };

        // Turns forward to the direction with no roll.
        internal static Quaternion LookRotation(Vector3 d) =>
            Euler(-MathF.Asin(Math.Clamp(d.y / d.Numeric.Length(), -1, 1)) / Rad, MathF.Atan2(d.x, d.z) / Rad, 0);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
        public static Vector3 operator *(Quaternion a, Vector3 v) => Vector3.From(N.Vector3.Transform(v.Numeric, a.q));

        // Degrees in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                var f = this * Vector3.forward;
                var r = this * new Vector3(1, 0, 0);
                var u = this * Vector3.up;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)),
                    Degrees(MathF.Atan2(r.y, u.y)));
            }
        }

        private static float Degrees(float radians)
        {
            return (MathF.Round(radians / Rad, 4) % 360 + 360) % 360;
        }

        /// <summary>
        /// Prints the Euler angles in degrees, where Unity prints the four components.
        /// </summary>
        public override string ToString() => eulerAngles.ToString();
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t)
        {
            var delta = ((b - a) % 360 + 360) % 360;
            if (delta > 180) delta -= 360;
            return a + delta * Math.Clamp(t, 0, 1);
        }
    }
}
