/*
 * Gives each type T a single instance, made by Activator when the static field is initialized and
 * returned by instance.
 */
using System;

public class Singleton<T>
{
    protected static readonly T ms_instance = Activator.CreateInstance<T>();

    protected Singleton()
    {
    }

    public static T instance
    {
        get
        {
            return ms_instance;
        }
    }
}
