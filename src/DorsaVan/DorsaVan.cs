/*
 * Interfaces that put UI controls behind one NLUIElement contract for showing, hiding, GameObject
 * access, click and press binding, and disposal. Each control kind adds only its own setter or
 * getter: text, sprite, texture, value, button state or progress. PathCacheFindding is a separate
 * contract that returns a control's GameObject for a path string and gives the owning WindowBase.
 * Callers see only these interfaces, so they can work with any type that implements them.
 */
using UnityEngine;

namespace DorsaVan
{
	/// <summary>
	/// Callback for a toggle change, handed the new on or off state.
	/// </summary>
	public delegate void UIToggleHandle(bool state);

	public interface NLUIElement
	{
		void SetActive(bool active);
		bool IsActive();
		GameObject GetObject();
		void BindClickEvent(UIEventListener.VoidDelegate onClick);
		void BindPressEvent(UIEventListener.BoolDelegate onPress);
		/// <summary>
		/// A caller that omits destoryGo passes false.
		/// </summary>
		void Dispose(bool destoryGo = false);
	}

	//注入一种方法，可以从路径缓存中获取控件
	public interface PathCacheFindding
	{
		GameObject GetFromPathCache(string path);
		WindowBase GetWindow();
	}

	//按钮
	public interface NLButton : NLUIElement
	{
		void SetDefaultColor();
        
        void SetButtonSprite(string normal, string hover, string press, Color defaultColor);
    
        void SetButtonState(UIButtonColor.State state);
	}

	//带背景的Widget
	public interface NLWidget : NLUIElement
	{
		float Width { get; }
		float Height { get; }

		/// <summary>
		/// The copy is typed as NLWidget, so callers keep the same contract on it.
		/// </summary>
		NLWidget Clone();
	}

    //文本输入
    public interface NLInput : NLUIElement
    {
        void SetValue(string value);

        string GetValue();
    }

	//文本
	public interface NLLabel : NLUIElement
	{
		void SetText(string text);
	}

	//图片
	public interface NLSprite : NLUIElement
	{
		void SetSprite(string text);

		float Width { get; }

		float Height { get; }
	}

    //Texture
    public interface NLTexture : NLUIElement
    {
        /// <summary>
        /// Only name is required; handle, Grey and type default to null, false and MASK_4CON.
        /// </summary>
        void SetTexture(string name, Utility.VoidDelegate handle = null, bool Grey = false, Utility.MaskType type = Utility.MaskType.MASK_4CON);
    }

    //Toggle
    public interface NLToggle : NLUIElement
    {
        void SetValue(bool value);

        bool GetValue();
    }

    //ProgressBar
    public interface NLProgressBar : NLUIElement
    {
        void SetProgressBar(float value);
    }
}
