// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Engine: the scene and the player loop (lifecycle calls, coroutines, Invoke, Destroy, Instantiate,
// SendMessage). Not a Unity type: the start drives it with RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class ScriptMethods
        {
            private static readonly Dictionary<Type, ScriptMethods> s_cache = new Dictionary<Type, ScriptMethods>();

            /// <summary>
            /// Only these eight messages are looked up and called by this engine. Unity messages
            /// such as FixedUpdate or OnApplicationPause are never called here.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;

            public static ScriptMethods For(Type type)
            {
                ScriptMethods m;
                if (!s_cache.TryGetValue(type, out m))
                {
                    m = new ScriptMethods();
                    m.Awake = FindMethod(type, "Awake", 0);
                    m.OnEnable = FindMethod(type, "OnEnable", 0);
                    m.Start = FindMethod(type, "Start", 0);
                    m.Update = FindMethod(type, "Update", 0);
                    m.LateUpdate = FindMethod(type, "LateUpdate", 0);
                    m.OnGUI = FindMethod(type, "OnGUI", 0);
                    m.OnDisable = FindMethod(type, "OnDisable", 0);
                    m.OnDestroy = FindMethod(type, "OnDestroy", 0);
                    s_cache[type] = m;
                }
                return m;
            }
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeatRate;
            public bool cancelled;
        }

        private const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Camera> s_cameras = new List<Camera>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> s_messageCache = new Dictionary<string, MethodInfo>();

        // ---------------------------------------------------------------- scene

        internal static List<GameObject> Roots
        {
            get { return s_roots; }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!go.m_isAsset && !go.m_destroyed)
            {
                s_roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_roots.Remove(go);
        }

        internal static List<Camera> Cameras
        {
            get
            {
                s_cameras.RemoveAll(c => c.m_destroyed);
                return s_cameras;
            }
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (!go.m_isAsset)
            {
                Register(c);
            }
            return c;
        }

        private static void Register(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.m_methods = ScriptMethods.For(mb.GetType());
                s_behaviours.Add(mb);
            }
            Camera cam = c as Camera;
            if (cam != null)
            {
                s_cameras.Add(cam);
            }
            Animation anim = c as Animation;
            if (anim != null)
            {
                Animation.s_all.Add(anim);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            Animation anim = c as Animation;
            if (anim != null && c.m_gameObject.activeInHierarchy)
            {
                anim.OnBecameActive();
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.m_gameObject.activeInHierarchy)
            {
                mb.m_awoken = true;
                Call(mb, mb.m_methods.Awake);
                if (mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                {
                    Call(mb, mb.m_methods.OnEnable);
                }
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            List<GameObject> nodes = new List<GameObject>();
            CollectActiveSelf(go, nodes);
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.m_components.ToArray())
                {
                    Animation anim = c as Animation;
                    if (anim != null && active && node.activeInHierarchy)
                    {
                        anim.OnBecameActive();
                    }
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_destroyed)
                    {
                        continue;
                    }
                    if (active)
                    {
                        if (!node.activeInHierarchy)
                        {
                            break;
                        }
                        if (!mb.m_awoken)
                        {
                            mb.m_awoken = true;
                            Call(mb, mb.m_methods.Awake);
                        }
                        if (mb.m_enabled && !mb.m_destroyed && node.activeInHierarchy)
                        {
                            Call(mb, mb.m_methods.OnEnable);
                        }
                    }
                    else
                    {
                        StopCoroutine(mb, null, null);
                        if (mb.m_awoken && mb.m_enabled)
                        {
                            Call(mb, mb.m_methods.OnDisable);
                        }
                    }
                }
            }
        }

        private static void CollectActiveSelf(GameObject go, List<GameObject> nodes)
        {
            nodes.Add(go);
            foreach (Transform child in go.transform.m_children)
            {
                if (child.m_gameObject.m_activeSelf)
                {
                    CollectActiveSelf(child.m_gameObject, nodes);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_destroyed || !mb.m_awoken || !mb.m_gameObject.activeInHierarchy)
            {
                return;
            }
            Call(mb, mb.m_enabled ? mb.m_methods.OnEnable : mb.m_methods.OnDisable);
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                Component c = FindInTree(root, type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        private static Component FindInTree(GameObject go, Type type)
        {
            if (!go.m_activeSelf || go.m_destroyed)
            {
                return null;
            }
            Component c = go.GetComponent(type);
            if (c != null)
            {
                return c;
            }
            foreach (Transform child in go.transform.m_children)
            {
                c = FindInTree(child.m_gameObject, type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        // ---------------------------------------------------------------- calls

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(kAll))
                {
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        private static object Call(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null)
            {
                return null;
            }
            try
            {
                object result = m.Invoke(mb, null);
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(mb, routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static void SendMessage(GameObject go, string methodName, object[] args, bool broadcast)
        {
            if (!SendMessage(go, methodName, args, broadcast, true))
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>Calls methodName (with the argument, or with none) on every script of go.</summary>
        internal static bool SendMessage(GameObject go, string methodName, object[] args, bool broadcast, bool self)
        {
            bool found = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMessageMethod(mb.GetType(), methodName, args);
                if (m != null)
                {
                    found = true;
                    Call(mb, m, m.GetParameters().Length == 0 ? null : args);
                }
            }
            if (broadcast)
            {
                foreach (Transform child in go.transform.m_children.ToArray())
                {
                    if (child.m_gameObject.activeInHierarchy)
                    {
                        found |= SendMessage(child.m_gameObject, methodName, args, true, false);
                    }
                }
            }
            return found;
        }

        private static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMessageMethod(Type type, string name, object[] args)
        {
            Type argType = args != null && args.Length == 1 && args[0] != null ? args[0].GetType() : null;
            string key = type.FullName + ":" + name + ":" + (args == null ? "-" : argType == null ? "null" : argType.FullName);
            MethodInfo found;
            if (s_messageCache.TryGetValue(key, out found))
            {
                return found;
            }
            MethodInfo one = null;
            MethodInfo none = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(kAll))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null)
                    {
                        none = m;
                    }
                    else if (ps.Length == 1 && args != null && one == null &&
                             (argType == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        one = m;
                    }
                }
            }
            found = one ?? none;
            s_messageCache[key] = found;
            return found;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!mb.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = mb;
            co.m_routine = routine;
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour mb, Coroutine co, IEnumerator routine)
        {
            foreach (Coroutine c in s_coroutines)
            {
                if (c.m_owner == (object)mb && (co == null || c == co) && (routine == null || c.m_routine == routine))
                {
                    c.m_done = true;
                }
            }
        }

        private static void Step(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_done = true;
                    return;
                }
                if (co.m_done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0)
                    {
                        co.m_done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                // Everything else (null, a number, WWW, AssetBundleRequest) resumes next frame.
                co.m_waitFor = y as Coroutine;
                co.m_resumeFrame = Time.s_frameCount + 1;
                return;
            }
        }

        private static void RunCoroutines()
        {
            int count = s_coroutines.Count;
            for (int i = 0; i < count; ++i)
            {
                Coroutine co = s_coroutines[i];
                if (co.m_done)
                {
                    continue;
                }
                if (co.m_owner.m_destroyed)
                {
                    co.m_done = true;
                    continue;
                }
                if (co.m_waitFor != null ? !co.m_waitFor.m_done : Time.s_frameCount < co.m_resumeFrame)
                {
                    continue;
                }
                co.m_waitFor = null;
                Step(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---------------------------------------------------------------- Invoke

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeatRate)
        {
            InvokeEntry e = new InvokeEntry();
            e.target = mb;
            e.method = method;
            // Time.s_time moves in fixed 1/30 s steps, so delays resolve on frame boundaries. For
            // example, Invoke with 0.05 s at time T is skipped in this frame's RunInvokes (T <
            // T+0.05) and at T+0.033 next frame. It fires on the second frame after, at T+0.067.
            e.time = Time.s_time + time;
            e.repeatRate = repeatRate;
            s_invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_invokes)
            {
                if (e.target == (object)mb && (method == null || e.method == method))
                {
                    e.cancelled = true;
                }
            }
        }

        private static void RunInvokes()
        {
            int count = s_invokes.Count;
            for (int i = 0; i < count; ++i)
            {
                InvokeEntry e = s_invokes[i];
                if (e.cancelled || e.target.m_destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.s_time < e.time)
                {
                    continue;
                }
                if (e.repeatRate > 0f)
                {
                    e.time += e.repeatRate;
                }
                else
                {
                    e.cancelled = true;
                }
                MethodInfo m = FindMethod(e.target.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                    e.cancelled = true;
                    continue;
                }
                Call(e.target, m, null);
            }
            s_invokes.RemoveAll(x => x.cancelled);
        }

        // ---------------------------------------------------------------- frame

        /// <summary>Runs one frame of the player loop.</summary>
        internal static void RunFrame()
        {
            // One call runs one 1/30 s frame: pending Start calls, Update, due Invokes,
            // coroutines, LateUpdate, OnGUI, animations, and then destroys whose time has come.
            // There is no physics step or FixedUpdate here, as Unity's loop has.
            Time.BeginFrame();
            Input.BeginFrame();

            MonoBehaviour[] scripts = s_behaviours.ToArray();
            for (int i = 0; i < scripts.Length; ++i)
            {
                MonoBehaviour mb = scripts[i];
                if (!mb.m_started && mb.m_awoken && mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                {
                    mb.m_started = true;
                    Call(mb, mb.m_methods.Start);
                }
            }
            RunPhase(scripts, 0);
            RunInvokes();
            RunCoroutines();
            RunPhase(scripts, 1);
            RunPhase(scripts, 2);
            Animation.AdvanceAll();
            ProcessDestroys();
        }

        private static void RunPhase(MonoBehaviour[] scripts, int phase)
        {
            for (int i = 0; i < scripts.Length; ++i)
            {
                MonoBehaviour mb = scripts[i];
                // OnGUI runs once per frame here, while Unity calls it at least once per GUI
                // event, such as layout and repaint.
                MethodInfo m = phase == 0 ? mb.m_methods.Update : phase == 1 ? mb.m_methods.LateUpdate : mb.m_methods.OnGUI;
                if (m != null && mb.m_started && mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                {
                    Call(mb, m);
                }
            }
        }

        // ---------------------------------------------------------------- Destroy

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null)
            {
                return;
            }
            s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, t <= 0f ? float.NegativeInfinity : Time.s_time + t));
        }

        private static void ProcessDestroys()
        {
            if (s_pendingDestroy.Count == 0)
            {
                return;
            }
            KeyValuePair<Object, float>[] pending = s_pendingDestroy.ToArray();
            s_pendingDestroy.RemoveAll(p => p.Value <= Time.s_time);
            foreach (KeyValuePair<Object, float> p in pending)
            {
                if (p.Value <= Time.s_time)
                {
                    DestroyImmediate(p.Key);
                }
            }
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }

        internal static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null && go.m_isAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (go != null)
            {
                bool active = go.activeInHierarchy;
                Transform t = go.transform;
                if (t.m_parent != null)
                {
                    t.m_parent.m_children.Remove(t);
                }
                else
                {
                    RemoveRoot(go);
                }
                DestroyTree(go, active);
                t.m_parent = null;
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    return;
                }
                DestroyComponent(comp, comp.m_gameObject.activeInHierarchy);
                comp.m_gameObject.m_components.Remove(comp);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go, bool active)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                DestroyComponent(c, active);
            }
            go.m_destroyed = true;
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                DestroyTree(child.m_gameObject, active && child.m_gameObject.m_activeSelf);
            }
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.m_destroyed)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (active && mb.m_awoken && mb.m_enabled)
                {
                    Call(mb, mb.m_methods.OnDisable);
                }
                if (mb.m_awoken)
                {
                    Call(mb, mb.m_methods.OnDestroy);
                }
            }
            c.m_destroyed = true;
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Instantiate(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (srcGo == null)
            {
                srcGo = srcComp.m_gameObject;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> nodes = new List<GameObject>();
            GameObject clone = CloneNode(srcGo, map, nodes);
            clone.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform))
                {
                    Serialization.CopyFields(from, (Component)pair.Value, map);
                }
            }

            foreach (GameObject node in nodes)
            {
                node.m_isAsset = false;
                foreach (Component c in node.m_components)
                {
                    Register(c);
                }
            }
            if (parent != null)
            {
                clone.transform.m_parent = parent;
                parent.m_children.Add(clone.transform);
            }
            else
            {
                AddRoot(clone);
            }
            if (place)
            {
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            if (clone.activeInHierarchy)
            {
                HierarchyActiveChanged(clone, true);
            }
            return srcComp != null ? map[srcComp] : clone;
        }

        private static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map, List<GameObject> nodes)
        {
            GameObject dst = new GameObject(src.name, true);
            nodes.Add(dst);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_activeSelf = src.m_activeSelf;
            Transform st = src.transform;
            Transform dt = dst.transform;
            dt.m_localPosition = st.m_localPosition;
            dt.m_localRotation = st.m_localRotation;
            dt.m_localScale = st.m_localScale;
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = dst;
                dst.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
            {
                if (child.m_gameObject.m_destroyed)
                {
                    continue;
                }
                GameObject childCopy = CloneNode(child.m_gameObject, map, nodes);
                childCopy.transform.m_parent = dt;
                dt.m_children.Add(childCopy.transform);
            }
            return dst;
        }
    }
}
