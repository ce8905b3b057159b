/*
 * Short-lived message popup: Show creates the "PromptShow" window through WindowStack and, in the
 * callback, closes and reopens it and sets the text, which restarts its fade tween.
 */
using UnityEngine;

//提示弹窗
public class PromptShow : WindowBase
{
    private string mMsg = string.Empty;

    public static void Show(string msg)
    {
        Singleton<WindowStack>.instance.CreateWindow("PromptShow", null, (win) =>
        {
            PromptShow promptshow = win as PromptShow;
            promptshow.Close();
            promptshow.Open();
            promptshow.SetMsg(msg);
        });
    }

    public void SetMsg(string msg)
    {
        mMsg = msg;
        Refresh();
    }

    private void Refresh()
    {
        GetComponent<UIWidget>("TwweenAlpha").alpha = 1f;

        GetComponent<TweenAlpha>("TwweenAlpha").PlayForward();
        GetComponent<TweenAlpha>("TwweenAlpha").ResetToBeginning();

        GetComponent<UILabel>("lab_prompt").text = mMsg;
        GetComponent<TweenAlpha>("TwweenAlpha").enabled = true;
    }

    //不需要显示为主UI返回监听控制背景，背景没有点击层级
    public override void OnShowBackButton(ref bool ShowButton, ref bool ShowMask)
    {
        // Only the mask is turned off; the return-button flag is left as the caller set it.
        ShowMask = false;
    }
}
