using System.Collections.Generic;

/// <summary>
/// A map the inspector can show: indexer holds the keys and values the value at the same index.
/// </summary>
[System.Serializable]
public class LinkedLists<K, V>
{
    public List<K> indexer = new List<K>();
    public List<V> values = new List<V>();

    public V this[K key]
    {
        get { return values[indexer.IndexOf(key)]; }
    }
}
