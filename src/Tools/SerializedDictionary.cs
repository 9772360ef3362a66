/*
 * A serializable key-value pair type, and Dictionary subclasses whose constructors all forward to
 * Dictionary's. The tuple constructor writes through the indexer, so a repeated key keeps its last
 * value instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.Tools
{
    public interface IPair<K, V>
    {
        K Key { get; }
        V Value { get; }
    }

    [Serializable]
    public class Pair<K, V> : IPair<K, V>
    {
        [SerializeField] private K _key = default;
        [SerializeField] private V _value = default;

        public K Key => _key;
        public V Value => _value;
    }

    [Serializable]
    public class SerializedDictionary<K, V> : Dictionary<K, V>
    {
        public SerializedDictionary() { }
        public SerializedDictionary(IEqualityComparer<K> comparer) : base(comparer) { }
        public SerializedDictionary(int capacity, IEqualityComparer<K> comparer = null) : base(capacity, comparer) { }
        public SerializedDictionary(IDictionary<K, V> dictionary, IEqualityComparer<K> comparer = null) : base(dictionary, comparer) { }

        public SerializedDictionary(IEnumerable<(K, V)> enumerable, IEqualityComparer<K> comparer = null) : base(comparer)
        {
            foreach (var (key, value) in enumerable)
                this[key] = value;
        }
    }

    /// <summary>
    /// Adds the pair type as a third parameter, constrained to Pair; its constructors only forward.
    /// </summary>
    [Serializable]
    public class SerializedDictionary<K, V, TPair> : SerializedDictionary<K, V> where TPair : Pair<K, V>
    {
        public SerializedDictionary() { }
        public SerializedDictionary(IEqualityComparer<K> comparer) : base(comparer) { }
        public SerializedDictionary(int capacity, IEqualityComparer<K> comparer = null) : base(capacity, comparer) { }
        public SerializedDictionary(IDictionary<K, V> dictionary, IEqualityComparer<K> comparer = null) : base(dictionary, comparer) { }
        public SerializedDictionary(IEnumerable<(K, V)> enumerable, IEqualityComparer<K> comparer = null) : base(enumerable, comparer) { }
    }
}
