/*
 * Shows loading progress through a bar and a percentage label, both wrapped from named children in
 * OnInit, which must run before SetProgressBar.
 */
using UnityEngine;
using DorsaVan;

public class LoadingWindow : WindowBase
{
    private NLLabel mLabelThumb;
    private NLProgressBar mProgressBar;

    public override void OnInit()
    {
        base.OnInit();

        mLabelThumb = NLUICommonFactory.instance.CreateLabel(GetComponent("btn_label"));
        mProgressBar = NLUICommonFactory.instance.CreateProgressBar(GetComponent("btn_progressbar"));
    }

    public override void OnDestory()
    {
        base.OnDestory();
    }

    public void SetProgressBar(float value)
    {
        mProgressBar.SetProgressBar(value);
        // The percentage is truncated, so 0.456 shows as 45%.
        mLabelThumb.SetText((int)(value * 100f) + "%");
    }
}
