/*
 * Wraps one tagged UI window object: it initializes nested windows first, maps binding paths to
 * objects, routes input to overridable handlers, and reports open, close and destroy to the
 * WindowStack singleton. InitWindow must run before anything else touches mWindowObject. It links
 * each sub window to its parent through mWindowList and mParentWindow, and it leaves the object
 * inactive until Open. Open and Close flip mOpenned and toggle the object, then let the stack
 * renumber panel depths through Sort and adjust visibility through SetVisiable and IncDepth.
 * Events and broadcasts bubble up through mParentWindow, while notifications and closing fan out
 * down through mWindowList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class WindowBase
{
    protected GameObject mWindowObject;
    protected WindowTag mWindowTag;
    protected string mWindowName;
    protected WindowBase mParentWindow;
    /// <summary>
    /// This is the window's own open flag; IsOpend also requires every ancestor to be open.
    /// </summary>
    protected bool mOpenned;
    int mSortLayer;
    bool mCreateInStack;
    bool mShowBackButton;
    /// <summary>
    /// Holds direct child windows keyed by WindowName. Children add themselves during their
    /// InitWindow and remove themselves in Destroy.
    /// </summary>
    protected Dictionary<string, WindowBase> mWindowList = new Dictionary<string, WindowBase>();
    /// <summary>
    /// Maps a binding path to its ComponentBinding, holding only bindings whose nearest enclosing
    /// WindowTag is this window's.
    /// </summary>
    protected Dictionary<string, ComponentBinding> mComponentBindingMap = new Dictionary<string, ComponentBinding>();
    /// <summary>
    /// Holds the panels that Sort renumbers; the list is rebuilt on each Sort call.
    /// </summary>
    protected List<UIPanel> mPanelList = new List<UIPanel>();
    /// <summary>
    /// When true, the stack hides this open window while a back-button window lies above it.
    /// </summary>
    protected bool mHideInStack = true;
    protected static int mCurrentLayer = 0;

    public bool HideInStack { get { return mHideInStack; } }

    public int SortPriority { get { return mSortLayer; } }
    public bool CreateInStack { get { return mCreateInStack; } }
    public bool ShowBackButton { get { return mShowBackButton; } }
    public WindowBase ParentWindow { get { return mParentWindow; } }
    public void SetWindowProperty(WindowType.WindowUnion winUnion)
    {
        mSortLayer = winUnion.SortLayer;
        mCreateInStack = winUnion.CreateInStack;
        mShowBackButton = winUnion.ShowBackButton;
    }
    public void SetWindowProperty(int sortLayer, bool CreateInStack, bool ShowBackButton)
    {
        mSortLayer = sortLayer;
        mCreateInStack = CreateInStack;
        mShowBackButton = ShowBackButton;
    }
    public string WindowName { get { return mWindowName; } }
    /// <summary>
    /// Throws when no binding is registered for path, whereas the path-taking GetComponent overload
    /// below returns null instead.
    /// </summary>
    public T GetComponent<T>(string path) where T : Component
    {
        ComponentBinding ret;
        if (!mComponentBindingMap.TryGetValue(path, out ret))
        {
            throw new NullReferenceException("无法为路径" + path + "找到对象");
        }
        else
        {
            return ret.gameObject.GetComponent<T>();
        }
    }
    public GameObject GetComponent(string path)
    {
        ComponentBinding ret;
        if (mComponentBindingMap.TryGetValue(path, out ret))
        {
            return ret.gameObject;
        }
        return null;
    }
    /// <summary>
    /// Returns null and logs when newPath is already taken or path is unknown. The copy keeps the
    /// source's parent and local scale, is rekeyed under newPath, and gets the same input hooks as
    /// bound objects.
    /// </summary>
    public GameObject CloneObject(string path, string newPath)
    {
        if (mComponentBindingMap.ContainsKey(newPath))
        {
            Debug.LogError((string.Format("{0} have exist in map", newPath)));
            return null;
        }
        ComponentBinding bind;
        if (!mComponentBindingMap.TryGetValue(path, out bind))
        {
            Debug.LogError((string.Format("{0} not exist in map", path)));                
            return null;
        }
        GameObject ret = UnityEngine.Object.Instantiate(bind.gameObject) as GameObject;
        ComponentBinding retBinding = ret.GetComponent<ComponentBinding>();
        // Instantiate copies the source's ComponentBinding, so the copy must be repointed at
        // newPath before it is stored, or two entries would report the same path.
        retBinding.path = newPath;
        retBinding.UseRootPath = bind.UseRootPath;
        ret.transform.parent = bind.gameObject.transform.parent;
        Utility.SetIdentityPosition(ret);
        ret.transform.localScale = bind.gameObject.transform.localScale;
        mComponentBindingMap.Add(newPath, retBinding);
        SetCallback(ret);
        return ret;
    }
    /// <summary>
    /// Works like the path overload, but the source is an object whose own ComponentBinding path is
    /// registered here; without one the call returns null without logging.
    /// </summary>
    public GameObject CloneObject(GameObject gameObj, string newPath)
    {
        ComponentBinding bind = gameObj.GetComponent<ComponentBinding>();
        if (mComponentBindingMap.ContainsKey(newPath))
        {
            Debug.LogError((string.Format("{0} have exist in map", newPath)));
            return null;
        }
        if (bind == null || !mComponentBindingMap.ContainsKey(bind.GetPath()))
        {
            return null;
        }
        GameObject ret = UnityEngine.Object.Instantiate(gameObj) as GameObject;
        ComponentBinding retBinding = ret.GetComponent<ComponentBinding>();
        retBinding.path = newPath;
        retBinding.UseRootPath = bind.UseRootPath;
        ret.transform.parent = bind.gameObject.transform.parent;
        Utility.SetIdentityPosition(ret);
        ret.transform.localScale = bind.gameObject.transform.localScale;
        mComponentBindingMap.Add(newPath, retBinding);
        SetCallback(ret);
        return ret;
    }
    public Vector3 GetWindowPosition()
    {
        return mWindowObject.transform.localPosition;
    }
    public void SetLocalPosition(float X, float Y)
    {
        mWindowObject.transform.localPosition = new Vector3(X, Y, 0f);
    }
    public WindowBase GetWindow(string winName)
    {
        WindowBase ret = null;
        if (mWindowList.TryGetValue(winName, out ret))
        {
            return ret;
        }
        return null;
    }
    public void AddWindow(WindowBase winChild)
    {
        if (winChild == null) { Debug.LogError("win base is null"); }
        // Names must be unique among siblings; a second child with the same name is logged and not
        // stored.
        if (mWindowList.ContainsKey(winChild.WindowName))
        {
            Debug.LogError("win base have exist in window " + winChild.WindowName);
            return;
        }
        mWindowList[winChild.WindowName] = winChild;
    }
    public void RemoveWindow(WindowBase winChild)
    {
        if (winChild == null) { Debug.LogError("win base is null"); }
        if (mWindowList.ContainsKey(winChild.WindowName))
        {
            mWindowList.Remove(winChild.WindowName);
        }
        else
        {
            Debug.LogError("win base not exist in window " + winChild.WindowName);
        }
    }
    /// <summary>
    /// Walks the tags from gameObj upward, nearest first. A tag equal to curTag (the object's own
    /// tag) is skipped, so the first other tag decides, and the result is true only if it is this
    /// window's tag. Example: for a sub window nested directly in this window, its own tag is
    /// skipped and this window's tag comes next, giving true. One level deeper, the intermediate
    /// window's tag comes first, giving false. With curTag null, no tag is skipped.
    /// </summary>
    private bool IsChildWindow(GameObject gameObj, WindowTag curTag)
    {
        WindowTag[] tags = gameObj.GetComponentsInParent<WindowTag>(true);
        for (int i = 0, imax = tags.Length; i < imax; ++i)
        {
            if (curTag != null && tags[i] == curTag)
            {
            }
            else if (tags[i] != mWindowTag)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }
    private void InitSubWindow()
    {
        // The window's own tag is returned here too, but it fails IsChildWindow, since it is
        // skipped and no enclosing tag equals it. Only direct sub windows pass; deeper ones are
        // initialized by their own parent's InitWindow, which runs inside this loop.
        WindowTag[] tags = mWindowObject.GetComponentsInChildren<WindowTag>(true);
        for (int i = 0, imax = tags.Length; i < imax; ++i)
        {
            if (IsChildWindow(tags[i].gameObject, tags[i]))
            {
                WindowBase win = tags[i].GetWindow();
                if (win != null)
                {
                    win.InitWindow(tags[i].gameObject, this);
                }
            }
        }
    }
    /// <summary>
    /// Only objects with a collider get listeners, and these forward into this window's virtual
    /// handlers.
    /// </summary>
    void SetCallback(GameObject obj)
    {
        if (obj.collider != null)
        {
            UIEventListener l = UIEventListener.Get(obj);
            l.onClick = OnClick;
            l.onPress = OnPress;
            l.onDoubleClick = OnDBClick;
        }
    }
    /// <summary>
    /// Discards all bindings, including ones added by CloneObject, and rescans the hierarchy;
    /// clones still under the window return through their own binding paths.
    /// </summary>
    public void RefreshComponentBinding()
    {
        mComponentBindingMap.Clear();
        InitComponentBinding();
    }
    void InitComponentBinding()
    {
        ComponentBinding[] bindings = mWindowObject.GetComponentsInChildren<ComponentBinding>(true);
        for (int i = 0, imax = bindings.Length; i < imax; ++i)
        {
            ComponentBinding bind = bindings[i];
            GameObject obj = bindings[i].gameObject;
            // Passing null skips no tag, so a binding on a sub window's root object belongs to the
            // sub window, not to this one.
            if (IsChildWindow(obj, null))
            {
                string path = bind.GetPath();
                // On duplicate paths the first binding found is kept, but every binding still gets
                // its input hooks.
                if (!mComponentBindingMap.ContainsKey(path))
                {
                    mComponentBindingMap.Add(path, bind);
                }
                SetCallback(obj);
            }
        }
    }
    public void IncDepth()
    {
        // Unlike mPanelList, this includes the panels of nested windows too.
        UIPanel[] panels = mWindowObject.GetComponentsInChildren<UIPanel>(true);
        for (int i = 0, imax = panels.Length; i < imax; ++i)
        {
            panels[i].depth++;
        }
    }
    /// <summary>
    /// Returns Int32.MaxValue when the window has no panels.
    /// </summary>
    public int GetMinDepth()
    {
        UIPanel[] panels = mWindowObject.GetComponentsInChildren<UIPanel>(true);
        int imax = panels.Length;
        int min = Int32.MaxValue;
        for (int i=0;i<imax;++i)
        {
            if (panels[i].depth < min)
                min = panels[i].depth;
        }
        return min;
    }
    /// <summary>
    /// A panel belongs to this window when, walking up from it, this window's tag is reached before
    /// any tag of a stacked (CreateInStack) window. Tags of non-stacked sub windows are passed
    /// over, so their panels are renumbered with this window's. A panel under a stacked sub window
    /// is left for that window's own Sort. The list ends sorted by current depth, so renumbering
    /// keeps relative order.
    /// </summary>
    private void InitPanels()
    {
        UIPanel[] panels = mWindowObject.GetComponentsInChildren<UIPanel>(true);
        for (int i = 0, imax = panels.Length; i < imax; ++i)
        {
            WindowTag[] tags = panels[i].GetComponentsInParent<WindowTag>(true);
            for (int j = 0, jmax = tags.Length; j < jmax; ++j)
            {
                if (tags[j] == mWindowTag)
                {
                    mPanelList.Add(panels[i]);
                    break;
                }
                else if (tags[j].CreateInStack)
                {
                    break;
                }
            }
        }
        mPanelList.Sort(Comparison);
    }
    /// <summary>
    /// Returns false and does nothing when the tag's registered type differs from this instance's
    /// type. Sub windows are initialized first, each adding itself to this window's mWindowList.
    /// Then bindings are collected, OnInit runs and the window is registered with the stack by
    /// name.
    /// </summary>
    public bool InitWindow(GameObject winObj, WindowBase winBase)
    {
        WindowTag winTag = winObj.GetComponent<WindowTag>();
        if (winTag.WinType != this.GetType())
        {
            return false;
        }
        mWindowName = winTag.WindowName;
        mWindowObject = winObj;
        mWindowTag = winTag;
        InitSubWindow();
        if (winBase != null)
        {
            winBase.AddWindow(this);
            mParentWindow = winBase;
        }
        InitComponentBinding();
        OnInit();
        // Registration uses mWindowName, so it must follow the assignment above. A name that is
        // already registered is logged, and this window is not registered.
        Singleton<WindowStack>.instance.AfterCreateWindow(this);
        // Windows start hidden; Open activates them.
        mWindowObject.SetActive(false);
        return true;
    }
    private int Comparison(UIPanel lhs, UIPanel rhs)
    {
        return lhs.depth - rhs.depth;
    }
    /// <summary>
    /// Non-stacked windows leave depth unchanged. Example: panels at depths 5, 2 and 9 with depth
    /// 10 are ordered 2, 5, 9 and become 10, 11 and 12. Depth returns as 13 for the next window.
    /// </summary>
    public virtual void Sort(ref int depth)
    {
        if (!CreateInStack)
        {
            return;
        }
        mPanelList.Clear();
        InitPanels();
        for (int i = 0; i < mPanelList.Count; ++i)
        {
            mPanelList[i].depth = depth++;
        }
    }

    public GameObject GetWindowObject()
    {
        return mWindowObject;
    }

    /// <summary>
    /// Duplicates the whole window object under the same parent and renames the copy's tag, so it
    /// registers with the stack under newName. The copy is initialized with this window's parent,
    /// which adds it there under the new name. It starts closed and inactive.
    /// </summary>
    public WindowBase CloneWindow(string newName)
    {
        GameObject retObj = UnityEngine.Object.Instantiate(mWindowObject) as GameObject;
        WindowTag retTag = retObj.GetComponent<WindowTag>();
        retTag.mWindowName = newName;
        retObj.transform.parent = mWindowObject.transform.parent;
        WindowBase retBase = retTag.GetWindow();
        retBase.InitWindow(retObj, mParentWindow);
        Utility.SetIdentityPosition(retBase.GetWindowObject());
        return retBase;
    }

    /// <summary>
    /// Unregisters from the stack first, which also runs the stack's close handling, then destroys
    /// children depth-first and detaches from the parent's mWindowList. OnDestory runs last, after
    /// the object has been handed to Utility.Destroy.
    /// </summary>
    public virtual void Destroy()
    {
        Singleton<WindowStack>.instance.BeforeDestroyWindow(this);
        // Each child's Destroy removes it from this dictionary, so a copy of the children is
        // enumerated.
        foreach (var win in new List<WindowBase>(mWindowList.Values))
        {
            win.Destroy();
        }
        if (mParentWindow != null)
        {
            mParentWindow.OnChildDestroy(this);
            mParentWindow.RemoveWindow(this);
        }
        mWindowObject.transform.parent = null;
        Utility.Destroy(mWindowObject);
        OnDestory();
    }
    public virtual void OnShowBackButton(ref bool ShowButton,ref bool ShowMask)
    {
    }
    public virtual void OnBackButtonClick()
    {
        Close();
    }
    /// <summary>
    /// The base version only forwards to child windows; overrides handle the message themselves.
    /// </summary>
    public virtual void MessageNotify(int id, object notify)
    {
        if (mWindowList.Count <= 0)
            return;
        foreach (var win in mWindowList)
        {
            win.Value.MessageNotify(id, notify);
        }
    }
    /// <summary>
    /// Climbs to the root window, so the message reaches the whole tree through MessageNotify.
    /// </summary>
    public virtual void MessageBroadcast(int id, object notify)
    {
        WindowBase retWin = this;
        while (retWin.ParentWindow != null)
        {
            retWin = retWin.ParentWindow;
        }
        retWin.MessageNotify(id, notify);
    }
    public virtual void SetVisiable(bool bShow)
    {
        mWindowObject.SetActive(bShow);
    }
    /// <summary>
    /// Returns true even when already open. A closed parent is opened first, so IsOpend is true by
    /// the time this window reports to the stack.
    /// </summary>
    public virtual bool Open()
    {
        if (mOpenned)
            return true;
        mOpenned = true;
        if (mParentWindow != null && !mParentWindow.IsOpend)
        {
            mParentWindow.Open();
        }
        BeforeOpen();
        // The object is activated before the stack is told, since ResetStackWindow may then hide
        // or show windows and its choice must stand.
        mWindowObject.SetActive(true);
        Singleton<WindowStack>.instance.OnOpenWindow(this);
        AfterOpen();
        return true;
    }
    /// <summary>
    /// Returns false when not open. Children are closed after the parent has been notified, and
    /// each reports to the stack and to this window's OnChildClose in turn.
    /// </summary>
    public virtual bool Close()
    {
        if (!mOpenned)
            return false;
        mOpenned = false;
        BeforeClose();
        mWindowObject.SetActive(false);        
        Singleton<WindowStack>.instance.OnCloseWindow(this);
        AfterClose();
        if (mParentWindow != null)
        {
            mParentWindow.OnChildClose(this);
        }
        foreach (var win in mWindowList)
        {
            win.Value.Close();
        }
        return true;
    }
    /// <summary>
    /// True only when this window and every ancestor are open. Example: a child whose own flag is
    /// set reports false while its parent's flag is clear.
    /// </summary>
    public bool IsOpend{get {
        WindowBase parent = mParentWindow;
        if(parent != null && !parent.IsOpend)
        {
            return false;
        }
        return mOpenned;
    }}
    public bool IsVisiable{get{return mWindowObject.activeSelf;}}
    public virtual void BeforeOpen() { }
    public virtual void AfterOpen() { }
    public virtual void BeforeClose() { }
    public virtual void AfterClose() { }
    public virtual void OnDestory() { }
    public virtual void OnChildDestroy(WindowBase win) { }
    public virtual void OnChildClose(WindowBase win) { }
    /// <summary>
    /// Unhandled events bubble up the parent chain, and a root window's base handler drops them.
    /// </summary>
    public virtual void OnClick(GameObject gameObj)
    {
        if (mParentWindow != null)
        {
            mParentWindow.OnClick(gameObj);
        }
    }
    public virtual void OnPress(GameObject gameObj, bool bPress) 
    {
        if (mParentWindow != null)
        {
            mParentWindow.OnPress(gameObj, bPress);
        }
    }
    public virtual void OnDBClick(GameObject gameObj) 
    {
        if (mParentWindow != null)
        {
            mParentWindow.OnDBClick(gameObj);
        }
    }
    public virtual void OnInit() { }
    public virtual void OnUpdate(float DeltaTime) { }
}
