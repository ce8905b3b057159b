/*
 * Keeps one static table from event name to a list of delegates, shared by every caller in the
 * process. The AddEventListener overloads append a handler under a name. The RemoveEventListener
 * overloads take one out, and drop the name once its list is empty. The TriggerEvent overloads
 * take a snapshot of that name's list and call, in the order they were added, each handler whose
 * delegate type fits the overload's Action shape. Handlers of any other shape under the same name
 * are passed over without an error.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Sends named events to the handlers added for them. A handler is called with the arguments of
/// the send only when its argument types match them. Each send calls the handlers that were added
/// when it began, so a handler added or removed during a send does not disturb it.
/// </summary>
public static class EventDispatcher
{
    /// <summary>
    /// A name is a key here only while at least one handler is listed under it, because Remove
    /// deletes a list as soon as it becomes empty.
    /// </summary>
    private static Dictionary<string, List<Delegate>> mEvents = new Dictionary<string, List<Delegate>>();

    private static void Add(string eventName, Delegate handler)
    {
        List<Delegate> handlers;
        // There is no check for duplicates. A handler added twice under one name is called twice
        // per send, and needs two removes to go.
        if (!mEvents.TryGetValue(eventName, out handlers))
        {
            handlers = new List<Delegate>();
            mEvents.Add(eventName, handlers);
        }
        handlers.Add(handler);
    }

    private static void Remove(string eventName, Delegate handler)
    {
        List<Delegate> handlers;
        if (!mEvents.TryGetValue(eventName, out handlers))
        {
            return;
        }
        // List.Remove drops only the first equal entry. Delegates are equal when they have the
        // same method and target, so a new lambda with the same body does not match the one that
        // was added.
        handlers.Remove(handler);
        if (handlers.Count == 0)
        {
            mEvents.Remove(eventName);
        }
    }

    private static Delegate[] GetHandlers(string eventName)
    {
        List<Delegate> handlers;
        if (!mEvents.TryGetValue(eventName, out handlers))
        {
            // A name with no handlers gives null rather than an empty array, and each TriggerEvent
            // returns at once on it.
            return null;
        }
        return handlers.ToArray();
    }

    public static void AddEventListener(string eventName, Action handler)
    {
        Add(eventName, handler);
    }

    public static void AddEventListener<T>(string eventName, Action<T> handler)
    {
        Add(eventName, handler);
    }

    public static void AddEventListener<T1, T2>(string eventName, Action<T1, T2> handler)
    {
        Add(eventName, handler);
    }

    public static void AddEventListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> handler)
    {
        Add(eventName, handler);
    }

    public static void RemoveEventListener(string eventName, Action handler)
    {
        Remove(eventName, handler);
    }

    public static void RemoveEventListener<T>(string eventName, Action<T> handler)
    {
        Remove(eventName, handler);
    }

    public static void RemoveEventListener<T1, T2>(string eventName, Action<T1, T2> handler)
    {
        Remove(eventName, handler);
    }

    public static void RemoveEventListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> handler)
    {
        Remove(eventName, handler);
    }

    public static void TriggerEvent(string eventName)
    {
        Delegate[] handlers = GetHandlers(eventName);
        if (handlers == null)
        {
            return;
        }
        for (int i = 0; i < handlers.Length; ++i)
        {
            // The `as` cast is the argument-type match. TriggerEvent<int>("x", 5) calls the
            // Action<int> handlers of "x" but passes over its Action and Action<string, int>
            // handlers. A handler that throws ends the loop, so the handlers after it are not
            // called on that send.
            Action handler = handlers[i] as Action;
            if (handler != null)
            {
                handler();
            }
        }
    }

    public static void TriggerEvent<T>(string eventName, T arg1)
    {
        Delegate[] handlers = GetHandlers(eventName);
        if (handlers == null)
        {
            return;
        }
        for (int i = 0; i < handlers.Length; ++i)
        {
            Action<T> handler = handlers[i] as Action<T>;
            if (handler != null)
            {
                handler(arg1);
            }
        }
    }

    public static void TriggerEvent<T1, T2>(string eventName, T1 arg1, T2 arg2)
    {
        Delegate[] handlers = GetHandlers(eventName);
        if (handlers == null)
        {
            return;
        }
        for (int i = 0; i < handlers.Length; ++i)
        {
            Action<T1, T2> handler = handlers[i] as Action<T1, T2>;
            if (handler != null)
            {
                handler(arg1, arg2);
            }
        }
    }

    public static void TriggerEvent<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
    {
        Delegate[] handlers = GetHandlers(eventName);
        if (handlers == null)
        {
            return;
        }
        for (int i = 0; i < handlers.Length; ++i)
        {
            Action<T1, T2, T3> handler = handlers[i] as Action<T1, T2, T3>;
            if (handler != null)
            {
                handler(arg1, arg2, arg3);
            }
        }
    }
}
