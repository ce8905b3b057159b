/*
 * Loads an audio resource by name and hands it to AudioManager as background music or as a sound
 * effect. A result that is not an AudioClip becomes null, which both play methods ignore.
 */
using UnityEngine;

public class PlaySound : IGameEvent
{
    string mResName = string.Empty;
    bool mBGM;
    public PlaySound( string resName, bool isBgm  = false)
    {
        mResName = resName;
        mBGM = isBgm;
    }

    public override void Execute()
    {
        Singleton<ResourceCenter>.instance.LoadAudio(mResName, (obj) =>
        {
            AudioClip clip = obj as AudioClip ;
            if (mBGM)
            {
                AudioManager.instance.PlayBGM(clip);
            }
            else
            {
                AudioManager.instance.PlaySE(clip);
            }
        }, false);
    }
}
