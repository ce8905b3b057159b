/*
 * Manages game audio through one persistent GameObject that carries two AudioSources, a looping
 * music source and an effect source, plus a TweenCompleteScript for fade-out callbacks. Initialize
 * creates the sources and loads the on or off settings from PlayerPrefsMgr; before that, the play
 * and stop methods return early on null sources. A music change fades the old clip out with
 * iTween, then FadeinPlayBGM fades the new one in. Update restarts the music source whenever a
 * clip is set but not playing.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager> 
{
    //存放資源的地方

    GameObject m_audioGo;
    AudioSource m_bgm;
    AudioSource m_se;

    public bool bMusicOn = true;
    public bool bSoundOn = true;

    TweenCompleteScript m_tweenScript;
    /// <summary>
    /// True once FadeinPlayBGM has assigned a clip; Update only restarts the music source while
    /// this is set, and StopBGM clears it.
    /// </summary>
    bool      m_bSetBGMClip;
    float     m_bgmFadeinTime = 3;
    float     m_bgmFadeoutTime = 3;
    bool      m_fadein = false;    

    public void PlayBGM(AudioClip sound)
    {
        if (m_bgm == null)
            return;

        if (sound != null)
        {
            if (m_bgm.clip != null)
            {
                // Captured before the fade-out so the new clip fades back in to the old level
                // rather than to the faded 0.
                float volume = m_bgm.volume;

                //fadeout
                iTween.AudioTo(m_bgm.gameObject, 
                    iTween.Hash("audiosource", m_bgm,
                            "volume", 0,
                            "time", m_bgmFadeoutTime,
                            "oncomplete", "OnTweenCompleted"));

                // Runs when the fade-out tween completes. If StopBGM cleared the clip in between,
                // it returns without starting the new clip; otherwise it starts the fade-in and
                // then unhooks itself.
                m_tweenScript.onTweenCompleted = (go) =>
                {
                    if (m_bgm.clip == null) return;
                    //fade volume in
                    FadeinPlayBGM(sound, m_bgmFadeinTime, volume);
                    
                    m_tweenScript.onTweenCompleted = null;
                };
            }
            else 
            {
                //fade volume in
                FadeinPlayBGM(sound, m_bgmFadeinTime, m_bgm.volume);                
            }
        }
    }

    public AudioSource AddNewAudioSource()
    {
       return  m_audioGo.AddComponent<AudioSource>();                   
    }

    public void StopBGM()
    {        
        if (m_bgm)
        {
            m_bgm.Stop();
            m_bgm.clip = null;
            m_bSetBGMClip = false;
        }             
    }

    public void PlaySE(AudioClip sound)
    {
        PlaySE(sound, 1, 1);
    }

    public void PlaySE(AudioClip sound, float volumeScale, float pitch)
    {
        if (m_se == null)
            return;

        if (!m_se.enabled)
            return;

        if (!bSoundOn)
            return;

        if (sound != null)
        {
            // A zero scale is read as full scale, so passing 0 does not mute the effect.
            if (System.Math.Abs(volumeScale) < float.Epsilon)
                volumeScale = 1; ;

            m_se.pitch = pitch;
            // Loudness is m_se.volume times the scale, so SetSEVolume sets effect loudness.
            NGUITools.PlaySound(sound, m_se.volume * volumeScale, pitch);
        }
    }

    public void PlaySE(AudioClip sound, float volumeScale)
    {
        PlaySE(sound, volumeScale, 1f);
    }

    public void StopSE(AudioClip sound)
    {       
        if (m_se == null)
            return;

        if (!m_se.enabled)
            return;

        if (sound != null)
        {
            m_se.Stop();
        }
    }

    public void SetBMGVolume(float volume)
    {
        m_bgm.volume = volume;
    }

    public void SetSEVolume(float volume)
    {
        m_se.volume = volume;
    }

    public void DisableBGM(bool flag)
    {
        // A flag of true turns music off; if the source's enabled state already matches the
        // request, nothing changes, bMusicOn included.
        if (m_bgm.enabled == !flag)
            return;
        if (!flag)
        {
            m_bgm.enabled = !flag;

            // Re-enabling restarts the current clip with a fade-in when it is not already playing;
            // a null clip makes FadeinPlayBGM return at once.
            if (!m_bgm.isPlaying)
                FadeinPlayBGM(m_bgm.clip, m_bgmFadeinTime, m_bgm.volume);
        }
        else
        {
            m_bgm.Pause();
            m_bgm.enabled = !flag;
        }
        bMusicOn = !flag;
    }

    public void DisableSE(bool flag)
    {
        if ( bSoundOn == !flag )
            return;
        bSoundOn = !flag;
    }

    //调用Singleton的Initialize函数进行一些初始化工作
    public void Initialize()
    {        
        m_audioGo = new GameObject("Audio");
        Object.DontDestroyOnLoad(m_audioGo);
        m_tweenScript = m_audioGo.AddComponent<TweenCompleteScript>();
        
        if (m_bgm == null)
        {
            m_bgm = m_audioGo.AddComponent<AudioSource>();
            m_bgm.loop = true;
            m_bgm.clip= null;
            m_bSetBGMClip = false;
            m_bgm.playOnAwake = false;            
        }

        if (m_se == null)
        {
            m_se = m_audioGo.AddComponent<AudioSource>();
            m_se.loop = false;
            m_se.clip = null;
            m_se.playOnAwake = false;
        }

        int sound = Singleton<PlayerPrefsMgr>.instance.GetSoundVolum();
        bSoundOn = (sound == 1 ? true : false);

        int music = Singleton<PlayerPrefsMgr>.instance.GetMusicVolum();
        bMusicOn = (music == 1 ? true : false);

        DisableBGM(!bMusicOn);        
    }

    public void Update()
    {
        // Keeps the music going after it stops, as long as the source is enabled and a clip was
        // set through FadeinPlayBGM.
        if (m_bgm && m_bgm.enabled && m_bSetBGMClip && !m_bgm.isPlaying)
        {
            m_bgm.Play();
        }

        FadeInBGM();
    }

    public void FadeBGM(float volume)
    {
        m_fadein = true;
        m_bgm.volume = volume;
        DisableBGM(false);
    }

    void FadeInBGM()
    {
        if (m_fadein)
        {
            if (m_bgm.volume < 1.0f)
            {
                // Adds one unit per second. Starting from 0.4 at 60 frames a second, it gains
                // about 0.017 a frame and reaches 1 after about 0.6 seconds, where it is clamped
                // and the fade-in ends.
                m_bgm.volume += 1.0f * Time.deltaTime;

                if (m_bgm.volume >= 1.0f)
                {
                    m_bgm.volume = 1.0f;
                    m_fadein = false;
                }
            }
        }
    }
        
    public void Destroy()
    {
        if (m_bgm != null)
        {
            // Both sources sit on the Audio object, so this destroys both of them; nulling the
            // references sends the play and stop methods down their null-guard paths.
            GameObject.Destroy(m_bgm.gameObject);
        }
        m_bgm = null;
        m_se = null;
    }

    void FadeinPlayBGM(AudioClip clip, float length, float volume)
    {
        if (clip == null)
            return;

        m_bgm.clip = clip;
        // Marks a clip as set even while the source is disabled, so a later DisableBGM(false)
        // finds the clip and fades it in.
        m_bSetBGMClip = true;
        if (m_bgm.enabled)
        {
            m_bgm.Play();
            m_bgm.volume = 0;

            //fade volume in
            iTween.AudioTo(m_bgm.gameObject,
                iTween.Hash("audiosource", m_bgm,
                        "volume", volume,
                        "time", length));
        }
    }        

    public AudioSource SESource 
    {
        get { return m_se; }
    }

    public bool IsEnabledSE()
    {
        return bSoundOn;
    }     
}
