using UnityEngine;

/// <summary>
/// Tweens the value of the UIProgressBar on its object from "from" to "to" (MainWindow's stat
/// bars).
/// </summary>
public class TweenProgress : UITweener
{
    public float from = 0f;
    public float to = 1f;

    UIProgressBar mBar;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mBar == null)
        {
            mBar = GetComponent<UIProgressBar>();
        }
        if (mBar != null)
        {
            mBar.value = from + (to - from) * factor;
        }
    }
}
