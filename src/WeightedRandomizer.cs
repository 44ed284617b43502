using System.Collections.Generic;

public static class WeightedRandomizer
{

    /// <summary>
    /// Builds a randomizer from item-to-weight pairs, with R inferred from the dictionary.
    /// </summary>
    public static WeightedRandomizer<R> From<R>(Dictionary<R, int> spawnRate)
    {
        return new WeightedRandomizer<R>(spawnRate);
    }

    public static WeightedRandomizer<R> Create<R>()
    {
        return new WeightedRandomizer<R>();
    }
}
