/*
 * Switches the UISprite on the same GameObject between two sprite names set on the component.
 */
using UnityEngine;

public class SpriteSwapper : MonoBehaviour
{

    public string enabledSprite;
    public string disabledSprite;
    UISprite m_image;
    public void Awake()
    {
        m_image = this.GetComponent<UISprite >();
    }
    // Use this for initialization
    public void Start()
    {
    }

    /// <summary>
    /// true shows enabledSprite and false shows disabledSprite. Awake must have run first to fetch
    /// m_image.
    /// </summary>
    public void SwapSprite(bool on)
    {
        if (!on)
        {
            this.m_image.spriteName = this.disabledSprite;
        }
        else
        {
            this.m_image.spriteName = this.enabledSprite;
        }
    }
}
