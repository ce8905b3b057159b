/*
 * Main window that reacts only to the control bound as "bagBtn", logging and then asking the
 * shared WindowStack to create and open "bagUI".
 */
using UnityEngine;

//主UI
public class MainUI : WindowBase
{
    UIPanel mMaskPanel;
    UIPanel mReturnPanel;

    WindowBase mTopWindow;

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding component = gameObj.GetComponent<ComponentBinding>();
        if (component.GetPath() == "bagBtn")
        {
            Debug.LogWarning("onclick button bag");
            Singleton<WindowStack>.instance.CreateAndOpenWindow("bagUI", null);
        }
    }
}
