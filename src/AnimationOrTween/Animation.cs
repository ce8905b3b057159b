using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Trigger condition used to determine when to play the animation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Played if the object was clicked on.
		/// </summary>

		OnClick = 0,

		/// <summary>
		/// Played if the object was clicked on twice.
		/// </summary>

		OnDoubleClick = 10,

		/// <summary>
		/// Normal state -> Highlighted state.
		/// </summary>

		OnHover = 1,

		/// <summary>
		/// Normal state -> Pressed state.
		/// </summary>

		OnPress = 2,

		/// <summary>
		/// Active state -> Selected state.
		/// </summary>

		OnSelect = 11,

		/// <summary>
		/// Played if the mouse hovers over and the object is active.
		/// </summary>

		OnHoverTrue = 3,

		/// <summary>
		/// Played if the mouse hovers over but the object is disabled.
		/// </summary>

		OnHoverFalse = 4,

		/// <summary>
		/// Played if the mouse button was pressed over the object and the object is active.
		/// </summary>

		OnPressTrue = 5,

		/// <summary>
		/// Played if the mouse button was pressed over the disabled object.
		/// </summary>

		OnPressFalse = 6,

		/// <summary>
		/// Played when the object is made active and when its set to be inactive.
		/// </summary>

		OnActivate = 7,

		/// <summary>
		/// Played when the object is made active.
		/// </summary>

		OnActivateTrue = 8,

		/// <summary>
		/// Played when the object is made inactive.
		/// </summary>

		OnActivateFalse = 9,

		/// <summary>
		/// Played when the object gets selected and is active.
		/// </summary>

		OnSelectTrue = 12,
		
		/// <summary>
		/// Played when the object gets selected but is inactive.
		/// </summary>

		OnSelectFalse = 13,
	}

	/// <summary>
	/// Actions that the toggle can perform when it gets activated.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing.
		/// </summary>

		DoNothing,

		/// <summary>
		/// Enable the object and start the tween animation.
		/// </summary>

		EnableThenPlay,

		/// <summary>
		/// Start the tween animation even if the object is disabled.
		/// </summary>

		IgnoreDisabledState,
	}
	
	/// <summary>
	/// Actions that the toggle can perform when it gets deactivated.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Disable the object after playing the tween forward.
		/// </summary>

		DisableAfterForward = 1,

		/// <summary>
		/// Disable the object after playing the tween in reverse.
		/// </summary>

		DisableAfterReverse = -1,
		
		/// <summary>
		/// Do not disable the object.
		/// </summary>

		DoNotDisable = 0,
	}

	/// <summary>
	/// Playback direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Play the animation in reverse.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle the animation.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Play the animation.
		/// </summary>

		Forward = 1,
	}
}
