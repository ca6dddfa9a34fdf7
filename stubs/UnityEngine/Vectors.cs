// Stand-in for the Unity engine's Vector2, Vector3, Vector4 and Quaternion, with the operators the
// game uses. Quaternions turn about z only; Euler angles are read in 0..360, exact at quarter turns.
using System;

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

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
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

        public static Vector4 operator -(Vector4 a, Vector4 b) => new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##}, {w:0.##})";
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

        public Quaternion normalized
        {
            get
            {
                var length = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
                return new Quaternion(x / length, y / length, z / length, w / length);
            }
        }

        /// <summary>
        /// This stub ignores the x and y arguments, while Unity's Quaternion.Euler rotates about
        /// all three axes.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            var half = z * Math.PI / 360;
            return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
        }

        internal float ZAngle()
        {
            var degrees = Math.Round(Math.Atan2(z, w) * 360 / Math.PI, 3);
            return (float)((degrees % 360 + 360) % 360);
        }
    }
}
