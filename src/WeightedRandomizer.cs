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

/// <summary>
/// Draws elements at random in proportion to their weights; weights of 0 or less are never drawn.
/// </summary>
public class WeightedRandomizer<T>
{
    private readonly Dictionary<T, int> m_Weights;

    public WeightedRandomizer()
    {
        m_Weights = new Dictionary<T, int>();
    }

    public WeightedRandomizer(Dictionary<T, int> _Weights)
    {
        m_Weights = new Dictionary<T, int>(_Weights);
    }

    public void AddElement(T _Element, int _Weight)
    {
        m_Weights[_Element] = _Weight;
    }

    /// <summary>
    /// Returns default(T) when there is nothing to draw (empty, or every weight 0).
    /// </summary>
    public T TakeOne()
    {
        int l_Total = 0;
        foreach (KeyValuePair<T, int> l_Pair in m_Weights)
        {
            l_Total += System.Math.Max(0, l_Pair.Value);
        }
        if (l_Total <= 0)
        {
            return default;
        }

        int l_Draw = UnityEngine.Random.Range(0, l_Total);
        foreach (KeyValuePair<T, int> l_Pair in m_Weights)
        {
            l_Draw -= System.Math.Max(0, l_Pair.Value);
            if (l_Draw < 0)
            {
                return l_Pair.Key;
            }
        }
        return default;
    }
}
