// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// GameObject: a named node of the scene holding components; the first is always its Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        // An asset (a prefab loaded from a bundle) is not in the scene: it never comes alive.
        internal bool m_isAsset;
        private string m_goName;
        private Transform m_transform;

        /// <summary>
        /// Here tag is a plain field, so it stores any string; in Unity, tag is a property whose
        /// setter throws if the tag is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Here layer is a plain field that accepts any int; in Unity, the layer setter only
        /// accepts values 0 through 31 and reports an error otherwise.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            m_goName = name;
            m_isAsset = isAsset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!isAsset)
            {
                Engine.AddRoot(this);
            }
        }

        internal override string GetName()
        {
            return m_goName;
        }

        internal override void SetName(string value)
        {
            m_goName = value;
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_isAsset || !m_activeSelf || m_destroyed)
                {
                    return false;
                }
                Transform p = m_transform.m_parent;
                return p == null || p.m_gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                Engine.HierarchyActiveChanged(this, now);
            }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < m_components.Count; ++i)
            {
                Component c = m_components[i];
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> result = new List<T>();
            for (int i = 0; i < m_components.Count; ++i)
            {
                T c = m_components[i] as T;
                if (c != null && !m_components[i].m_destroyed)
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive) where T : class
        {
            List<T> result = new List<T>();
            Collect(this, result, includeInactive, true);
            return result.Count > 0 ? result[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> result = new List<T>();
            Collect(this, result, includeInactive, false);
            return result.ToArray();
        }

        public T[] GetComponentsInParent<T>() where T : class
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive) where T : class
        {
            List<T> result = new List<T>();
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                GameObject go = t.m_gameObject;
                if (!includeInactive && !go.activeInHierarchy && !go.m_isAsset)
                {
                    continue;
                }
                result.AddRange(go.GetComponents<T>());
            }
            return result.ToArray();
        }

        private static bool Collect<T>(GameObject go, List<T> result, bool includeInactive, bool firstOnly) where T : class
        {
            if (!includeInactive && !go.m_activeSelf)
            {
                return false;
            }
            foreach (T c in go.GetComponents<T>())
            {
                result.Add(c);
                if (firstOnly)
                {
                    return true;
                }
            }
            List<Transform> children = go.m_transform.m_children;
            for (int i = 0; i < children.Count; ++i)
            {
                if (Collect(children[i].m_gameObject, result, includeInactive, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type a RequireComponent names (m_Type0) is added here; Unity's
                // RequireComponent can name up to three types and adds each one that is missing.
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            Component c = Engine.CreateComponent(this, componentType);
            Engine.ComponentAdded(c);
            return c;
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, new object[] { value }, false);
        }
    }
}
