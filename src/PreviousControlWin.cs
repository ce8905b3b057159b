/*
 * Shared back-button window: ResetPanels points it at the current top window, opens it if needed,
 * lets that window decide whether the mask and return button show, and layers them by depth, while
 * return clicks are forwarded to that top window.
 */
using UnityEngine;

public class PreviousControlWin : WindowBase
{
    UIPanel mMaskPanel;
    UIPanel mReturnPanel;

    WindowBase mTopWindow;

    public override void OnInit()
    {
        base.OnInit();

        mMaskPanel = GetComponent<UIPanel>("MaskPanel");
        mReturnPanel = GetComponent<UIPanel>("ReturnPanel");
    }

    public void ResetPanels(WindowBase TopCtrlWindow)
    {
        // A null argument keeps the previously stored top window.
        if (TopCtrlWindow != null)
        {
            mTopWindow = TopCtrlWindow;
        }

        // The panels are only looked up in OnInit, so before it nothing changes.
        if (mMaskPanel == null || mReturnPanel == null)
        {
            return;
        }

        if (IsOpend == false)
        {
            Open();
        }

        bool ShowButton = true;
        bool ShowMask = true;

        mTopWindow.OnShowBackButton(ref ShowButton, ref ShowMask);

        mMaskPanel.gameObject.SetActive(ShowMask);
        mReturnPanel.gameObject.SetActive(ShowButton);

        // The mask sits at the top window's lowest depth and the return button at the stack's
        // highest depth.
        mMaskPanel.depth = mTopWindow.GetMinDepth();
        mReturnPanel.depth = Singleton<WindowStack>.instance.MaxDepth;
    }

    //点击主UI返回按钮事件
    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding component = gameObj.GetComponent<ComponentBinding>();
        if (component.GetPath() == "btn_return" || component.GetPath() == "ClickBack")
        {
            mTopWindow.OnBackButtonClick();

        }
    }
}
