/*
 * A yes/no dialog. Init sets the text and a callback. A button click records 0 for cancel or 1 for
 * OK and closes the window, and AfterClose then hands the recorded byte to the callback.
 */
using UnityEngine;
using DorsaVan;

public class ConfirmWindow : WindowBase
{
    private NLLabel contenLabel; //内容标签
    private System.Action<byte> callback;

    private byte result;

    /// <summary>
    /// 当窗口创建时
    /// </summary>
    public override void OnInit ()
    {
        base.OnInit();

        contenLabel = NLUICommonFactory.instance.CreateLabel(GetComponent("Content"));
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding comp = gameObj.GetComponent<ComponentBinding>();

        if(null == comp)
            return;

        string path = comp.GetPath();

        // Any other bound path leaves result as it was, which is 0 after AfterOpen, but the window
        // still closes.
        if(path == "CancelBtn")
        {
            result = 0;
        }
        else if(path == "OKBtn")
        {
            result = 1;
        }
        Close();
    }
    /// <summary>
    /// 当窗口销毁时
    /// </summary>
    public override void OnDestory()
    {
        base.OnDestory();
    }

    public override void AfterOpen()
    {
        base.AfterOpen();

        // Both fields are reset on every open, so a callback passed to Init before this runs is
        // cleared.
        callback = null;
        result = 0;
    }

    public override void AfterClose()
    {
        base.AfterClose();
        if (callback != null)
            callback(result);
    }


    public void Init(byte confirmType,string content, System.Action<byte> _callback)
    {
        callback = _callback;

        contenLabel.SetText(content);
    }
}
