/// <summary>
/// The game's log. Arguments, when given, are formatted into the message with string.Format;
/// a message without arguments is written as it is.
/// </summary>
public static class Logger
{
    public static void Debug(string format, params object[] args)
    {
        UnityEngine.Debug.Log(Format(format, args));
    }

    public static void Warning(string format, params object[] args)
    {
        UnityEngine.Debug.LogWarning(Format(format, args));
    }

    public static void Error(string format, params object[] args)
    {
        UnityEngine.Debug.LogError(Format(format, args));
    }

    private static string Format(string format, object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return format;
        }
        return string.Format(format, args);
    }
}
