// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
using UnityEngine;

/// <summary>
/// Turns the OnClick, OnDoubleClick and OnPress messages its object receives into calls of its
/// delegates.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnDoubleClick()
    {
        if (onDoubleClick != null)
        {
            onDoubleClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    /// <summary>
    /// The listener on the object, added when it has none.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}
