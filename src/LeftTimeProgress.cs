/*
 * Shows a countdown as a progress bar and an mm:ss label. passtime holds the seconds remaining,
 * not the seconds elapsed. Reset starts a countdown and enables the component. Update then lowers
 * the time each frame, refreshes the label only when the whole second changes, and disables the
 * component at zero.
 */
using UnityEngine;

public class LeftTimeProgress : MonoBehaviour
{
    public float passtime = 0;
    public int lastValue = 0;
    public float maxTime = 1f;

    public UIProgressBar prgressBar;
    public UILabel progressLabel;

    // Use this for initialization
    void Start()
    {
        if (prgressBar == null)
        {
            prgressBar = this.GetComponent<UIProgressBar>();
        }

        if (progressLabel == null)
        {
            progressLabel = Utility.FindNode(this.gameObject, "LeftTime").GetComponent<UILabel>();
        }
    }

    public void Reset(float leftTime, float _maxTime)
    {
        passtime = leftTime;
        maxTime = _maxTime;
        // Guards against dividing by zero in UpdateProgress.
        if (maxTime < 0.001f)
        {
            maxTime = 1;
        }

        lastValue = (int)passtime;
        enabled = true;
        UpdateProgress();
    }

    void UpdateProgress()
    {
        prgressBar.value = passtime / maxTime;

        lastValue = (int)passtime;
        int minute = lastValue / 60;
        // For example, 125 seconds becomes minute 2 and second 5, shown as 02:05.
        int second = lastValue % 60;

        progressLabel.text = string.Format("剩余时间:    {0:00}:{1:00}", minute, second);
    }


    void Update()
    {
        // The final partial frame drops to zero. Setting enabled to false stops Update until the
        // next Reset.
        if (passtime > Time.deltaTime)
        {
            passtime -= Time.deltaTime;
            int val = (int)passtime;

            if (val != lastValue)
            {
                UpdateProgress();
            }
        }
        else
        {
            passtime = 0;
            lastValue = 0;
            maxTime = 1f;
            UpdateProgress();
            enabled = false;
        }
    }
}
