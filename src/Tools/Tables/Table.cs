/*
 * Lookup for serialized key-value tables. TryGetValue returns false for a null key instead of
 * passing it on to Dictionary, which would throw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Rentetor.Tools.Tables
{
    public abstract class Table<K, V> : ScriptableObject
    {
        protected abstract IDictionary<K, V> Dictionary { get; }

        public bool TryGetValue(K key, out V value)
        {
            if (key == null)
            {
                value = default;
                return false;
            }
            return Dictionary.TryGetValue(key, out value);
        }
    }

    /// <summary>
    /// These two fix only the value type; each subclass must still supply its own Dictionary.
    /// </summary>
    public abstract class SpriteTable<K> : Table<K, Sprite>
    {
    }

    public abstract class AtlasedSpriteReferenceTable<K> : Table<K, AssetReferenceAtlasedSprite>
    {
    }
}
