using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Math helpers in the manner of Mathf, and the list shuffle driven by a given generator.
/// </summary>
public static class Utils
{
    public static T Min<T>(T a, T b) where T : IComparable<T>
    {
        return (a.CompareTo(b) <= 0) ? a : b;
    }

    public static T Max<T>(T a, T b) where T : IComparable<T>
    {
        return (a.CompareTo(b) >= 0) ? a : b;
    }

    /// <summary>
    /// Halves round to the even number, as Mathf.RoundToInt does: 2.5 gives 2, 3.5 gives 4.
    /// </summary>
    public static int RoundToInt(float value)
    {
        return (int)Math.Round(value);
    }

    public static int FloorToInt(float value)
    {
        return (int)Math.Floor(value);
    }

    /// <summary>
    /// t is clamped to 0..1, so the result stays between a and b.
    /// </summary>
    public static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * Saturate(t);
    }

    public static float Saturate(float value)
    {
        return (value < 0.0f) ? 0.0f : (value > 1.0f) ? 1.0f : value;
    }

    /// <summary>
    /// x²(3 - 2x) on x clamped to 0..1: 0 at 0, 1 from 1 up, flat at both ends.
    /// </summary>
    public static float SmoothStep(float x)
    {
        x = Saturate(x);
        return x * x * (3.0f - 2.0f * x);
    }

    /// <summary>
    /// Where x lies between min and max, clamped to 0..1.
    /// </summary>
    public static float LinearStep(float x, float min, float max)
    {
        return Saturate((x - min) / (max - min));
    }

    /// <summary>
    /// A uniform vector, for example a scale.
    /// </summary>
    public static Vector3 ToVector3(float value)
    {
        return new Vector3(value, value, value);
    }

    /// <summary>
    /// Fisher-Yates shuffle in place. The same generator state gives the same order, so a seeded
    /// battle replays alike.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list, System.Random rng)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = rng.Next(i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }
}
