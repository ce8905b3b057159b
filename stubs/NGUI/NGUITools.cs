// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
using UnityEngine;

/// <summary>
/// Helpers: children, activation, interface sounds.
/// </summary>
public static class NGUITools
{
    static AudioSource mSoundSource;

    /// <summary>
    /// Plays the clip on the interface's own sound source (an object kept across scenes) and returns
    /// it; nothing is played, and null returned, for no clip or a volume of 0.01 or less. Nothing is
    /// heard here.
    /// </summary>
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip == null || volume <= 0.01f)
        {
            return null;
        }
        if (mSoundSource == null)
        {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            mSoundSource = go.AddComponent<AudioSource>();
        }
        mSoundSource.clip = clip;
        mSoundSource.volume = volume;
        mSoundSource.pitch = pitch;
        mSoundSource.Play();
        return mSoundSource;
    }

    /// <summary>
    /// A new child of parent, at its origin with no rotation and scale one, on its layer and named
    /// after T, holding a new T.
    /// </summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go.AddComponent<T>();
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}
