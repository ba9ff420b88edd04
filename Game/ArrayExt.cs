using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Array helpers the Td game calls as extensions: a random entry, several distinct random entries,
/// the last entry, and a dictionary pairing two arrays index by index.
/// </summary>
public static class ArrayExt
{
    public static T GetRandom<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    /// <summary>
    /// Draws without replacement, so no entry comes twice; asking for more than the array holds
    /// gives the whole array in random order.
    /// </summary>
    public static T[] GetRandomUnique<T>(this T[] array, int count)
    {
        List<T> pool = new List<T>(array);
        T[] picked = new T[Mathf.Min(count, pool.Count)];
        for (int i = 0; i < picked.Length; i++)
        {
            int j = Random.Range(0, pool.Count);
            picked[i] = pool[j];
            pool.RemoveAt(j);
        }
        return picked;
    }

    public static T Last<T>(this T[] array)
    {
        return array[array.Length - 1];
    }

    /// <summary>
    /// keys[i] maps to values[i]; entries past the shorter array are left out.
    /// </summary>
    public static Dictionary<K, V> CrossReference<K, V>(K[] keys, V[] values)
    {
        Dictionary<K, V> dict = new Dictionary<K, V>();
        for (int i = 0; i < keys.Length && i < values.Length; i++)
        {
            dict[keys[i]] = values[i];
        }
        return dict;
    }
}
