/*
 * Base wrapper that holds one root GameObject and offers helpers over it: activation, component
 * lookup on the root or on a named child, and NGUI click and press binding. The root is fixed at
 * construction and may be null. In that case most helpers do nothing or return null or default
 * instead of throwing.
 */
using UnityEngine;

namespace DorsaVan
{
    /// <summary>
    /// 通常作为类的成员变量使用，然后在类构造函数中
    /// 通过GetComponent来绑定该对象.
    /// </summary>    
    public class NLUIElementBase : NLUIElement
    {
        protected GameObject mGoRoot;

        public NLUIElementBase()
        {
            InitRoot(null);
        }

        public NLUIElementBase(GameObject go)
        {
            InitRoot(go);
        }

        public GameObject GetObject()
        {
            return mGoRoot;
        }

        void InitRoot(GameObject go)
        {
            mGoRoot = go;
        }

        public void SetActive(bool active)
        {
            if (mGoRoot != null)
                NGUITools.SetActive(mGoRoot, active);
        }

        public bool IsActive()
        {
            // activeSelf reports only this object's own flag, so it can be true while a hidden
            // parent keeps the object out of view.
            if (mGoRoot != null)
                return mGoRoot.activeSelf;
            else
                return false;
        }

        public T Find<T>() where T: Component
        {
            if (mGoRoot != null)
                return mGoRoot.GetComponent<T>();
            else
                return default(T);
        }

        public T FindChild<T>(string name) where T : Component
        {
            if (mGoRoot != null)
                return FindChild<T>(mGoRoot, name);
            else
                return default(T);
        }

        public T FindChild<T>(GameObject go, string name)  where T : Component
        {
            if (go != null)
            {
                // Transform.Find looks only below go and accepts slash-separated paths like
                // 'Panel/Icon'. Given a bare name, it matches only a direct child, not deeper
                // nodes.
                Transform tran = go.transform.Find(name);
                if (tran != null)
                {
                    return tran.GetComponent<T>();
                }
            }
            return default(T);
        }

        public GameObject FindChild(string name)
        {
            return FindChild(mGoRoot,name);
        }

        public GameObject FindChild(GameObject go, string name)
        {
            if (go != null)
            {
                Transform tran = go.transform.Find(name);
                if (tran != null)
                {
                    return tran.gameObject;
                }
            }
            return null;
        }

        public void BindClickEvent(UIEventListener.VoidDelegate onClick)
        {
            // Assigning replaces any handler already on the listener, so the last bind wins. A
            // null handler is ignored rather than clearing the existing one.
            if (mGoRoot != null && onClick != null)
                UIEventListener.Get(mGoRoot).onClick = onClick;
        }

        public void BindPressEvent(UIEventListener.BoolDelegate onPress)
        {
            if (mGoRoot != null && onPress != null)
                UIEventListener.Get(mGoRoot).onPress = onPress;
        }

        public virtual void Dispose(bool destoryGo = false)
        {
            // The object is hidden first. With destoryGo it is also destroyed, which Unity carries
            // out at the end of the frame.
            mGoRoot.SetActive(false);
            if (destoryGo)
                GameObject.Destroy(mGoRoot);
        }
    }
}
