// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
// The root and the camera hold their settings; the start routes input by sending the messages.
using UnityEngine;

/// <summary>
/// Root of the interface, with the design resolution it is fitted to.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        ConstrainedOnMobiles,
    }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth = false;
    public bool fitHeight = true;
}

/// <summary>
/// The camera that turns input into the OnPress, OnClick and OnDoubleClick messages. Here the start
/// sends those messages itself.
/// </summary>
[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public enum ControlScheme
    {
        Mouse,
        Controller,
    }

    public static ControlScheme currentScheme = ControlScheme.Mouse;

    public bool allowMultiTouch = true;
}
