/*
 * Settings window that mirrors the sound and music on/off state into two sliders and their switch
 * sprites on open, writes slider changes back to stored preferences and the audio manager, and
 * closes on the back button; the reward button only logs the entered code.
 */
using System.Collections.Generic;
using UnityEngine;
using DorsaVan;

public class SettingWindow : WindowBase
{
    private NLInput cdKeyInput;
    private UISlider soundSlider;
    private SpriteSwapper soundSwapper;
    private UISlider musicSlider;
    private SpriteSwapper musicSwapper;

	//声音、音乐开关
	private bool soundOn = true;
	private bool musicOn = true;

    public override void OnInit()
    {
        base.OnInit();

        cdKeyInput = NLUICommonFactory.instance.CreateInput(GetComponent("InputCDKey"));
        soundSlider = GetComponent("SoundSlider").GetComponent<UISlider>();
        soundSwapper = soundSlider.gameObject.FindNode<SpriteSwapper>("SpriteBtn");

        musicSlider = GetComponent("MusicSlider").GetComponent<UISlider>();
        musicSwapper = musicSlider.gameObject.FindNode<SpriteSwapper>("SpriteBtn");
    }

    public override void OnDestory()
    {
        base.OnDestory();
    }

    public override void OnClick(GameObject gameObj)
    {
        ComponentBinding comp = gameObj.GetComponent<ComponentBinding>();
        if (null == comp)
        {
            return;
        }
        string path = comp.GetPath();
        if (path == "RewardBtn")
        {
            Logger.Warning("OnClick  ----  RewardBtn cdkey: " + cdKeyInput.GetValue());
        }
        else if (path == "BackBtn")
        {
            Close();
        }

    }

	public override void AfterOpen ()
	{
		base.AfterOpen ();
		//开关声音等与UI界面
		soundOn = AudioManager.instance.bSoundOn;
		// A slider reads 1 when on and 0 when off.
		soundSlider.value = soundOn ? 1 : 0;
		soundSwapper.SwapSprite(soundOn);

		musicOn = AudioManager.instance.bMusicOn;
		musicSlider.value = musicOn ? 1 : 0;
        musicSwapper.SwapSprite(musicOn);

		// Change handlers are attached only after the sliders hold the current state, and
		// AfterClose removes the same two.
		EventDelegate.Add(soundSlider.onChange, SwitchSound);
		EventDelegate.Add(musicSlider.onChange, SwitchMusic);
	}

	public override void AfterClose ()
	{
		EventDelegate.Remove(soundSlider.onChange, SwitchSound);
		EventDelegate.Remove(musicSlider.onChange, SwitchMusic);
		base.AfterClose ();
	}
	//声音开关
	public void SwitchSound ()
	{
	    // The value is truncated, so only a slider at exactly 1 counts as on; 0.99 becomes 0 and
	    // turns sound off.
	    PlayerPrefsMgr.instance.SetSoundVolum((int)soundSlider.value);
		soundOn = ((int)soundSlider.value == 1);
	    soundSwapper.SwapSprite(soundOn);
		AudioManager.instance.DisableSE (!soundOn);
	}
	//音乐开关
	public void SwitchMusic ()
	{
	    // Music follows the same rule: the stored volume is 0 or 1, and on means exactly 1.
	    PlayerPrefsMgr.instance.SetMusicVolum((int)musicSlider.value);
		musicOn = ((int)musicSlider.value == 1);
	    musicSwapper.SwapSprite(musicOn);
		AudioManager.instance.DisableBGM (!musicOn);
	}
}
