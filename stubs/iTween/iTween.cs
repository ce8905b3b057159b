// Stand-in for iTween: a plain replacement of the calls the game makes (Hash, AudioTo), so its code
// runs outside Unity. Nothing is heard; the AudioSource's values move as iTween would move them.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A running tween is this component on the target object. AudioTo moves an AudioSource's volume
/// (and pitch when "pitch" is given) in a straight line to the values given, over "time" seconds
/// (1 by default) after "delay" seconds (0 by default), counted with Time.deltaTime. At the end it
/// sends the "oncomplete" message, with "oncompleteparams" when given, to "oncompletetarget" or to
/// the target, then removes itself. A new audio tween on the same object replaces the one running.
/// </summary>
public class iTween : MonoBehaviour
{
    Hashtable mArgs;
    AudioSource mSource;
    float mTime;
    float mDelay;
    float mElapsed;
    bool mRunning;
    float mVolumeFrom;
    float mVolumeTo;
    bool mHasPitch;
    float mPitchFrom;
    float mPitchTo;

    /// <summary>
    /// A Hashtable of the arguments given as name, value, name, value...
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            table.Add(args[i], args[i + 1]);
        }
        return table;
    }

    /// <summary>
    /// Tweens the AudioSource given as "audiosource", or else the target's AudioSource.
    /// </summary>
    public static void AudioTo(GameObject target, Hashtable args)
    {
        Hashtable clean = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        AudioSource source = clean["audiosource"] as AudioSource;
        if (source == null)
        {
            source = target.GetComponent<AudioSource>();
        }
        if (source == null)
        {
            Debug.LogError("iTween Error: AudioTo requires an AudioSource.");
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.mArgs = clean;
        tween.mSource = source;
        tween.mTime = clean.Contains("time") ? Convert.ToSingle(clean["time"]) : 1f;
        tween.mDelay = clean.Contains("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
    }

    void Update()
    {
        if (mArgs == null)
        {
            return;
        }
        float delta = Time.deltaTime;
        if (!mRunning)
        {
            mDelay -= delta;
            if (mDelay > 0f)
            {
                return;
            }
            TweenStart();
            // The part of this frame left after the delay counts toward the tween.
            delta = -mDelay;
        }
        mElapsed += delta;
        float percentage = (mTime > 0f) ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        if (mSource != null)
        {
            mSource.volume = mVolumeFrom + (mVolumeTo - mVolumeFrom) * percentage;
            if (mHasPitch)
            {
                mSource.pitch = mPitchFrom + (mPitchTo - mPitchFrom) * percentage;
            }
        }
        if (percentage >= 1f)
        {
            TweenComplete();
        }
    }

    /// <summary>
    /// Takes the start values when the delay is over, and ends the audio tween already running on
    /// this object.
    /// </summary>
    void TweenStart()
    {
        mRunning = true;
        iTween[] tweens = GetComponents<iTween>();
        for (int i = 0; i < tweens.Length; ++i)
        {
            if (tweens[i] != this && tweens[i].mRunning && tweens[i].mArgs != null)
            {
                tweens[i].mArgs = null;
                Destroy(tweens[i]);
            }
        }
        if (mSource == null)
        {
            return;
        }
        mVolumeFrom = mSource.volume;
        mVolumeTo = mArgs.Contains("volume") ? Convert.ToSingle(mArgs["volume"]) : mVolumeFrom;
        mHasPitch = mArgs.Contains("pitch");
        mPitchFrom = mSource.pitch;
        mPitchTo = mHasPitch ? Convert.ToSingle(mArgs["pitch"]) : mPitchFrom;
    }

    void TweenComplete()
    {
        Hashtable args = mArgs;
        mArgs = null;
        Destroy(this);
        if (!args.Contains("oncomplete"))
        {
            return;
        }
        string message = args["oncomplete"].ToString();
        GameObject receiver = args["oncompletetarget"] as GameObject;
        if (receiver == null)
        {
            receiver = gameObject;
        }
        if (args.Contains("oncompleteparams"))
        {
            receiver.SendMessage(message, args["oncompleteparams"]);
        }
        else
        {
            receiver.SendMessage(message);
        }
    }
}
