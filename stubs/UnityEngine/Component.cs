// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Component, Behaviour and Transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        internal override string GetName()
        {
            return m_gameObject != null ? m_gameObject.name : string.Empty;
        }

        internal override void SetName(string value)
        {
            if (m_gameObject != null)
            {
                m_gameObject.name = value;
            }
        }

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public Collider collider
        {
            get { return m_gameObject.GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return m_gameObject.GetComponent<Renderer>(); }
        }

        public Camera camera
        {
            get { return m_gameObject.GetComponent<Camera>(); }
        }

        public Animation animation
        {
            get { return m_gameObject.GetComponent<Animation>(); }
        }

        public T GetComponent<T>() where T : class
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : class
        {
            return m_gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive) where T : class
        {
            return m_gameObject.GetComponentsInParent<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        internal bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject.activeInHierarchy; }
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, position);
            return m_parent == null ? p : m_parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = m_parent == null ? position : m_parent.InverseTransformPoint(position);
            p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(dir, Vector3.up);
            }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// Internal here, whereas Unity's SetParent(Transform, bool) is public. Game code can reach
        /// it only through the parent setter, which, like Unity's, passes true and so keeps the
        /// world position, rotation and scale.
        /// </summary>
        internal void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_parent)
            {
                return;
            }
            for (Transform p = parent; p != null; p = p.m_parent)
            {
                if (p == this)
                {
                    Debug.LogError("Cannot set the parent of " + name + " to one of its own children");
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = m_gameObject.activeInHierarchy;

            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            else
            {
                Engine.RemoveRoot(m_gameObject);
            }
            m_parent = parent;
            if (parent != null)
            {
                parent.m_children.Add(this);
            }
            else
            {
                Engine.AddRoot(m_gameObject);
            }

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }

            bool nowActive = m_gameObject.activeInHierarchy;
            if (wasActive != nowActive)
            {
                Engine.HierarchyActiveChanged(m_gameObject, nowActive);
            }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                for (int i = 0; i < t.m_children.Count; ++i)
                {
                    if (t.m_children[i].name == part)
                    {
                        found = t.m_children[i];
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }
    }
}
