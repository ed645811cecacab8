// Part of the stand-in for the Unity engine: the transform hierarchy of local position, rotation and scale.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform p;
        Quaternion lr = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value.Normalized(); }
        }

        public Transform parent
        {
            get { return p; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return p == null ? localPosition : p.TransformPoint(localPosition); }
            set { localPosition = p == null ? value : p.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        Vector3 lossyScale { get { return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }

        public void SetParent(Transform parent)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            p?.children.Remove(this);
            p = parent;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
        }

        internal Vector3 TransformPoint(Vector3 v)
        {
            Vector3 local = localPosition + lr * Vector3.Scale(localScale, v);
            return p == null ? local : p.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 l = Quaternion.Inverse(lr) * ((p == null ? v : p.InverseTransformPoint(v)) - localPosition);
            return new Vector3(l.x / localScale.x, l.y / localScale.y, l.z / localScale.z);
        }

        public void LookAt(Vector3 target)
        {
            Vector3 d = (target - position).normalized;
            rotation = Quaternion.Euler(-Mathf.Asin(d.y) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Vector3 o = TransformPoint(Vector3.zero);
                return new Matrix4x4 { c0 = TransformPoint(Vector3.right) - o, c1 = TransformPoint(Vector3.up) - o, c2 = TransformPoint(Vector3.forward) - o, c3 = o };
            }
        }

        internal IEnumerable<Transform> Tree()
        {
            return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
        }

        internal void Adopt(Transform old)
        {
            localPosition = old.localPosition;
            lr = old.lr;
            localScale = old.localScale;
            p = old.p;
            if (p != null) { p.children[p.children.IndexOf(old)] = this; }
            children = old.children;
            children.ForEach(c => c.p = this);
        }
    }

    public class RectTransform : Transform { }
}
