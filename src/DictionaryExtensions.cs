using System.Collections.Generic;

public static class DictionaryExtensions
{
    /// <summary>
    /// Adds the value or replaces the one stored under the key.
    /// </summary>
    public static void AddValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        dictionary[key] = value;
    }

    /// <summary>
    /// Adds to the stored number, starting from 0.
    /// </summary>
    public static void IncrementValue<TKey>(this Dictionary<TKey, int> dictionary, TKey key, int value)
    {
        int current;
        dictionary.TryGetValue(key, out current);
        dictionary[key] = current + value;
    }
}
