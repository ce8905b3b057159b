/*
 * Holds a serialized list of sprites. AddSprite skips sprites already present, and Find scans in
 * order, returning the first sprite with the given name or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitySpriteAtlas : MonoBehaviour
{
    [SerializeField]
    List<Sprite> mSprites;

    public void AddSprite(Sprite sprite)
    {
        if (!mSprites.Contains(sprite))
            mSprites.Add(sprite);
    }

    public Sprite Find(string name)
    {
        for (int sindex = 0, smax = mSprites.Count; sindex < smax; ++sindex)
        {
            if (mSprites[sindex].name == name)
                return mSprites[sindex];
        }
        return null;

    }
}
