using System.Collections.Generic;

public static class ListExtensions
{
    /// <summary>
    /// Shuffles the list in place (Fisher-Yates, UnityEngine.Random).
    /// </summary>
    public static void Shuffle<T>(this List<T> _List)
    {
        for (int i = _List.Count - 1; i > 0; i--)
        {
            int l_Other = UnityEngine.Random.Range(0, i + 1);
            T l_Item = _List[i];
            _List[i] = _List[l_Other];
            _List[l_Other] = l_Item;
        }
    }
}
