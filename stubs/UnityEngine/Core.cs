// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Time, Debug, Input, Touch, Screen, Display, Application.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame advances time by this fixed step, so deltaTime is always 1/30 s and time
        /// grows by exactly that much per frame. In Unity, both follow the measured frame time.
        /// </summary>
        internal const float kFrameStep = 1f / 30f;
        internal static int s_frameCount;
        internal static float s_time;
        internal static float s_realtime;
        private static double s_timeSum;
        private static double s_realtimeSum;

        internal static void BeginFrame()
        {
            s_frameCount++;
            s_timeSum += (double)kFrameStep;
            s_realtimeSum += kFrameStep;
            s_time = (float)s_timeSum;
            s_realtime = (float)s_realtimeSum;
        }

        public static float deltaTime
        {
            get { return kFrameStep; }
        }

        public static float time
        {
            get { return s_time; }
        }
    }

    public static class Debug
    {
        internal static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text.Replace("\r\n", " ").Replace('\n', ' '));
        }

        public static void Log(object message)
        {
            Write(string.Empty, message);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message);
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message);
        }

        public static void LogException(Exception exception)
        {
            string where = string.Empty;
            if (exception.StackTrace != null)
            {
                string first = exception.StackTrace.Split('\n')[0].Trim();
                where = " (" + first + ")";
            }
            Write("[Exception] ", exception.GetType().FullName + ": " + exception.Message + where);
        }
    }

    /// <summary>
    /// Only Began (0) and Ended (3) are defined here. Unity's TouchPhase also has Moved, Stationary
    /// and Canceled.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Ended = 3,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static bool s_tapPending;
        private static Vector2 s_tapPosition;
        private static Touch[] s_touches = new Touch[0];
        private static bool s_mouse, s_mouseDown;
        private static Vector3 s_mousePosition;

        /// <summary>Queues a tap for the next two frames: Began, then Ended (set by the start).</summary>
        internal static void Tap(Vector2 position)
        {
            s_tapPending = true;
            s_tapPosition = position;
        }

        internal static void BeginFrame()
        {
            s_mouseDown = false;
            if (s_tapPending)
            {
                s_tapPending = false;
                s_touches = new Touch[] { new Touch { fingerId = 0, position = s_tapPosition, phase = TouchPhase.Began } };
                s_mousePosition = new Vector3(s_tapPosition.x, s_tapPosition.y, 0f);
                s_mouse = true;
                s_mouseDown = true;
            }
            else if (s_touches.Length > 0 && s_touches[0].phase == TouchPhase.Began)
            {
                s_touches = new Touch[] { new Touch { fingerId = 0, position = s_tapPosition, phase = TouchPhase.Ended } };
                s_mouse = false;
            }
            else if (s_touches.Length > 0)
            {
                s_touches = new Touch[0];
            }
        }

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_mouse;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_mouseDown;
        }

        /// <summary>
        /// Always 0 here, and the axis name is ignored. Unity returns the configured axis value and
        /// raises an error for an axis name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub. Unity reports the actual screen or window size.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public class Display
    {
        private static readonly Display s_main = new Display();

        public static Display main
        {
            get { return s_main; }
        }

        public int systemWidth
        {
            get { return Screen.width; }
        }

        public int systemHeight
        {
            get { return Screen.height; }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WP8Player = 21,
    }

    public static class Application
    {
        internal static string s_assetsPath = "Assets";
        internal static string s_persistentDataPath = ".";

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer whatever the host, and isPlaying is always true, unlike Unity,
            // which reports the real platform and play state.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string dataPath
        {
            // A relative "Assets" path here, where Unity's dataPath is a full path to the player's
            // data folder.
            get { return s_assetsPath; }
        }

        public static string streamingAssetsPath
        {
            get { return System.IO.Path.Combine(s_assetsPath, "StreamingAssets"); }
        }

        public static string persistentDataPath
        {
            get { return s_persistentDataPath; }
        }
    }
}
