// Stand-in for Unity's Transform and vector math. Children keep world positions: there are no
// local transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0f, 0f, 1f);
        public Vector3 right = new Vector3(1f, 0f, 0f);
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return this.parentTransform; } }
        public int childCount { get { return this.children.Count; } }

        public void SetParent(Transform _parent)
        {
            if (this.parentTransform != null)
                this.parentTransform.children.Remove(this);
            this.parentTransform = _parent;
            if (_parent != null)
                _parent.children.Add(this);
        }

        /// <summary>
        /// Rotates the position and both directions by _angle degrees about the axis through
        /// _point. As in Unity, a positive angle about +x turns +y toward +z.
        /// </summary>
        public void RotateAround(Vector3 _point, Vector3 _axis, float _angle)
        {
            Vector3 axis = _axis.normalized;
            float radians = _angle * Mathf.Deg2Rad;
            this.position = _point + Rotate(this.position - _point, axis, radians);
            this.forward = Rotate(this.forward, axis, radians);
            this.right = Rotate(this.right, axis, radians);
        }

        private static Vector3 Rotate(Vector3 _vector, Vector3 _axis, float _radians)
        {
            float cos = Mathf.Cos(_radians);
            return _vector * cos + Vector3.Cross(_axis, _vector) * Mathf.Sin(_radians) + _axis * (Vector3.Dot(_axis, _vector) * (1f - cos));
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            this.x = _x;
            this.y = _y;
            this.z = _z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public float magnitude { get { return Mathf.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { return this * (1f / this.magnitude); } }

        public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
        public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
        public static Vector3 operator *(float _d, Vector3 _a) { return _a * _d; }

        public static float Dot(Vector3 _a, Vector3 _b)
        {
            return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z;
        }

        public static Vector3 Cross(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
        }

        public static float Distance(Vector3 _a, Vector3 _b)
        {
            return (_a - _b).magnitude;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            this.x = _x;
            this.y = _y;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Sin(float _f) { return (float)Math.Sin(_f); }
        public static float Cos(float _f) { return (float)Math.Cos(_f); }
        public static float Sqrt(float _f) { return (float)Math.Sqrt(_f); }
        public static float Min(float _a, float _b) { return Math.Min(_a, _b); }

        /// <summary>
        /// As in Unity, _t is clamped to [0, 1].
        /// </summary>
        public static float Lerp(float _a, float _b, float _t)
        {
            return _a + (_b - _a) * Math.Clamp(_t, 0f, 1f);
        }
    }
}
