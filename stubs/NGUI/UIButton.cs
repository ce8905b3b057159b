// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
// Buttons and toggles react to the OnPress and OnClick messages their object receives.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colors the widget of tweenTarget (its own object by default) by state: its default color when
/// normal, the hover, pressed or disabled color otherwise. Colors change at once.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    protected Color mStartingColor;
    protected Color mDefaultColor;
    protected bool mInitDone = false;
    protected UIWidget mWidget;
    protected State mState = State.Normal;

    /// <summary>
    /// The color of the normal state; it starts as the widget's own color.
    /// </summary>
    public Color defaultColor
    {
        get
        {
            if (!mInitDone)
            {
                OnInit();
            }
            return mDefaultColor;
        }
        set
        {
            if (!mInitDone)
            {
                OnInit();
            }
            mDefaultColor = value;
            UpdateColor();
        }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    public void ResetDefaultColor()
    {
        defaultColor = mStartingColor;
    }

    protected virtual void Start()
    {
        if (!mInitDone)
        {
            OnInit();
        }
        if (!isEnabled)
        {
            SetState(State.Disabled, true);
        }
    }

    protected virtual void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
        mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null)
        {
            mDefaultColor = mWidget.color;
            mStartingColor = mDefaultColor;
        }
    }

    /// <summary>
    /// Pressed while held; a release goes back to normal, since a touch leaves no hover behind.
    /// </summary>
    protected virtual void OnPress(bool isPressed)
    {
        if (!isEnabled)
        {
            return;
        }
        SetState(isPressed ? State.Pressed : State.Normal, false);
    }

    /// <summary>
    /// Nothing is animated here, so instant and not instant both set the color at once.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        if (!mInitDone)
        {
            OnInit();
        }
        if (mState != state)
        {
            mState = state;
            UpdateColor();
        }
    }

    void UpdateColor()
    {
        if (mWidget == null)
        {
            return;
        }
        switch (mState)
        {
            case State.Hover: mWidget.color = hover; break;
            case State.Pressed: mWidget.color = pressed; break;
            case State.Disabled: mWidget.color = disabledColor; break;
            default: mWidget.color = mDefaultColor; break;
        }
    }
}

/// <summary>
/// A button: runs onClick when clicked while enabled, and shows the sprite of its state on its
/// UISprite.
/// </summary>
public class UIButton : UIButtonColor
{
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [NonSerialized] public List<EventDelegate> onClick = new List<EventDelegate>();

    UISprite mSprite;
    string mNormalSprite;

    /// <summary>
    /// Enabled means the component is enabled and the object has an enabled collider to take the
    /// touch.
    /// </summary>
    public override bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider col = GetComponent<Collider>();
            return col != null && col.enabled;
        }
        set
        {
            if (isEnabled != value)
            {
                Collider col = GetComponent<Collider>();
                if (col != null)
                {
                    col.enabled = value;
                    SetState(value ? State.Normal : State.Disabled, false);
                }
                else
                {
                    enabled = value;
                }
            }
        }
    }

    /// <summary>
    /// The sprite of the normal state; it starts as the sprite's own name.
    /// </summary>
    public string normalSprite
    {
        get
        {
            if (!mInitDone)
            {
                OnInit();
            }
            return mNormalSprite;
        }
        set
        {
            if (!mInitDone)
            {
                OnInit();
            }
            mNormalSprite = value;
            if (mState == State.Normal)
            {
                SetSprite(value);
            }
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        mSprite = mWidget as UISprite;
        if (mSprite != null)
        {
            mNormalSprite = mSprite.spriteName;
        }
    }

    protected virtual void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        switch (state)
        {
            case State.Normal: SetSprite(mNormalSprite); break;
            case State.Hover: SetSprite(hoverSprite); break;
            case State.Pressed: SetSprite(pressedSprite); break;
            case State.Disabled: SetSprite(disabledSprite); break;
        }
    }

    /// <summary>
    /// An empty name leaves the sprite as it is.
    /// </summary>
    void SetSprite(string sp)
    {
        if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp)
        {
            mSprite.spriteName = sp;
        }
    }
}

/// <summary>
/// A checkbox: a click flips its value, and onChange runs when the value changes (once at Start with
/// the starting value).
/// </summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public bool startsActive = false;

    [NonSerialized] public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted = false;

    /// <summary>
    /// Before Start the value is the starting value.
    /// </summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else
            {
                Set(value);
            }
        }
    }

    void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        mIsActive = state;
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}
