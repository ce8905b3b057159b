// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Object: the base of every engine object; compares equal to null once destroyed.

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId = 1;

        internal int m_instanceId = s_nextId++;
        internal bool m_destroyed;
        private string m_name = string.Empty;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_name;
        }

        internal virtual void SetName(string value)
        {
            m_name = value;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null)
            {
                return false;
            }
            return Compare(this, o);
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }

        private static bool Compare(Object x, Object y)
        {
            bool xNull = (object)x == null;
            bool yNull = (object)y == null;
            if (xNull && yNull)
            {
                return true;
            }
            if (yNull)
            {
                return x.m_destroyed;
            }
            if (xNull)
            {
                return y.m_destroyed;
            }
            return x.m_instanceId == y.m_instanceId;
        }

        public static bool operator ==(Object x, Object y)
        {
            return Compare(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !Compare(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !Compare(exists, null);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Engine.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // There is a single scene here and it is never unloaded: nothing to do.
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, null, true, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)Engine.FindObjectOfType(typeof(T));
        }

        /// <summary>A plain (non-scene) Object copy: the fields are copied as they are.</summary>
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_instanceId = s_nextId++;
            copy.m_destroyed = false;
            return copy;
        }
    }
}
