// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Mathf (float math helpers) and Random (backed by System.Random), with Unity's meaning.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = PI * 2f / 360f;
        public const float Rad2Deg = 1f / Deg2Rad;
        public static readonly float Epsilon = float.Epsilon;

        public static float Abs(float f) { return Math.Abs(f); }

        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

        public static float Floor(float f) { return (float)Math.Floor(f); }
        // Halves go to the even number, as in Unity: 12.5 gives 12, 13.5 gives 14.
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static float Repeat(float t, float length)
        {
            return Clamp(t - Floor(t / length) * length, 0f, length);
        }
    }

    public static class Random
    {
        private static System.Random sRandom = new System.Random();

        // max is excluded; with min == max gives min, with min > max a value in (max, min].
        public static int Range(int min, int max)
        {
            if (min < max)
                return sRandom.Next(min, max);
            if (min == max)
                return min;
            return max + 1 + sRandom.Next(min - max);
        }
    }
}
