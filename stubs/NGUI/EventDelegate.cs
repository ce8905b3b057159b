// Stand-in for the NGUI UI library: a plain replacement so the game's code runs outside Unity.
using System.Collections.Generic;

/// <summary>
/// A callback kept in a list (a button's onClick, a bar's onChange, a tween's onFinished). One-shot
/// delegates leave their list once they have run.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot = false;

    Callback mCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs every delegate of the list in order. A callback may change the list while it runs: the
    /// delegate now at the same place runs next.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                {
                    break;
                }
                if (list[i] != del)
                {
                    continue;
                }
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>
    /// A callback already in the list is not added twice.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.mCallback == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        added.oneShot = oneShot;
        list.Add(added);
        return added;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.mCallback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
