/*
 * Loads Unity assets and asset bundles by name through a queue of load tasks. It caches results as
 * U3DAsset entries in a list whose slots are reused, and hands out pooled instances. Load and
 * MultiLoad turn a name into a url and then do one of three things: answer at once from the cache,
 * attach to a queued or running task with the same url, or queue a new task at the head or the
 * tail. Each Update call moves up to m_perRequestCount tasks into m_loadingTasks and starts a
 * coroutine on Game.context for each one. That coroutine downloads with WWW, loads the dependency
 * bundles listed in a "header" text asset, fires the task's callbacks and removes the task.
 * Dispose unloads every cached entry that cannot be reached from the root list.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ResourceCenter : Singleton<ResourceCenter>
{
    /// <summary>
    /// Name of the text asset inside a bundle that lists its dependency bundle names, separated by
    /// ';'.
    /// </summary>
    protected const string ms_header_txt = "header";
    /// <summary>
    /// Appended by the two-argument GetFileUrl, so every bundle url, root url and dependency url
    /// ends with it.
    /// </summary>
    protected const string ms_bundle_extension = ".unity3d";
    protected const string ms_image_extension = ".jpg";

    /// <summary>
    /// The type picks the coroutine: image goes to RequestAsset and all others go to
    /// RequestAssetBundle. On the bundle path it also picks the Unity type that GetUnityType passes
    /// to the bundle load.
    /// </summary>
    public enum AssetType
    {
        normal = 0,
        scene,
        audio,
        image,
        Metial,
    }

    /// <summary>
    /// A struct, so lists and each coroutine hold separate copies; only the handles and
    /// mMultiAssetLoad lists are shared references. A callback added to a listed task after it
    /// started still reaches the running coroutine, but a changed value field would not.
    /// m_loadingTasks.Remove finds the entry by comparing every field, so the list entry and the
    /// coroutine's copy must keep equal field values.
    /// </summary>
    public struct AssetLoadTask
    {
        public string url;
        public string resName;
        public AssetType assetType;
        public bool staticAsset;
        public List<Utility.ObjectDelegate> handles;

        public List<MultiAssetLoad> mMultiAssetLoad;

        /// <summary>
        /// image and scene fall to the default GameObject. RequestAssetBundle calls this only for
        /// types other than scene and Metial.
        /// </summary>
        public System.Type GetUnityType()
        {
            switch (assetType)
            {
                case AssetType.normal:
                    return typeof(GameObject);
                case AssetType.audio:
                    return typeof(AudioClip);
                case AssetType.Metial:
                    return typeof(Material);
                default:
                    return typeof(GameObject);
            }
        }

        /// <summary>
        /// Multi-loads are counted down first, even when handles is null or empty, as it is for
        /// tasks made by MultiLoad. Each non-null handle is then called once with obj, whether obj
        /// is a result, a failure's null or a scene's null. The list is cleared so a second call
        /// fires nothing.
        /// </summary>
        public void OnLoaded(Object obj)
        {
            if (mMultiAssetLoad != null)
            {
                for (int i = 0; i < mMultiAssetLoad.Count; ++i)
                {
                    mMultiAssetLoad[i].OnLoad(obj);
                }
            }

            if (handles == null)
            {
                return;
            }
            if (obj == null && assetType != AssetType.scene)
            {
                if (obj == null)
                {
                    for (int i = 0; i < handles.Count; ++i)
                    {
                        var tmp = handles[i];
                        if (tmp != null)
                            tmp(obj);
                    }

                    handles.Clear();
                }
                return;
            }

            if (handles.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < handles.Count; ++i)
            {
                var tmp = handles[i];
                if (tmp != null)
                    tmp(obj);
            }

            handles.Clear();
        }
    }

    /// <summary>
    /// Kept from the latest scene load until ReleaseSceneBundle; this bundle is never put in the
    /// cache.
    /// </summary>
    private AssetBundle m_loading_scene_bundle = null;

    /// <summary>
    /// When true, bundle assets are read with Load instead of LoadAsync, so the coroutine does not
    /// wait a frame on that step; it can only be set through UseLoadSync.
    /// </summary>
    private bool bLoadSync = false;
    /// <summary>
    /// Holds urls, not names, because Dispose matches them through FindAsset, which compares urls.
    /// </summary>
    private List<string> mRootList = new List<string>();
    /// <summary>
    /// The slot number is U3DAsset.Index. A freed slot is set to null and its number is pushed on
    /// m_assetIndex, so live indices never shift and mSubDependence entries stay valid.
    /// </summary>
    private List<U3DAsset> m_assets = new List<U3DAsset>();
    Stack<int> m_assetIndex = new Stack<int>();
    /// <summary>
    /// Tasks that are queued but not started; tasks inserted at the head start first.
    /// </summary>
    private List<AssetLoadTask> m_tasks = new List<AssetLoadTask>();
    private List<AssetLoadTask> m_loadingTasks = new List<AssetLoadTask>();
    /// <summary>
    /// Most tasks a single Update call starts.
    /// </summary>
    private int m_perRequestCount = 5;
    /// <summary>
    /// Put before the name when building non-platform stream urls.
    /// </summary>
    private string m_url_prefix = string.Empty;

    /// <summary>
    /// Add is called once per distinct url; each OnLoad counts down and stores the result, and the
    /// handle fires with all of them when the count reaches zero. For example, with three urls the
    /// third OnLoad passes a three-element array in arrival order, with null for any failed load.
    /// </summary>
    public class MultiAssetLoad
    {
        private int mLoadNum = 0;
        private List<Object> mAssets = new List<Object>();
        public Utility.MultiObjectsDelegate mHandle;

        public void Add()
        {
            mLoadNum++;
        }

        public bool OnLoad(Object obj)
        {
            mLoadNum--;
            mAssets.Add(obj);
            if (mLoadNum <= 0)
            {
                mHandle(mAssets.ToArray());
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The name is turned into the same bundle url that Load uses, so Dispose can match it; adding
    /// a url twice has no effect.
    /// </summary>
    public void AddToRoot(string name)
    {
        string url = GetFileUrl(name, true);
        int index = mRootList.FindIndex((string s) => { return s == url; });
        if (index == -1)
        {
            mRootList.Add(url);
        }
    }

    public void RemoveFromRoot(string name)
    {
        string url = GetFileUrl(name, true);
        int index = mRootList.FindIndex((string s) => { return s == url; });
        if (index != -1)
        {
            mRootList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Returns the most recently freed index if there is one. Otherwise it appends a null slot;
    /// with 4 slots and no free index, it returns 4 and the list grows to 5.
    /// </summary>
    public int GetAssetIndex()
    {
        if (m_assetIndex.Count == 0)
        {
            m_assets.Add(null);
            return m_assets.Count - 1;
        }
        else
        {
            return m_assetIndex.Pop();
        }
    }

    public void AddToList(U3DAsset asset)
    {
        int index = GetAssetIndex();
        asset.Index = index;
        m_assets[index] = asset;
    }

    /// <summary>
    /// An out-of-range index, such as the -1 of an entry that was never registered, is only logged
    /// and is not pushed for reuse.
    /// </summary>
    public void RemoveFromList(int iIndex)
    {
        if (iIndex < 0 || iIndex >= m_assets.Count)
        {
            Debug.LogError("list wrong index");
            return;
        }

        if (iIndex >= 0 && iIndex < m_assets.Count)
            m_assets[iIndex] = null;
        m_assetIndex.Push(iIndex);
    }

    public bool UseLoadSync
    {
        set { bLoadSync = value; }
    }

    /// <summary>
    /// Marks these two windows as roots, so Dispose keeps their bundles and everything they depend
    /// on.
    /// </summary>
    public void Initialize()
    {
        ResourceCenter.instance.AddToRoot("LoadingWindow");
        ResourceCenter.instance.AddToRoot("PreviousControlWindow");
    }

    /// <summary>
    /// Unload(false) frees the bundle but leaves objects already loaded from it alive.
    /// </summary>
    public void ReleaseSceneBundle()
    {
        if (m_loading_scene_bundle != null)
        {
            m_loading_scene_bundle.Unload(false);
        }

        m_loading_scene_bundle = null;
    }

    /// <summary>
    /// Callbacks of the dropped tasks are not called here. Coroutines already started still finish
    /// and call their handles, and their final Remove then finds nothing.
    /// </summary>
    public void ClearTask()
    {
        m_tasks.Clear();
        m_loadingTasks.Clear();
    }

    /// <summary>
    /// With streamAsset false, each platform branch of GetFileUrl returns the name without its
    /// extension (empty on WP8). The bytes are read from a TextAsset at that Resources path.
    /// </summary>
    public byte[] LoadFile(string name, string folder)
    {
        string url = GetFileUrl(name, folder, string.Empty, false, false);
        return ReadFile(url);
    }

    /// <summary>
    /// On success the callback still receives null, since a scene bundle yields no object; the
    /// bundle stays referenced until ReleaseSceneBundle.
    /// </summary>
    public Utility.ObjectDelegate LoadScene(string name, Utility.ObjectDelegate callback, bool AddToTail = false)
    {
        return Load(name, AssetType.scene, false, callback, AddToTail);
    }

    public Utility.ObjectDelegate LoadAudio(string name, Utility.ObjectDelegate callback, bool AddToTail = false)
    {
        return Load(name, AssetType.audio, false, callback, AddToTail);
    }

    /// <summary>
    /// Goes through GetFileUrlImage and RequestAsset, so the callback gets a non-readable texture,
    /// not a bundle asset.
    /// </summary>
    public Utility.ObjectDelegate LoadTexture(string name, Utility.ObjectDelegate callback, bool AddToTail = false)
    {
        return Load(name, AssetType.image, false, callback, AddToTail);
    }

    public Utility.ObjectDelegate Load(string name, bool staticAsset, Utility.ObjectDelegate callback,
        bool AddToTail = false)
    {
        return Load(name, AssetType.normal, staticAsset, callback, AddToTail);
    }

    /// <summary>
    /// Returns callback unchanged. A null or empty name, an empty url, or a url already counted is
    /// skipped, so the counter equals the number of distinct urls. For example, {"a","a",""} counts
    /// one. If every name is skipped, the callback is never called.
    /// </summary>
    public Utility.MultiObjectsDelegate MultiLoad(string[] name, AssetType type, Utility.MultiObjectsDelegate callback,
        bool AddToTail)
    {
        MultiAssetLoad tmpMulti = new MultiAssetLoad();
        tmpMulti.mHandle = callback;
        Dictionary<string, int> tmpLogList = new Dictionary<string, int>();

        List<Object> hasLoadedList = null;

        for (int i = 0; i < name.Length; ++i)
        {
            if (string.IsNullOrEmpty(name[i]))
                continue;

            string url = GetFileUrl(name[i], true);
            if (type == AssetType.image)
            {
                url = GetFileUrlImage(name[i]);
            }

            if (string.IsNullOrEmpty(url))
                continue;
            if (tmpLogList.ContainsKey(url))
                continue;

            tmpLogList[url] = 1;

            tmpMulti.Add();

            U3DAsset asset = FindAsset(url);
            if (asset != null && asset.asset != null)
            {
                if (hasLoadedList == null)
                    hasLoadedList = new List<Object>();

                hasLoadedList.Add(asset.asset);
            }
            else
            {
                // A url that is already loading or queued gets this multi-load attached to its
                // task instead of a second request. Every task gets its multi-load list when it is
                // made, so the list is shared with the copy a running coroutine holds.
                int index = m_loadingTasks.FindIndex((AssetLoadTask tk) => { return tk.url == url; });
                if (index != -1)
                {
                    AssetLoadTask tmpLoadTask = m_loadingTasks[index];
                    if (tmpLoadTask.mMultiAssetLoad == null)
                        tmpLoadTask.mMultiAssetLoad = new List<MultiAssetLoad>();

                    tmpLoadTask.mMultiAssetLoad.Add(tmpMulti);

                    m_loadingTasks[index] = tmpLoadTask;
                }
                else
                {
                    index = m_tasks.FindIndex((AssetLoadTask tk) => { return tk.url == url; });
                    if (index != -1)
                    {
                        AssetLoadTask tmpLoadTask = m_tasks[index];
                        if (tmpLoadTask.mMultiAssetLoad == null)
                            tmpLoadTask.mMultiAssetLoad = new List<MultiAssetLoad>();

                        tmpLoadTask.mMultiAssetLoad.Add(tmpMulti);

                        m_tasks[index] = tmpLoadTask;
                    }
                    else if (index == -1)
                    {
                        AssetLoadTask task = new AssetLoadTask();
                        task.resName = name[i];
                        task.mMultiAssetLoad = new List<MultiAssetLoad>();
                        task.assetType = type;
                        task.url = url;
                        task.staticAsset = false;
                        task.handles = new List<Utility.ObjectDelegate>();
                        task.mMultiAssetLoad.Add(tmpMulti);
                        if (string.IsNullOrEmpty(task.url))
                        {
                            Debug.Log(string.Format("null url:{0}", task.url));
                        }

                        if (AddToTail)
                        {
                            m_tasks.Add(task);
                        }
                        else
                        {
                            m_tasks.Insert(0, task);
                        }
                    }
                }
            }
        }

        // Cached results are handed over only after the loop, so the counter already includes
        // every url and cannot reach zero before all loads are registered.
        if (hasLoadedList != null)
        {
            int iCount = hasLoadedList.Count;
            for (int i = 0; i < iCount; ++i)
            {
                tmpMulti.OnLoad(hasLoadedList[i]);
            }
        }

        return callback;
    }

    /// <summary>
    /// Returns null when the asset was already cached and the callback has already run
    /// synchronously; otherwise returns callback. Tasks are matched by url, so two names that give
    /// the same url share one load.
    /// </summary>
    public Utility.ObjectDelegate Load(string name, AssetType type, bool staticAsset, Utility.ObjectDelegate callback,
        bool AddToTail = false)
    {
        string url = string.Empty;
        if (type == AssetType.image)
        {
            url = GetFileUrlImage(name);
        }
        else
        {
            url = GetFileUrl(name, true);
        }

        U3DAsset asset = FindAsset(url);
        // An entry with only a bundle, such as a dependency or a bundle still loading, does not
        // count as cached, so the call waits on the task instead.
        if (asset != null && asset.asset != null)
        {
            if (callback != null)
            {
                callback(asset.asset);
                callback = null;
            }

            return null;
        }

        // Running tasks are searched before queued ones. A match in the queue keeps its place even
        // when AddToTail is false.
        int i;
        for (i = 0; i < m_loadingTasks.Count; ++i)
        {
            if (m_loadingTasks[i].url == url)
            {
                m_loadingTasks[i].handles.Add(callback);
                return callback;
            }
        }

        bool bHasFind = false;
        for (i = 0; i < m_tasks.Count; ++i)
        {
            if (m_tasks[i].url == url)
            {
                m_tasks[i].handles.Add(callback);
                bHasFind = true;
                break;
            }
        }

        // A null callback is not stored in a new task, but one attached to an existing task above
        // is stored, and OnLoaded skips it.
        if (!bHasFind)
        {
            AssetLoadTask task = new AssetLoadTask();
            task.resName = name;
            task.assetType = type;
            task.url = url;
            task.staticAsset = staticAsset;
            task.handles = new List<Utility.ObjectDelegate>();
            task.mMultiAssetLoad = new List<MultiAssetLoad>();
            if (callback != null)
            {
                task.handles.Add(callback);
            }

            if (AddToTail)
            {
                m_tasks.Add(task);
            }
            else
            {
                m_tasks.Insert(0, task);
            }
        }

        return callback;
    }

    ///
    /// 利用unity的携程管理资源的加载。
    ///
    public void Update()
    {
        // The started task is removed and i steps back, so one Update starts up to
        // m_perRequestCount queued tasks in order.
        int reqCnt = 0;
        for (int i = 0; i < m_tasks.Count; ++i)
        {
            AssetLoadTask task = m_tasks[i];
            // The task is moved into m_loadingTasks before its coroutine starts, so later Load
            // calls for that url attach to it and the coroutine's final Remove finds it.
            m_loadingTasks.Add(task);
            m_tasks.Remove(task);
            --i;
            if (task.assetType == AssetType.image)
            {
                Game.context.StartCoroutine(RequestAsset(task));
            }
            else
            {
                Game.context.StartCoroutine(RequestAssetBundle(task));
            }
            reqCnt++;
            if (reqCnt >= m_perRequestCount)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Linear scan that returns the first non-null slot with an equal url, or null when there is
    /// none.
    /// </summary>
    public U3DAsset FindAsset(string url)
    {
        return m_assets.Find((U3DAsset ass) =>
        {
            if (ass == null)
            {
                return false;
            }

            return (ass.url == url);
        });
    }

    /// <summary>
    /// Image path: no bundle and no dependencies, only a texture from the downloaded data.
    /// </summary>
    private IEnumerator RequestAsset(AssetLoadTask task)
    {
        WWW www = new WWW(task.url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("Load Asset Error : " + www.error);
            // On failure the task's handles get null, as on the bundle path.
            task.OnLoaded(null);
            www.Dispose();
            m_loadingTasks.Remove(task);
            yield break;
        }
        Object asset = null;
        if (task.assetType == AssetType.image)
        {
            asset = www.textureNonReadable;
        }
        task.OnLoaded(asset);
        www.Dispose();

        // The constructor registers the entry through AddToList, so later Load calls for this url
        // are answered from the cache. The entry is made after the callbacks have fired.
        U3DAsset uasset = new U3DAsset(task.url, task.resName);
        uasset.asset = asset;
        m_loadingTasks.Remove(task);

        yield break;
    }

    private IEnumerator RequestAssetBundle(AssetLoadTask task)
    {
        WWW www = new WWW(task.url);
        Debug.LogWarning("task.url :" + task.url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            task.OnLoaded(null);
            Debug.LogError(string.Format("Load Asset Error : {0}, {1}", task.url, www.error));
            www.Dispose();
            m_loadingTasks.Remove(task);
            yield break;
        }

        // Registered at once with no asset, so FindAsset sees it but Load does not treat it as
        // cached until the end of the coroutine.
        U3DAsset mainAsset = new U3DAsset(task.url, task.resName);

        AssetBundle mainbundle = www.assetBundle;
        //处理依赖项关系
        if (mainbundle.Contains(ms_header_txt))
        {
            TextAsset txt;
            if (bLoadSync)
            {
                txt = mainbundle.Load(ms_header_txt) as TextAsset;
            }
            else
            {
                AssetBundleRequest req = mainbundle.LoadAsync(ms_header_txt, typeof(TextAsset));
                yield return req;
                txt = req.asset as TextAsset;
            }
						
			
            // Entries are trimmed and blank ones skipped, so "ui; fonts;" yields "ui" and "fonts".
            string[] dependencies = txt.text.Split(new char[] { ';' });

            if (dependencies.Length > 0)
            {
                // Split always returns at least one element, so the list exists whenever a header
                // exists, which the FindIndex below relies on.
                mainAsset.mSubDependence = new List<int>();
            }
            for (int i = 0, s = dependencies.Length; i < s; ++i)
            {
                string tmpName = ProcessName(dependencies[i]);
                if (string.IsNullOrEmpty(tmpName))
                {
                    continue;
                }

                string tmpUrl = GetFileUrl(tmpName, true);
                U3DAsset _dependence = FindAsset(tmpUrl);
                // A new dependency entry is registered with OnLoading true before its download, so
                // another coroutine that needs the same url waits below instead of downloading it
                // again. A dependency entry keeps only a bundle and never an asset.
                if (_dependence == null)
                {
                    _dependence = new U3DAsset(tmpUrl, tmpName);
                    _dependence.OnLoading = true;
                    WWW _dWWW = new WWW(tmpUrl);
                    yield return _dWWW;

                    _dependence.bundle = _dWWW.assetBundle;
                    _dependence.OnLoading = false;
                    _dWWW.Dispose();
                }
                else
                {
                    while (true)
                    {
                        if (_dependence.OnLoading == false)
                        {
                            break;
                        }

                        yield return 0;
                    }
                }
                // Each dependency index is recorded once; SetAssetDontDestroy follows these
                // indices to spare dependencies of root assets.
                if (mainAsset.mSubDependence.FindIndex((int idx) => { return idx == _dependence.Index; }) == -1)
                {
                    mainAsset.mSubDependence.Add(_dependence.Index);
                }
            }
        }

        Object assetObj = null;
        // Metial takes the bundle's main asset instead of loading the asset by resName.
        if (task.assetType == AssetType.Metial)
        {
            assetObj = mainbundle.mainAsset;
            if (assetObj == null)
            {
                Debug.LogError(string.Format("can't lost {0}", task.resName));
            }

            task.OnLoaded(assetObj);
            www.Dispose();
        }
        else if (task.assetType != AssetType.scene)
        {
            if (bLoadSync)
            {
                assetObj = mainbundle.Load(task.resName, task.GetUnityType());
            }
            else
            {
                AssetBundleRequest reqAsset = mainbundle.LoadAsync(task.resName, task.GetUnityType());
                yield return reqAsset;
                assetObj = reqAsset.asset;
            }
            if (assetObj == null)
            {
                Debug.LogError(string.Format("can't lost {0}", task.resName));
            }
            if (assetObj != null)
                Debug.LogWarning("object name is " + assetObj.name);
            task.OnLoaded(assetObj);
            www.Dispose();
        }
        else
        {
            // Scene bundles report null to every handle and are kept in m_loading_scene_bundle.
            task.OnLoaded(null);
            m_loading_scene_bundle = mainbundle;
            www.Dispose();
        }

        // For a scene the registered entry keeps neither an asset nor a bundle, so later loads of
        // it are never answered from the cache.
        if (task.assetType != AssetType.scene)
        {
            mainAsset.asset = assetObj;
            mainAsset.bundle = mainbundle;
        }

        m_loadingTasks.Remove(task);

        yield break;
    }

    private string ProcessName(string name)
    {
        return name.Trim();
    }

    /// <summary>
    /// Splits the name into a base and an extension and uses the "icon" folder. For example,
    /// "a/b.png" becomes name "b" with ext ".png", so the directory part is dropped.
    /// </summary>
    private string GetFileUrlImage(string name)
    {
        return GetFileUrl(Path.GetFileNameWithoutExtension(name), "icon", Path.GetExtension(name), false);
    }

    private string GetFileUrl(string name, bool checkPlatform)
    {
        return GetFileUrl(name, "data", ms_bundle_extension, checkPlatform);
    }

    public string GetFileUrl(string name, string folder, string ext, bool checkPlatform, bool streamAsset = true)
    {
        string path = System.IO.Path.Combine(m_url_prefix, folder) + "/";

        if (Application.platform == RuntimePlatform.Android)
        {
            if (streamAsset)
            {
                return "jar:file://" + Application.dataPath + "!/assets/" + name + ext;
            }
            else
            {
                return System.IO.Path.GetFileNameWithoutExtension(name);
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (streamAsset)
            {
                return "file://" + Application.dataPath + "/Raw/" + name + ext;
            }
            return System.IO.Path.GetFileNameWithoutExtension(name);
        }

        if (Application.platform == RuntimePlatform.WP8Player)
        {
            return string.Empty;
        }

        if (streamAsset)
        {
            return "file://" + m_url_prefix + name + ext;
        }
        else
        {
            return System.IO.Path.GetFileNameWithoutExtension(name);
        }
    }

    private string GetPlatformPrefix()
    {
        return "android/";
    }

    private byte[] ReadFile(string filename)
    {
        TextAsset txt = Resources.Load(filename) as TextAsset;
        return txt.bytes;
    }

    /// <summary>
    /// One pool per asset name; an entry stays here until ClearAllPool or a rebuild in
    /// LoadFromPool.
    /// </summary>
    Dictionary<string, ResourceCenterStackPool> mPools = new Dictionary<string, ResourceCenterStackPool>();

    /// <summary>
    /// 从对象池中取出
    /// </summary>
    public void LoadFromPool(string name, System.Action<Object> action)
    {
        ResourceCenterStackPool pool = null;
        if (!mPools.ContainsKey(name))
        {
            pool = new ResourceCenterStackPool(name);
            mPools.Add(name, pool);
            // 加载资源
            this.Load(name, false, delegate(Object o)
            {
                string strUrl = GetFileUrl(name, true);
                pool.url = strUrl;

                if (o != null)
                {
                    // The parameterless constructor does not register the entry in m_assets, so
                    // this wrapper only points at the object the cache holds.
                    pool.asset = new U3DAsset();
                    pool.asset.asset = o;
                    pool.asset.url = strUrl;
                    action(pool.Pop());
                }
            }, false);
        }
        else
        {
            pool = mPools[name];
            if (pool.isReady)
            {
                /*原文的release资源后，需要再次从pool中加载资源*/
                if (pool.asset == null || pool.asset.asset == null)
                {
                    // Removing the pool first makes the recursive call take the new-pool branch
                    // and start a fresh Load. Unity reports a destroyed object as null, for
                    // example after a bundle Unload(true) in Dispose.
                    mPools.Remove(name);
                    this.LoadFromPool(name, action);
                    return;
                }

                action(pool.Pop());
            }
        }
    }

    /// <summary>
    /// 放回pool中
    /// </summary>
    public void ReturnToPool(string name, Object obj)
    {
        // An object returned under a name with no pool is neither stored nor destroyed.
        if (mPools.ContainsKey(name))
        {
            ResourceCenterStackPool pool = mPools[name];
            pool.Push(obj);
        }
    }

    /// <summary>
    /// 清除Pool
    /// </summary>
    public void ClearPool(string name)
    {
        // Destroys the stored instances but keeps the pool and its asset in mPools, so later
        // LoadFromPool calls still create instances without loading again.
        if (mPools.ContainsKey(name))
        {
            ResourceCenterStackPool p = mPools[name];
            p.Dispose();
        }
    }

    /// <summary>
    /// 清除所有Pool
    /// </summary>
    public void ClearAllPool()
    {
        // Clears mPools as well, so the next LoadFromPool for any name builds a new pool through
        // Load.
        foreach (KeyValuePair<string, ResourceCenterStackPool> p in mPools)
        {
            p.Value.Dispose();
        }
        mPools.Clear();
    }

    /// <summary>
    /// 没有加载资源的情况下
    /// </summary>
    public bool IsLoadingListEmpty()
    {
        if (m_loadingTasks.Count <= 0 && m_tasks.Count <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Follows dependency indices into m_assets recursively; a dependency shared by several roots
    /// is just cleared more than once.
    /// </summary>
    public void SetAssetDontDestroy(U3DAsset ass)
    {
        if (ass.mSubDependence != null && ass.mSubDependence.Count > 0)
        {
            int iCount = ass.mSubDependence.Count;
            for (int i = 0; i < iCount; ++i)
            {
                SetAssetDontDestroy(m_assets[ass.mSubDependence[i]]);
            }
        }

        ass.DestroyAsset = false;
    }

  /// <summary>
  /// Works in three passes: mark every entry, clear the mark on roots and their dependencies, then
  /// dispose whatever is still marked. Marking must finish before any disposal so a bundle shared
  /// with a root is spared. iCount is read once, and each U3DAsset.Dispose frees its own slot
  /// through RemoveFromList.
  /// </summary>
  public void Dispose()
    {
        int iCount = m_assets.Count;
        for (int i = 0; i < iCount; ++i)
        {
            U3DAsset ass = m_assets[i];
            if (ass != null)
            {
                ass.DestroyAsset = true;
            }
        }

        //标记不删除
        for (int i = 0; i < mRootList.Count; ++i)
        {
            U3DAsset ass = FindAsset(mRootList[i]);
            if (ass == null)
            {
                continue;
            }
            SetAssetDontDestroy(ass);
        }

        for (int i = 0; i < iCount; ++i)
        {
            U3DAsset ass = m_assets[i];
            if (ass != null && ass.DestroyAsset == true)
            {
                ass.Dispose();
            }
        }
    }
}
