/*
 * Marks a GameObject as a window root and creates its WindowBase on demand from the static
 * WindowType table. Update forwards each frame's delta time to that window once it exists.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class WindowTag : MonoBehaviour 
{
    public string mWindowName;
    public WindowType.type WinTypeOption;
    protected WindowBase mOwnerWindow;
    /// <summary>
    /// Returns null when WinTypeOption has no table entry, which makes GetWindow fail.
    /// </summary>
    public Type WinType
    {
        get {
            WindowType.WindowUnion winUnion;
            if(WindowType.sWindowTypeMap.TryGetValue(WinTypeOption,out winUnion))
            {
                return winUnion.WinType;
            }
            return null;
        }        
    }
    public bool CreateInStack
    {
        get
        {
            WindowType.WindowUnion winUnion;
            if (WindowType.sWindowTypeMap.TryGetValue(WinTypeOption, out winUnion))
            {
                return winUnion.CreateInStack;
            }
            return false;
        }
    }
    private void Update()
    {
        if (mOwnerWindow != null)
        {
            mOwnerWindow.OnUpdate(Time.deltaTime);
        }
    }
	public string WindowName { get { return mWindowName; } }
    public WindowBase GetWindow()
    {
        Type type = WinType;
        if (type == null)
        {
            Debug.LogError(string.Format("window {0} type is null",mWindowName));
            return null;
        }
        // Created once per tag through the type's parameterless constructor; later calls return
        // the same instance.
        if (mOwnerWindow == null)
        {
            mOwnerWindow = (WindowBase)Activator.CreateInstance(type);
            // The indexer cannot throw here, since a non-null WinType means the entry exists.
            mOwnerWindow.SetWindowProperty(WindowType.sWindowTypeMap[WinTypeOption]);
        }
        return mOwnerWindow;
    }
}
