/*
 * Tracks every initialized window by name, loads windows from resource paths and keeps the drawing
 * order of stacked windows. Windows report through AfterCreateWindow, OnOpenWindow, OnCloseWindow
 * and BeforeDestroyWindow. Each open or close rebuilds the stack order, renumbers panel depths
 * with SortWindows and then fixes visibility with ResetStackWindow. Init must run first: it builds
 * the UI root and camera and loads the back-button control window that ResetStackWindow drives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowStack : Singleton<WindowStack>
{
    public struct WindowElement
    {
        public int mStackIndex;
        public WindowBase mWin;
    }
    /// <summary>
    /// Holds stacked windows in open order, each with a rising index used to break priority ties.
    /// </summary>
    public List<WindowElement> mWindowList = new List<WindowElement>();
    /// <summary>
    /// Holds only stacked windows whose SortPriority is not -1, reordered by CompareProi on each
    /// sort.
    /// </summary>
    public List<WindowBase> mWindowSortList = new List<WindowBase>();//需要排序的窗体
    /// <summary>
    /// Holds every initialized window by WindowName, including sub windows.
    /// </summary>
    public Dictionary<string, WindowBase> mWindows = new Dictionary<string, WindowBase>();
    /// <summary>
    /// Maps a resource path to the window instantiated from it, so a second CreateWindow for that
    /// path reuses the window.
    /// </summary>
    public Dictionary<string, WindowBase> mWindowFileMap = new Dictionary<string, WindowBase>();
    /// <summary>
    /// A path present here has a load under way, and CreateWindow ignores further requests for it.
    /// </summary>
    Dictionary<string, int> mCreateWindowMap = new Dictionary<string, int>();//是否正在创建Window
    /// <summary>
    /// Holds the next free panel depth. It only grows, since every SortWindows starts from it.
    /// </summary>
    int mMaxDepth;
    //当前的窗口是否锁定返回键
    public bool LockCurrentBackButton;

    WindowBase mPreviousCtrlWindow;
    PreviousControlWin mPreviousControlWindow;
    GameObject mUIRoot;
    UICamera mUICamera;
    public Camera CameraUI;
    public GameObject uiroot;
    public GameObject uIRoot { get { return mUIRoot; } }
    public int MaxDepth { get { return mMaxDepth; } }
    /// <summary>
    /// Windows on mWindowList order before those absent from it. Between listed windows, lower
    /// SortPriority comes first and equal priorities follow open order. Example: ConfirmUI (300) at
    /// index 4 sorts after ShopUI (200) at index 5, and two 300 windows at indices 3 and 4 keep
    /// that order.
    /// </summary>
    public int CompareProi(WindowBase lhs, WindowBase rhs)
    {
        int indexLeft = mWindowList.FindIndex((ele) => { return ele.mWin == lhs; });
        int indexRight = mWindowList.FindIndex((ele) => { return ele.mWin == rhs; });
        if (indexLeft == -1 && indexRight == -1)
        {
            return lhs.SortPriority - rhs.SortPriority;
        }
        if (indexLeft == -1)
        {
            return 1;
        }
        if (indexRight == -1)
        {
            return -1;
        }
        if (lhs.SortPriority != rhs.SortPriority)
        {
            return lhs.SortPriority - rhs.SortPriority;
        }
        return mWindowList[indexLeft].mStackIndex - mWindowList[indexRight].mStackIndex;
    }
    /// <summary>
    /// Example: with mMaxDepth 0 and windows A (two panels) and B (one panel), A gets 0 and 1, B
    /// gets 3, and mMaxDepth becomes 6; the skipped depths separate windows. A window whose Sort
    /// returns early still consumes one depth.
    /// </summary>
    public void SortWindows()
    {
        mWindowSortList.Sort(CompareProi);
        int baseDepth = MaxDepth;
        for (int i = 0, imax = mWindowSortList.Count;i < imax; ++i)
        {
            mWindowSortList[i].Sort(ref baseDepth);
            ++baseDepth;
        }
        mMaxDepth = baseDepth + 1;
    }
    /// <summary>
    /// Walks mWindowSortList from the top (last after sorting) down, skipping closed windows. The
    /// first open back-button window is passed to the control window's ResetPanels, stays visible
    /// and is raised one depth, as is every open window above it. When no open back-button window
    /// exists, the control window is closed.
    /// </summary>
    public void ResetStackWindow(WindowBase ctrlwin,bool bOpen)
    {
        int nCount = mWindowSortList.Count - 1;
        bool bTop = true;
        while (nCount >= 0)
        {
            WindowBase win = mWindowSortList[nCount];
            --nCount;
            if (!win.IsOpend) continue;
            if (win.ShowBackButton && bTop)
            {
                mPreviousControlWindow.ResetPanels(win);
                win.SetVisiable(bTop);
                win.IncDepth();
                bTop = false;
            }
            else
            {
                if (bTop)
                {
                    win.IncDepth();
                }
                // While bTop is still true the window is shown; after that it is shown only when
                // HideInStack is false.
                win.SetVisiable(!bTop ? !win.HideInStack : bTop);
            }
        }
        if(bTop && mPreviousControlWindow != null)
        {
            mPreviousControlWindow.Close();
        }
    }
    
    public void OnOpenWindow(WindowBase winbase)
    {
        // The control window is driven by ResetStackWindow and never enters the stack lists.
        if (winbase == mPreviousControlWindow)
        {
            return;
        }
        // Only stacked windows enter the lists, but other windows still trigger a re-sort and a
        // visibility pass.
        if (winbase.CreateInStack)
        {
            int index = mWindowList.FindIndex((ele) => { return ele.mWin == winbase; });
            if (index != -1)
            {
                mWindowList.RemoveAt(index);
            }
            WindowElement ele = new WindowElement();
            // Re-opening a window moves it to the top, one index above the last window on the
            // list, so no two windows share an index.
            ele.mStackIndex = mWindowList.Count == 0 ? 0 : mWindowList[mWindowList.Count - 1].mStackIndex + 1;
            ele.mWin = winbase;
            mWindowList.Add(ele);
            // A SortPriority of -1 keeps a window on the stack but out of depth sorting.
            if (winbase.SortPriority != -1)
            {
                index = mWindowSortList.FindIndex((win) => { return win == winbase; });
                if (index == -1)
                {
                    mWindowSortList.Add(winbase);
                }
            }
        }
        SortWindows();
        ResetStackWindow(winbase, true);
    }
    /// <summary>
    /// Mirrors OnOpenWindow by dropping a stacked window from both lists before re-sorting.
    /// </summary>
    public void OnCloseWindow(WindowBase winbase)
    {
        if (winbase == mPreviousControlWindow)
        {
            return;
        }
        if (winbase.CreateInStack)
        {
            int index = mWindowList.FindIndex((ele) => { return ele.mWin == winbase; });
            if (index != -1)
            {
                mWindowList.RemoveAt(index);
            }
            if (winbase.SortPriority != -1)
            {
                index = mWindowSortList.FindIndex((win) => { return win == winbase; });
                if (index != -1)
                {
                    mWindowSortList.RemoveAt(index);
                }
            }
        }
        SortWindows();
        ResetStackWindow(winbase, false);
    }
    public void OpenWindow(string winName)
    {
        WindowBase winBase;
        if(mWindows.TryGetValue(winName,out winBase))
        {
            winBase.Open();
        }
    }
    /// <summary>
    /// Names are global, so a second window with an existing name is logged and left unregistered,
    /// where OpenWindow and DestroyWindow cannot reach it.
    /// </summary>
    public void AfterCreateWindow(WindowBase winBase)
    {
        if (mWindows.ContainsKey(winBase.WindowName))
        {
            Debug.LogError(string.Format("window {0} Exist",winBase.WindowName));
            return;            
        }
        mWindows.Add(winBase.WindowName, winBase);
    }
    public void BeforeDestroyWindow(WindowBase winBase)
    {
        if (!mWindows.ContainsKey(winBase.WindowName))
        {
            return;
        }
        // Removing an entry ends the loop at once, since enumerating a Dictionary after changing
        // it throws.
        foreach (var file in mWindowFileMap)
        {
            if (file.Value == winBase)
            {
                mWindowFileMap.Remove(file.Key);
                break;
            }
        }
        // Runs the close handling even if the window is still open, so the stack lists drop it
        // before it is destroyed.
        OnCloseWindow(winBase);        
        mWindows.Remove(winBase.WindowName);
    }
    public void DestroyWindow(string winName)
    {
        WindowBase winBase;
        if (!mWindows.TryGetValue(winName, out winBase))
        {
            return;
        }
        winBase.Destroy();
    }
    /// <summary>
    /// Only root windows other than the control window are destroyed, and each destroys its own
    /// children. Their BeforeDestroyWindow calls change mWindows, hence the separate list.
    /// </summary>
    public void DestoryAll()
    {
        ArrayList destroyList = new ArrayList();
        foreach (var win in mWindows)
        {
            if (win.Value.ParentWindow == null && win.Value != mPreviousControlWindow)
            {
                destroyList.Add(win.Value);
            }
        }
        for (int i = 0; i < destroyList.Count; ++i)
        {
            (destroyList[i] as WindowBase).Destroy();
        }
        mWindowSortList.Clear();
        mWindowList.Clear();
        mWindows.Clear();
    }
    public void Init()
    {
        CreateUIRoot();
        // Loaded with no parent; the reference is stored once creation finishes.
        CreateWindow("PreviousControlWindow", null, (WindowBase win) =>
            {
                mPreviousControlWindow = win as PreviousControlWin;
                UnityEngine.Debug.LogWarning("PreviousControlWindow Inited!");
            });
    }
    /// <summary>
    /// A path already being loaded is ignored, and its callback never runs. A path created before
    /// reuses the stored window and calls back at once. Otherwise the resource is loaded,
    /// instantiated, initialized with winParent (which registers it and leaves it inactive) and
    /// placed under the first UIRoot found before the callback gets it.
    /// </summary>
    public void CreateWindow(string windowPath, WindowBase winParent, Utility.WindowDelegate callback)
    {
        WindowBase retWin = null;
        if (mCreateWindowMap.ContainsKey(windowPath))
            return;
        mCreateWindowMap[windowPath] = 1;
        if (mWindowFileMap.TryGetValue(windowPath, out retWin))
        {
            mCreateWindowMap.Remove(windowPath);
            if (callback != null)
            {
                callback(retWin);
            }
            return;
        }
        Singleton<ResourceCenter>.instance.Load(windowPath, false, (UnityEngine.Object obj) =>
            {
                mCreateWindowMap.Remove(windowPath);
                GameObject winObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                WindowTag winTag = winObj.GetComponent<WindowTag>();
                WindowBase winbase = winTag.GetWindow();
                // A tag without a registered type yields no window, and the instance stays in the
                // scene without the callback being called.
                if (winbase == null)
                {
                    Debug.LogError("windowbase is null");
                    return;
                }
                winbase.InitWindow(winObj, winParent);
                winObj.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().gameObject.transform;
                Utility.SetIdentityPosition(winObj);
                mWindowFileMap[windowPath] = winbase;
                if (callback != null)
                {
                    callback(winbase);
                }
            }, false);
    }
    /// <summary>
    /// The callback runs before Open, while the window is still closed and inactive; a window
    /// reused from mWindowFileMap is simply opened again.
    /// </summary>
    public void CreateAndOpenWindow(string windowPath, WindowBase winParent, Utility.WindowDelegate callback=null)
    {
        CreateWindow(windowPath, winParent, (WindowBase win) =>
            {
                if (callback != null)
                {
                    callback(win);
                }
                win.Open();
            });
    }

    /// <summary>
    /// Builds a UI root that survives scene loads, scaled for a 720 by 1280 portrait layout that
    /// fits width on mobiles, with a child camera on the UI layer. The camera's UICamera component
    /// is fetched after Utility.SetUICamera and set to allow multi-touch.
    /// </summary>
    void CreateUIRoot()
    {
        uiroot = new GameObject("UIRoot");
        uiroot.layer = LayerMask.NameToLayer("UI");
        uiroot.transform.position = Vector3.zero;
        UIRoot rootcomponet = uiroot.AddComponent<UIRoot>();

        rootcomponet.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
        rootcomponet.manualHeight = 1280;
        rootcomponet.manualWidth = 720;
        rootcomponet.fitWidth = true;
        rootcomponet.fitHeight = false;

        Camera cam = NGUITools.AddChild<Camera>(uiroot);
        CameraUI = cam;
        Utility.SetUICamera(cam, LayerMask.NameToLayer("UI"));
        cam.depth = 2;
        cam.name = "Camera2D";
        UICamera uicam = cam.GetComponent<UICamera>();
        uicam.allowMultiTouch = true;
        mUIRoot = uiroot;
        UnityEngine.Object.DontDestroyOnLoad(uiroot);
        mUICamera = uicam;
    }
}
