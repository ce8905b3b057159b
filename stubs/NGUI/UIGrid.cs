// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolled area of a list. Nothing drags it here, so it never leaves its start.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Brings the content back to its start: it is there already, as nothing moves it.
    /// </summary>
    public void ResetPosition()
    {
    }
}

/// <summary>
/// Lets a drag on its object scroll its scroll view.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
}

/// <summary>
/// Lays out its active children in their order, cell by cell: along a row (Horizontal), starting a
/// new line after maxPerLine cells when maxPerLine is above 0. The first cell
/// is at the grid's origin, the next ones to the right and downward. It lays out at Start, and then
/// on the Update after repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform myTrans = transform;
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        return list;
    }

    /// <summary>
    /// Each child keeps its own z.
    /// </summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        int x = 0;
        int y = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            float depth = t.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
            {
                t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
            }
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
