// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
// Widgets and panels hold what the game sets and reads; nothing is drawn.
using UnityEngine;

/// <summary>
/// Base of what carries an alpha: widgets and panels.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

/// <summary>
/// A rectangle of the interface with a color (its alpha included), a size and a draw depth.
/// </summary>
public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    /// <summary>
    /// There is no atlas or font here to take a native pixel size from, so the size stays as it is.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";

    /// <summary>
    /// Null is kept as an empty text.
    /// </summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UISprite : UIWidget
{
    [SerializeField] protected string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UITexture : UIWidget
{
    [SerializeField] protected Texture mTexture;
    [SerializeField] protected Material mMat;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }
}

/// <summary>
/// Draws the widgets under it; panels with a higher depth are drawn on top.
/// </summary>
public class UIPanel : UIRect
{
    [SerializeField] protected float mAlpha = 1f;
    [SerializeField] protected int mDepth = 0;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}
