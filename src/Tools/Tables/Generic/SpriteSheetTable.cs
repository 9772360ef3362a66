/*
 * Maps keys to a serialized sprite-array holder, read through Table's lookup; subclasses fix the
 * key type.
 */
using System.Collections.Generic;
using UnityEngine;
using Values;

namespace Rentetor.Tools.Tables.Generic
{
    public abstract class SpriteSheetTable<K> : Table<K, ValueRef<Sprite[]>>
    {
        [SerializeField] private SerializedDictionary<K, ValueRef<Sprite[]>> _entries = null;

        protected override IDictionary<K, ValueRef<Sprite[]>> Dictionary => _entries;
    }
}
