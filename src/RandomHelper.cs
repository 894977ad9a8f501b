using System;

public static class RandomHelper
{
    private static readonly Random mRandom = new Random();

    /// <summary>
    /// A whole number from 1 to max.
    /// </summary>
    public static int GetRandom(int max)
    {
        return mRandom.Next(1, max + 1);
    }
}
