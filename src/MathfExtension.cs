/*
 * Float and int extension helpers.
 */
using UnityEngine;

public static class MathfExtension
{
    public static float LinearRemap(this float value, float valueRangeMin, float valueRangeMax, float newRangeMin, float newRangeMax)
    {
        // Maps linearly between ranges; for example, 5 in [0,10] mapped to [100,200] gives 150.
        return (value - valueRangeMin) / (valueRangeMax - valueRangeMin) * (newRangeMax - newRangeMin) + newRangeMin;
    }

    public static int WithRandomSign(this int value, float negativeProbability = 0.5f)
    {
        // Negates with probability negativeProbability, since Random.value lies in [0,1].
        return (Random.value < negativeProbability) ? -value : value;
    }
}
