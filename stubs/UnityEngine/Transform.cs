// Stand-in for Unity's Transform and RectTransform: the parent/child hierarchy and its maths.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return p == null ? lp : p.TransformPoint(lp); }
            set { lp = p == null ? value : p.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// lossyScale in this stub multiplies the scales axis by axis and ignores rotation; Unity
        /// derives it from the whole matrix, so the two differ under a rotated parent with
        /// non-uniform scale.
        /// </summary>
        public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent { get { return p; } set { SetParent(value); } }
        public Transform root { get { return p == null ? this : p.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// A root gives 0 here, and SetSiblingIndex on a root returns without moving it; Unity
        /// gives a root its place among the scene's root objects and lets it be reordered there.
        /// </summary>
        public int GetSiblingIndex() { return p == null ? 0 : p.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (p == null) return;
            p.children.Remove(this);
            p.children.Insert(Mathf.Clamp(index, 0, p.children.Count), this);
        }
        /// <summary>By index, as Unity's: a child taken out meanwhile shifts the rest down one.</summary>
        public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == p) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            GameObject oldRoot = root.go;
            p?.children.Remove(this);
            p = parent;
            if (p != null) p.children.Add(this);
            else go.scene = oldRoot.scene;
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p == null ? ws : Vector3.Divide(ws, p.lossyScale);
            }
            Engine.SyncTree(go);
        }

        /// <summary>The child at that path ("A/B"), active or not.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 v = lr * Vector3.Scale(ls, position) + lp;
            return p == null ? v : p.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 v = p == null ? position : p.InverseTransformPoint(position);
            return Vector3.Divide(Quaternion.Inverse(lr) * (v - lp), ls);
        }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

        public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
        public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        // AddComponent<RectTransform>() on a plain object: the RectTransform takes the Transform's place.
        internal RectTransform MakeRect()
        {
            var r = new RectTransform { lp = lp, lr = lr, ls = ls, p = p };
            if (p != null) p.children[p.children.IndexOf(this)] = r;
            foreach (var c in children) { c.p = r; r.children.Add(c); }
            go.components[go.components.IndexOf(this)] = r;
            Engine.components.Remove(this);
            r.go = go;
            go.tr = r;
            Engine.components.Add(r);
            destroyed = true;
            return r;
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Both values are only stored in this stub; in Unity, setting anchoredPosition moves the
        /// transform's local position.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
}
