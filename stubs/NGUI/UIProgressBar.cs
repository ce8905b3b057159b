// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bar filled from 0 to 1. onChange runs when the value changes while the bar is enabled and
/// active; current is the bar being reported meanwhile.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    [SerializeField] protected float mValue = 1f;

    [NonSerialized] public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>
    /// Kept between 0 and 1.
    /// </summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue == val)
            {
                return;
            }
            mValue = val;
            if (current == null && enabled && gameObject.activeInHierarchy)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }
}

/// <summary>
/// A bar the player sets by dragging its thumb; here the start sets its value.
/// </summary>
public class UISlider : UIProgressBar
{
}

/// <summary>
/// A text field; its value is shown on its label.
/// </summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;

    [SerializeField] protected string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null)
            {
                label.text = mValue;
            }
        }
    }
}
