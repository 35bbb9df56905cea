/*
 * Values sit in one inner dictionary per first key and are reached as table[a][b]. Reading an
 * unknown first key creates its inner dictionary, while the two-key check never adds anything.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using UnityEngine;

/// <summary>
/// Represents a collection of keys and values.
/// </summary>
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Gets or sets the first key-value.
    /// </summary>
    /// <value>
    /// The first key-value.
    /// </value>
    public new Dictionary<T2, T3> this[T1 key]
    {
        // Because of this, table[a][b] = v works without setup, but every read also adds an entry.
        // The indexer is hidden with new, so code that holds the object as a plain Dictionary gets
        // the base indexer, which throws on a missing key.
        get
        {
            if (!base.ContainsKey(key))
                base.Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> returnValue;
            base.TryGetValue(key, out returnValue);
            return returnValue;
        }
    }

    /// <summary>
    /// Determines whether the specified key1 contains key.
    /// </summary>
    /// <param name="key1">The key1.</param>
    /// <param name="key2">The key2.</param>
    /// <returns>
    ///   <c>true</c> if the specified key1 contains key; otherwise, <c>false</c>.
    /// </returns>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dictionary;
        base.TryGetValue(key1, out dictionary);
        // If key1 is absent, TryGetValue leaves dictionary null, so the result is false and no
        // entry is added.
        if (dictionary == null)
            return false;

        return dictionary.ContainsKey(key2);
    }
}
