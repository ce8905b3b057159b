/*
 * Splash window that fades its logo out and then tells the owning GameLogoState it is done.
 */
using UnityEngine;
using DorsaVan;

public class LogoWindow : WindowBase
{
    public GameLogoState logoState;

    public NLLabel m_LogoTexture;

    /// <summary>
    /// 当窗口创建时
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        //创建显示对象...
        m_LogoTexture = NLUICommonFactory.instance.CreateLabel(GetComponent("LogoTexture"));
        

        // NGUI fades the object's alpha to 0 over one second, starting after a one-second delay.
        // logoState must be assigned by the time the fade ends, because the finish handler calls
        // it.
        TweenAlpha logoAlpha = TweenAlpha.Begin(m_LogoTexture.GetObject(), 1f, 0);
        logoAlpha.delay = 1f;
        EventDelegate.Add(logoAlpha.onFinished,delegate ()
        {
            logoState.onLogoFinished();
        });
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
    }
}
