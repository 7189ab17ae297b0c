//Stand-in for the Unity engine: vectors, rotations and shapes, handing on to System.Numerics
using System;
using System.Linq;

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

        internal Vector3(System.Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal System.Numerics.Vector3 N => new System.Numerics.Vector3(x, y, z);

        internal float this[int axis]
        {
            get => axis == 0 ? x : axis == 1 ? y : z;
            set => this = new Vector3(axis == 0 ? value : x, axis == 1 ? value : y, axis == 2 ? value : z);
        }

        public static Vector3 down => new Vector3(0, -1, 0);
        public Vector3 normalized => N == System.Numerics.Vector3.Zero ? this : new Vector3(System.Numerics.Vector3.Normalize(N));

        public static float Distance(Vector3 a, Vector3 b)
        {
            return System.Numerics.Vector3.Distance(a.N, b.N);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(System.Numerics.Vector3.Lerp(a.N, b.N, Math.Clamp(t, 0, 1)));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public struct Quaternion
    {
        internal System.Numerics.Quaternion q;

        internal Quaternion(System.Numerics.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(System.Numerics.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        }

        internal Vector3 Rotate(Vector3 v)
        {
            return new Vector3(System.Numerics.Vector3.Transform(v.N, q));
        }
    }

    public static class Mathf
    {
        //The turn from current to target the short way round, from -180 to 180 degrees
        public static float DeltaAngle(float current, float target)
        {
            float delta = ((target - current) % 360 + 360) % 360;
            return delta > 180 ? delta - 360 : delta;
        }
    }

    /// <summary>
    /// A record struct prints as Rect { x = 0, y = 0, width = 1, height = 1 }, unlike Unity's Rect,
    /// which prints (x:0.00, y:0.00, width:1.00, height:1.00).
    /// </summary>
    public record struct Rect(float x, float y, float width, float height);

    public struct Color
    {
        /// <summary>
        /// Color has no channels here, so green is an empty default, not Unity's opaque green (0,
        /// 1, 0, 1).
        /// </summary>
        public static Color green => new Color();
    }

    //A side of a camera's view: the normal points inward
    public struct Plane
    {
        System.Numerics.Vector3 normal;
        float distance;

        internal Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = System.Numerics.Vector3.Normalize(inNormal.N);
            distance = -System.Numerics.Vector3.Dot(normal, inPoint.N);
        }

        //False when the box lies wholly on the outer side
        internal bool Holds(Bounds bounds)
        {
            return System.Numerics.Vector3.Dot(normal, bounds.center.N) + distance + System.Numerics.Vector3.Dot(System.Numerics.Vector3.Abs(normal), bounds.extents.N) >= 0;
        }
    }

    //An axis-aligned box
    public struct Bounds
    {
        /// <summary>
        /// Unity's Bounds has a public constructor and center and extents properties; here they are
        /// internal, so scripts can neither build nor read one.
        /// </summary>
        internal Vector3 center, extents;

        internal Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * .5f;
        }

        internal float Min(int axis) => center[axis] - extents[axis];
        internal float Max(int axis) => center[axis] + extents[axis];

        //Boxes that only touch do not overlap
        internal bool Overlaps(Bounds other)
        {
            Bounds self = this;
            return Enumerable.Range(0, 3).All(axis => Math.Abs(self.center[axis] - other.center[axis]) < self.extents[axis] + other.extents[axis] - 1e-4f);
        }

        internal bool Contains(Vector3 point)
        {
            Bounds self = this;
            return Enumerable.Range(0, 3).All(axis => Math.Abs(point[axis] - self.center[axis]) < self.extents[axis]);
        }

        //The distance along the ray to the box, or null where it misses
        internal float? Hit(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float a = (Min(axis) - origin[axis]) / direction[axis], b = (Max(axis) - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : null;
        }
    }
}
