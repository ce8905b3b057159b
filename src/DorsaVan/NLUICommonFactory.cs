/*
 * Builds NL* UI element wrappers around GameObjects, either given directly or looked up by name
 * through a PathCacheFindding. For the common element types, the typed Create* methods log an
 * error on a null finder or object and hand back one shared static wrapper around null;
 * CreateProgressBar returns null instead. The generic Create<T> builds any NLUIElementBase subtype
 * by reflection and can bind a click handler. Spawn builds lists of such elements, reusing pooled
 * ones before cloning a template.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace DorsaVan
{
    public class NLUICommonFactory : Singleton<NLUICommonFactory>
    {
        /// <summary>
        /// Each fallback is one object returned for every failed call of its type, so all callers
        /// that hit an error receive the same instance.
        /// </summary>
        static NLButton sDefaultButton = new NLButtonImpl(null);
        static NLLabel sDefaultLab = new NLLabelImpl(null);
        static NLSprite sDefaultSprite = new NLSpriteImpl(null);
        static NLTexture sDefaultTexture = new NLTextureImpl(null);
        static NLWidget sDefaultWidget = new NLWidgetImpl(null);
        static NLInput sDefaultInput = new NLInputImpl(null);
        static NLToggle sDefaultToggle = new NLToggleImpl(null);

        /// <summary>
        /// Whatever the finder returns, null included, goes through the GameObject overload's own
        /// null check.
        /// </summary>
        public NLButton CreateButton(PathCacheFindding findding, string name)
        {
            if (findding != null)
            {
                return CreateButton(findding.GetFromPathCache(name));
            }
            else
            {
                Debug.LogError(string.Format("Create Button Error {0}\n", name));
                return sDefaultButton;
            }
        }

        public NLButton CreateButton(GameObject go)
        {
            if (go != null)
                return new NLButtonImpl(go);
            else
            {
                Debug.LogError(string.Format("Create Button Error\n"));
                return sDefaultButton;
            }
        }

        public NLLabel CreateLabel(PathCacheFindding findding, string name)
        {
            if (findding != null)
            {
                return CreateLabel(findding.GetFromPathCache(name));
            }
            else
            {
                Debug.LogError(string.Format("Create Label Error {0}\n", name));
                return sDefaultLab;
            }
        }

        public NLLabel CreateLabel(GameObject go)
        {
            if (go != null)
                return new NLLabelImpl(go);
            else
            {
                Debug.LogError(string.Format("Create Label Error\n"));
                return sDefaultLab;
            }
        }

        public NLSprite CreateSprite(PathCacheFindding findding, string name)
        {
            if (findding != null)
            {
                return CreateSprite(findding.GetFromPathCache(name));
            }
            else
            {
                Debug.LogError(string.Format("Create Sprite Error {0}\n", name));
                return sDefaultSprite;
            }
        }

        public NLSprite CreateSprite(GameObject go)
        {
            if (go != null)
                return new NLSpriteImpl(go);
            else
            {
                Debug.LogError(string.Format("Create Sprite Error\n"));
                return sDefaultSprite;
            }
        }

        public NLTexture CreateTexture(PathCacheFindding findding, string name)
        {
            if (findding != null)
            {
                return CreateTexture(findding.GetFromPathCache(name));
            }
            else
            {
                Debug.LogError(string.Format("Create Texture Error\n"));
                return sDefaultTexture;
            }
        }

        public NLTexture CreateTexture(GameObject go)
        {
            if (go != null)
                return new NLTextureImpl(go);
            else
            {
                Debug.LogError(string.Format("Create Texture Error\n"));
                return sDefaultTexture;
            }
        }

        public NLWidget CreateWidget(PathCacheFindding findding, string name)
        {
            if (findding != null)
            {
                return CreateWidget(findding.GetFromPathCache(name));
            }
            else
            {
                Debug.LogError(string.Format("Create NLWidget Error\n"));
                return sDefaultWidget;
            }
        }

        public NLWidget CreateWidget(GameObject go)
        {
            if (go != null)
                return new NLWidgetImpl(go);
            else
            {
                Debug.LogError(string.Format("Create NLWidget Error\n"));
                return sDefaultWidget;
            }
        }

        public NLInput CreateInput(PathCacheFindding findding, string name)
        {
            if (findding != null)
            {
                return CreateInput(findding.GetFromPathCache(name));
            }
            else
            {
                Debug.LogError(string.Format("Create NLWidget Error\n"));
                return sDefaultInput;
            }
        }

        public NLInput CreateInput(GameObject go)
        {
            if (go != null)
                return new NLInputImpl(go);
            else
            {
                Debug.LogError(string.Format("Create NLInput Error\n"));
                return sDefaultInput;
            }
        }

        public NLToggle CreateToggle(PathCacheFindding findding, string name)
        {
            if (findding != null)
            {
                return CreateToggle(findding.GetFromPathCache(name));
            }
            else
            {
                Debug.LogError(string.Format("Create NLToggle Error\n"));
                return sDefaultToggle;
            }
        }

        public NLToggle CreateToggle(GameObject go)
        {
            if (go != null)
                return new NLToggleImpl(go);
            else
            {
                Debug.LogError(string.Format("Create NLToggle Error\n"));
                return sDefaultToggle;
            }
        }

        /// <summary>
        /// Unlike the other factories, a null object here yields null rather than a shared
        /// fallback, so callers must check the result.
        /// </summary>
        public NLProgressBar CreateProgressBar(GameObject go)
        {
            if (go != null)
                return new NLProgressBarImpl(go);
            else
            {
                Debug.LogError(string.Format("Create ProgressBar Error\n"));
                return null;
            }
        }

        /// <summary>
        /// Resolves name through finder and defers to the GameObject overload below.
        /// </summary>
        public T Create<T>(PathCacheFindding finder, string name, UIEventListener.VoidDelegate OnClick = null) where T :NLUIElementBase
        {
            return Create<T>(finder.GetFromPathCache(name), OnClick);
        }

        public T Create<T>(GameObject go, UIEventListener.VoidDelegate OnClick = null) where T : NLUIElementBase
        {
            // Reflection calls a constructor of T that takes the GameObject, such as
            // NLUIElementBase(GameObject). If T has no matching public constructor, the call
            // throws instead of returning null.
            T element = Activator.CreateInstance(typeof(T), go) as T;

            // The click handler is attached to go itself, and only when an element was built and a
            // handler was given.
            if (element != null && OnClick != null)
            {
                NLEventBind.BindClickEvent(go, OnClick);
            }

            return element;
        }

        /// <summary>
        /// Called once per spawned element with its position in the returned list, so the caller
        /// can fill in data.
        /// </summary>
        public delegate void SpawnHandle(NLUIElementBase element, int index);

        /// <summary>
        /// pool is consumed: items are taken from its end and removed, so the caller's list
        /// shrinks. The result always holds count elements, and a count of zero or less gives an
        /// empty list.
        /// </summary>
        public List<T> Spawn<T>(GameObject go, int count, SpawnHandle handle, UIEventListener.VoidDelegate OnClick = null, List<T> pool = null) where T : NLUIElementBase
        {
            List<T> list = new List<T>();

            for (int i = 0; i < count; i++)
            {
                T element = null;
                // Pooled elements are used as they are: no clone, no click binding and no path
                // suffix.
                if (pool != null && pool.Count > 0)
                {
                    element = pool[pool.Count - 1];
                    pool.RemoveAt(pool.Count - 1);
                }
                else
                {
                    GameObject clone = Utility.Clone(go);
                    element = Create<T>(clone, OnClick);

                    //处理标记
                    ComponentBinding bind = clone.GetComponent<ComponentBinding>();
                    if (bind != null)
                    {
                        // The suffix uses the loop index, so a template path 'Item' gives
                        // 'Item_0', 'Item_1' and so on. If the pool covered indices 0 and 1, the
                        // first clone becomes 'Item_2'.
                        bind.path += "_" + i;
                    }
                }

                list.Add(element);
                handle(element, i);
            }

            return list;
        }
    }
}
