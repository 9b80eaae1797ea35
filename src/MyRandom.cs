/*
 * Picks an integer in [min, max) from a Random seeded by a static value that mixes in the current
 * time.
 */
using System;

public class MyRandom
{
    private static int Seeds = 0;

    public static int GetRandom(int min, int max)
    {
        lock (new object())
        {
            Seeds += Convert.ToInt32(DateTime.Now.Ticks & 0x0000FFFF);
            Seeds *= (Seeds / 7);
            // Reversed bounds return min without drawing a number.
            if (max < min) return min;
            if (Seeds >= int.MaxValue) Seeds = 0;
        }
        return new Random(Seeds).Next(min, max);
    }
}
