// Stand-in for Unity's Transform and RectTransform: the hierarchy, local and world placement (no
// scale), paths, LookAt.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (m_parent != null) m_parent.m_children.Remove(this);
            List<Component> before = gameObject.HierarchyComponents().Where(c => c.IsLive).ToList();
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (gameObject.activeInHierarchy) Engine.WakeAll(gameObject.HierarchyComponents());
            else foreach (Component c in before) c.Deactivated();
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }

        /// <summary>
        /// Parent placement combines without any scale, while Unity also applies each parent's
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
            set { localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.m_children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 point)
        {
            if (point != position) rotation = Quaternion.LookRotation(point - position, Vector3.up);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition;

        /// <summary>
        /// Size comes from sizeDelta alone, while in Unity stretched anchors also change the rect.
        /// </summary>
        public Rect rect { get { return new Rect(sizeDelta.x, sizeDelta.y); } }
    }
}
