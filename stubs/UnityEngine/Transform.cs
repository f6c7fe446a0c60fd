// Stand-in for Unity's Transform and RectTransform (outside code: the Unity engine): a real hierarchy with
// local and world position, rotation and scale; RectTransform lays out from its parent's rect and anchors.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent/child tree of transforms and builds world position, rotation and scale
    /// recursively from local values. RectTransform works out its rect and position from its
    /// parent's rect, anchors and pivot each time they are read.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 scale = Vector3.one;
        [System.NonSerialized] private Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();

        public virtual Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 position
        {
            get { return parentTf == null ? localPosition : parentTf.TransformPoint(localPosition); }
            set { localPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTf == null ? localRot : parentTf.rotation * localRot; }
            set { localRot = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTf == null ? scale : Vector3.Scale(parentTf.lossyScale, scale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRot * Vector3.Scale(scale, p);
            return parentTf == null ? local : parentTf.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = parentTf == null ? p : parentTf.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRot) * (local - localPosition);
            return new Vector3(Div(v.x, scale.x), Div(v.y, scale.y), Div(v.z, scale.z));
        }

        private static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

        public Transform parent
        {
            get { return parentTf; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            bool wasInScene = Engine.InScene(gameObject);

            if (parentTf != null) parentTf.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentTf = newParent;
            if (parentTf != null) parentTf.children.Add(this);
            else Engine.AddRoot(gameObject);

            if (worldPositionStays)
            {
                rotation = worldRot;
                Vector3 ps = parentTf == null ? Vector3.one : parentTf.lossyScale;
                scale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                position = worldPos;
            }
            if (wasInScene && wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
        }

        internal void AttachClone(Transform newParent)
        {
            parentTf = newParent;
            newParent.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Matches direct children by name only, so a path such as a/b finds nothing in this stub;
        /// Unity follows such paths down the hierarchy.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform t in children)
            {
                if (t.name == n) return t;
            }
            return null;
        }

        private List<Transform> Siblings()
        {
            return parentTf != null ? parentTf.children : Engine.RootTransforms();
        }

        public int GetSiblingIndex() { return Siblings().IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings();
            s.Remove(this);
            s.Insert(Mathf.Clamp(index, 0, s.Count), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public sealed class RectTransform : Transform
    {
        private Vector2 minAnchor = new Vector2(0.5f, 0.5f);
        private Vector2 maxAnchor = new Vector2(0.5f, 0.5f);
        private Vector2 anchoredPos;
        private Vector2 size = new Vector2(100, 100);
        private Vector2 pivotPoint = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get { return minAnchor; } set { minAnchor = value; } }
        public Vector2 anchorMax { get { return maxAnchor; } set { maxAnchor = value; } }
        public Vector2 sizeDelta { get { return size; } set { size = value; } }
        public Vector2 pivot { get { return pivotPoint; } set { pivotPoint = value; } }

        private Rect ParentRect()
        {
            RectTransform p = parent as RectTransform;
            return p == null ? new Rect(0, 0, 0, 0) : p.rect;
        }

        private Vector2 AnchorReference()
        {
            Rect pr = ParentRect();
            float ax = minAnchor.x + (maxAnchor.x - minAnchor.x) * pivotPoint.x;
            float ay = minAnchor.y + (maxAnchor.y - minAnchor.y) * pivotPoint.y;
            return new Vector2(pr.x + ax * pr.width, pr.y + ay * pr.height);
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 r = AnchorReference();
                return new Vector3(r.x + anchoredPos.x, r.y + anchoredPos.y, localPos.z);
            }
            set
            {
                Vector2 r = AnchorReference();
                anchoredPos = new Vector2(value.x - r.x, value.y - r.y);
                localPos = new Vector3(0, 0, value.z);
            }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect();
                float w = pr.width * (maxAnchor.x - minAnchor.x) + size.x;
                float h = pr.height * (maxAnchor.y - minAnchor.y) + size.y;
                return new Rect(-pivotPoint.x * w, -pivotPoint.y * h, w, h);
            }
        }

        public Vector2 offsetMin
        {
            get { return new Vector2(anchoredPos.x - size.x * pivotPoint.x, anchoredPos.y - size.y * pivotPoint.y); }
            set
            {
                Vector2 offset = value - offsetMin;
                size -= offset;
                anchoredPos += new Vector2(offset.x * (1 - pivotPoint.x), offset.y * (1 - pivotPoint.y));
            }
        }

        public Vector2 offsetMax
        {
            get { return new Vector2(anchoredPos.x + size.x * (1 - pivotPoint.x), anchoredPos.y + size.y * (1 - pivotPoint.y)); }
            set
            {
                Vector2 offset = value - offsetMax;
                size += offset;
                anchoredPos += new Vector2(offset.x * pivotPoint.x, offset.y * pivotPoint.y);
            }
        }

        // Bottom-left, top-left, top-right, bottom-right, in world (screen) space.
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }
    }
}
