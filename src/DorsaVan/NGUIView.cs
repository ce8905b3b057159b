/*
 * Wraps NGUI widgets (progress bar, button, input, label, sprite, texture, toggle) behind small
 * element classes, binds NGUI event delegates, and keeps panel depths ordered through a tree of
 * containers. Each wrapper finds its component under its GameObject the first time it is used.
 * When no component is found, every setter does nothing and every getter returns a default.
 * NLContainer holds child containers in two lists: one sets update order and the other sets draw
 * order. Sort walks that tree and renumbers panel depths from a single running counter, so
 * siblings later in the draw order end up above earlier ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorsaVan
{
  /// <summary>
  /// Wraps the UIProgressBar found under the element's GameObject.
  /// </summary>
  public class NLProgressBarImpl : NLUIElementBase, NLProgressBar, NLUIElement
  {
    private UIProgressBar mUIProgressBar;

    /// <summary>
    /// Finds the component with base.Find on first use and caches it. While none is found the field
    /// stays null, so the lookup runs again on every access.
    /// </summary>
    private UIProgressBar Value
    {
      get
      {
        if (this.mUIProgressBar == null)
        {
          this.mUIProgressBar = base.Find<UIProgressBar>();
        }
        return this.mUIProgressBar;
      }
    }

    public NLProgressBarImpl(GameObject go) : base(go)
    {
    }

    /// <summary>
    /// Does nothing when no UIProgressBar is found. Otherwise the value is passed to NGUI
    /// unchanged.
    /// </summary>
    public void SetProgressBar(float value)
    {
      if (this.Value != null)
      {
        this.Value.value = value;
      }
    }
  }

  /// <summary>
  /// A node in the tree of UI containers, used for depth sorting and for passing Update calls down
  /// the tree.
  /// </summary>
  public class NLContainer : NLUIElementBase
  {
    /// <summary>
    /// Holds children in the order they were added. Update walks this list.
    /// </summary>
    protected List<NLContainer> mChilds = new List<NLContainer>();

    /// <summary>
    /// Holds the same members as mChilds but in draw order. The last entry is sorted last and so
    /// receives the highest panel depths.
    /// </summary>
    protected List<NLContainer> mSortList = new List<NLContainer>();

    /// <summary>
    /// Ignores null and duplicate adds. A new child goes to the end of both lists, so it draws
    /// above its earlier siblings.
    /// </summary>
    public void AddChild(NLContainer container)
    {
      if (container == null)
      {
        return;
      }
      if (!this.mChilds.Contains(container))
      {
        this.mChilds.Add(container);
        this.mSortList.Add(container);
      }
    }

    /// <summary>
    /// Ignores null and unknown containers. Otherwise removes the child from both lists, which
    /// keeps them holding the same members.
    /// </summary>
    public void RemoveChild(NLContainer container)
    {
      if (container == null)
      {
        return;
      }
      if (this.mChilds.Contains(container))
      {
        this.mChilds.Remove(container);
        this.mSortList.Remove(container);
      }
    }

    /// <summary>
    /// Changes only the draw order, by moving the child to the end of mSortList. Null or unknown
    /// containers are ignored, and mChilds keeps its order.
    /// </summary>
    public void MoveToTop(NLContainer container)
    {
      if (this.mChilds.Contains(container))
      {
        this.mSortList.Remove(container);
        this.mSortList.Add(container);
      }
    }

    /// <summary>
    /// Orders panels by ascending current depth, so that renumbering keeps their relative order.
    /// </summary>
    public int Comparison(UIPanel lhs, UIPanel rhs)
    {
      return lhs.depth - rhs.depth;
    }

    /// <summary>
    /// Renumbers depths from a shared counter that the caller passes in and gets back advanced. For
    /// example, with depth 10 and panels at depths 5, 2 and 8, the panels are sorted to 2, 5, 8 and
    /// given 10, 11, 12, and depth leaves at 13 before the children continue from there.
    /// </summary>
    public virtual void Sort(ref int depth)
    {
      // The true argument also collects panels on inactive GameObjects.
      List<UIPanel> list = new List<UIPanel>(this.mGoRoot.GetComponentsInChildren<UIPanel>(true));
      list.Sort(new Comparison<UIPanel>(this.Comparison));
      for (int i = 0; i < list.Count; i++)
      {
        list[i].depth = depth++;
      }
      // Active children are sorted in mSortList order from the same counter, so each later child
      // draws above the earlier ones. Inactive children keep their old depths.
      for (int j = 0; j < this.mSortList.Count; j++)
      {
        NLContainer child = this.mSortList[j];
        if (child.IsActive())
        {
          child.Sort(ref depth);
        }
      }
    }

    /// <summary>
    /// Calls Update on every child in mChilds order. Unlike Sort, this includes inactive children.
    /// </summary>
    public virtual void Update()
    {
      for (int i = 0; i < this.mChilds.Count; i++)
      {
        this.mChilds[i].Update();
      }
    }
  }

  /// <summary>
  /// Wraps a UIButton that is found and cached the same way as the other wrappers.
  /// </summary>
  public class NLButtonImpl : NLUIElementBase, NLButton, NLUIElement
  {
    private UIButton mUIButton;

    private UIButton Value
    {
      get
      {
        if (this.mUIButton == null)
        {
          this.mUIButton = base.Find<UIButton>();
        }
        return this.mUIButton;
      }
    }

    public NLButtonImpl(GameObject go) : base(go)
    {
    }

    /// <summary>
    /// Applies the NGUI state immediately and keeps the collider in step with it. Disabled turns
    /// the collider off so the button stops receiving pointer input, and any other state turns it
    /// back on.
    /// </summary>
    public void SetButtonState(UIButtonColor.State state)
    {
      if (this.Value != null)
      {
        this.Value.SetState(state, true);
        if (state == UIButtonColor.State.Disabled)
        {
          this.Value.transform.collider.enabled = false;
        }
        else
        {
          this.Value.transform.collider.enabled = true;
        }
      }
    }

    /// <summary>
    /// Replaces the three state sprite names. It then resets the default colour before assigning
    /// the new one, so this order matters.
    /// </summary>
    public void SetButtonSprite(string normal, string hover, string press, Color defaultColor)
    {
      if (this.Value != null)
      {
        this.Value.normalSprite = normal;
        this.Value.hoverSprite = hover;
        this.Value.pressedSprite = press;
        this.Value.ResetDefaultColor();
        this.Value.defaultColor = defaultColor;
      }
    }

    public void SetDefaultColor()
    {
      if (this.Value != null)
      {
        this.Value.ResetDefaultColor();
      }
    }
  }

  /// <summary>
  /// Attaches NGUI handlers either to a GameObject directly or to one looked up by name through a
  /// PathCacheFindding.
  /// </summary>
  public static class NLEventBind
  {
    /// <summary>
    /// Resolves the name with GetFromPathCache and forwards the result. The GameObject overload
    /// skips a null result.
    /// </summary>
    public static void BindClickEvent(PathCacheFindding findding, string name, UIEventListener.VoidDelegate onClick)
    {
      NLEventBind.BindClickEvent(findding.GetFromPathCache(name), onClick);
    }

    /// <summary>
    /// Assigns the delegate rather than adding it, so it replaces any earlier click handler on that
    /// listener. A null object or null delegate does nothing.
    /// </summary>
    public static void BindClickEvent(GameObject go, UIEventListener.VoidDelegate onClick)
    {
      if (go != null && onClick != null)
      {
        UIEventListener.Get(go).onClick = onClick;
      }
    }

    public static void BindPressEvent(PathCacheFindding findding, string name, UIEventListener.BoolDelegate onPress)
    {
      NLEventBind.BindPressEvent(findding.GetFromPathCache(name), onPress);
    }

    /// <summary>
    /// Also assigns rather than adds, so the previous onPress handler is replaced.
    /// </summary>
    public static void BindPressEvent(GameObject go, UIEventListener.BoolDelegate onPress)
    {
      if (go != null && onPress != null)
      {
        UIEventListener.Get(go).onPress = onPress;
      }
    }

    public static void BindTonggleEvent(PathCacheFindding findding, string name, UIToggleHandle handle)
    {
      NLEventBind.BindTonggleEvent(findding.GetFromPathCache(name), handle);
    }

    /// <summary>
    /// Each call adds a new EventDelegate to onChange, so binding twice runs the handler twice. The
    /// handler runs only when the toggle turns on and always receives true; turning it off raises
    /// nothing. Objects without a UIToggle are skipped.
    /// </summary>
    public static void BindTonggleEvent(GameObject go, UIToggleHandle handle)
    {
      if (go != null && handle != null)
      {
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null)
        {
          toggle.onChange.Add(new EventDelegate(delegate
          {
            if (toggle.value)
            {
              handle.Invoke(toggle.value);
            }
          }));
        }
      }
    }
  }

  public class NLInputImpl : NLUIElementBase, NLInput, NLUIElement
  {
    private UIInput mUIInput;

    private UIInput Value
    {
      get
      {
        if (this.mUIInput == null)
        {
          this.mUIInput = base.Find<UIInput>();
        }
        return this.mUIInput;
      }
    }

    public NLInputImpl(GameObject go) : base(go)
    {
    }

    public void SetValue(string value)
    {
      if (this.Value != null)
      {
        this.Value.value = value;
      }
    }

    /// <summary>
    /// Returns null when no UIInput is found, which a caller cannot tell apart from a null input
    /// value.
    /// </summary>
    public string GetValue()
    {
      if (this.Value != null)
      {
        return this.Value.value;
      }
      return null;
    }
  }

  public class NLLabelImpl : NLUIElementBase, NLLabel, NLUIElement
  {
    private UILabel mLabel;

    private UILabel Value
    {
      get
      {
        if (this.mLabel == null)
        {
          this.mLabel = base.Find<UILabel>();
        }
        return this.mLabel;
      }
    }

    public NLLabelImpl(GameObject go) : base(go)
    {
    }

    public void SetText(string text)
    {
      if (this.Value != null)
      {
        this.Value.text = text;
      }
    }
  }

  public class NLSpriteImpl : NLUIElementBase, NLSprite, NLUIElement
  {
    private UISprite mSprite;

    private UISprite Value
    {
      get
      {
        if (this.mSprite == null)
        {
          this.mSprite = base.Find<UISprite>();
        }
        return this.mSprite;
      }
    }

    /// <summary>
    /// Converts the sprite's integer width to float. Returns 0 when no UISprite is found, and
    /// Height works the same way.
    /// </summary>
    public float Width
    {
      get
      {
        if (this.Value != null)
        {
          return this.Value.width;
        }
        return 0f;
      }
    }

    public float Height
    {
      get
      {
        if (this.Value != null)
        {
          return this.Value.height;
        }
        return 0f;
      }
    }

    public NLSpriteImpl(GameObject go) : base(go)
    {
    }

    public void SetSprite(string text)
    {
      if (this.Value != null)
      {
        this.Value.spriteName = text;
      }
    }
  }

  public class NLTextureImpl : NLUIElementBase, NLTexture, NLUIElement
  {
    private UITexture mTexture;

    private UITexture Value
    {
      get
      {
        if (this.mTexture == null)
        {
          this.mTexture = base.Find<UITexture>();
        }
        return this.mTexture;
      }
    }

    public NLTextureImpl(GameObject go) : base(go)
    {
    }

    /// <summary>
    /// Forwards to Utility.SetUITexture with the same default mask and grey settings. Nothing
    /// happens when no UITexture is found.
    /// </summary>
    public void SetTexture(string name, Utility.VoidDelegate handle = null, bool Grey = false, Utility.MaskType type = Utility.MaskType.MASK_4CON)
    {
      if (this.Value != null)
      {
        Utility.SetUITexture(this.Value, name, handle, Grey, type);
      }
    }
  }

  public class NLToggleImpl : NLUIElementBase, NLToggle, NLUIElement
  {
    private UIToggle mUIToggle;

    private UIToggle Value
    {
      get
      {
        if (this.mUIToggle == null)
        {
          this.mUIToggle = base.Find<UIToggle>();
        }
        return this.mUIToggle;
      }
    }

    public NLToggleImpl(GameObject go) : base(go)
    {
    }

    public void SetValue(bool value)
    {
      if (this.Value != null)
      {
        this.Value.value = value;
      }
    }

    /// <summary>
    /// Returns false when no UIToggle is found, so a missing toggle reads as off.
    /// </summary>
    public bool GetValue()
    {
      return this.Value != null && this.Value.value;
    }
  }
}
