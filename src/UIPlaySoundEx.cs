/*
 * Plays the clip through NGUITools when the chosen trigger event reaches this object and the
 * AudioManager reports sound effects enabled. Hover, press, click and select also require canPlay,
 * but OnEnable, OnDisable and Play do not.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Play SoundEx")]
public class UIPlaySoundEx : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		Custom,
		OnEnable,
		OnDisable
	}

	public AudioClip audioClip;

	public UIPlaySoundEx.Trigger trigger;

	[Range(0f, 1f)]
	public float volume = 1f;

	[Range(0f, 2f)]
	public float pitch = 1f;

	/// <summary>
	/// Stores the last hover or press state, shared by both paths. It is updated only when the
	/// trigger is OnMouseOver or OnPress, and then drops repeated messages that carry the same
	/// state.
	/// </summary>
	private bool mIsOver;

	/// <summary>
	/// Is false when the component is disabled, or when a UIButton on the same object is disabled.
	/// When there is no UIButton, it depends only on enabled.
	/// </summary>
	private bool canPlay
	{
		get
		{
			if (!base.enabled)
			{
				return false;
			}
			UIButton component = base.GetComponent<UIButton>();
			return !(component != null) || component.isEnabled;
		}
	}

	private void OnEnable()
	{
		if (this.trigger == UIPlaySoundEx.Trigger.OnEnable && Singleton<AudioManager>.instance.IsEnabledSE())
		{
			NGUITools.PlaySound(this.audioClip, this.volume, this.pitch);
		}
	}

	private void OnDisable()
	{
		if (this.trigger == UIPlaySoundEx.Trigger.OnDisable && Singleton<AudioManager>.instance.IsEnabledSE())
		{
			NGUITools.PlaySound(this.audioClip, this.volume, this.pitch);
		}
	}

	private void OnHover(bool _isOver)
	{
		if (this.trigger == UIPlaySoundEx.Trigger.OnMouseOver)
		{
			if (this.mIsOver == _isOver)
			{
				return;
			}
			this.mIsOver = _isOver;
		}
		// Plays on entering hover for OnMouseOver and on leaving hover for OnMouseOut. Any other
		// trigger never plays here.
		if (this.canPlay && (_isOver && this.trigger == UIPlaySoundEx.Trigger.OnMouseOver || !_isOver && this.trigger == UIPlaySoundEx.Trigger.OnMouseOut) && Singleton<AudioManager>.instance.IsEnabledSE())
		{
			NGUITools.PlaySound(this.audioClip, this.volume, this.pitch);
		}
	}

	private void OnPress(bool isPressed)
	{
		if (this.trigger == UIPlaySoundEx.Trigger.OnPress)
		{
			if (this.mIsOver == isPressed)
			{
				return;
			}
			this.mIsOver = isPressed;
		}
		// Plays on press-down for OnPress and on release for OnRelease.
		if (this.canPlay && (isPressed && this.trigger == UIPlaySoundEx.Trigger.OnPress || !isPressed && this.trigger == UIPlaySoundEx.Trigger.OnRelease) && Singleton<AudioManager>.instance.IsEnabledSE())
		{
			NGUITools.PlaySound(this.audioClip, this.volume, this.pitch);
		}
	}

	private void OnClick()
	{
		if (this.canPlay && this.trigger == UIPlaySoundEx.Trigger.OnClick && Singleton<AudioManager>.instance.IsEnabledSE())
		{
			NGUITools.PlaySound(this.audioClip, this.volume, this.pitch);
		}
	}

	/// <summary>
	/// Deselection always goes to OnHover as a hover-out. Selection counts as a hover only under
	/// the Controller scheme.
	/// </summary>
	private void OnSelect(bool isSelected)
	{
		if (this.canPlay && (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller))
		{
			this.OnHover(isSelected);
		}
	}

	/// <summary>
	/// Plays regardless of trigger and canPlay, checking only the sound-effect setting.
	/// </summary>
	public void Play()
	{
		if (Singleton<AudioManager>.instance.IsEnabledSE())
		{
			NGUITools.PlaySound(this.audioClip, this.volume, this.pitch);
		}
	}
}
