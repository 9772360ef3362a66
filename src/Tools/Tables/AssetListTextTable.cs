/*
 * A string table whose entries come from a serialized dictionary; subclasses fix the key type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.Tools.Tables
{
    public abstract class AssetListTextTable<K> : Table<K, string>
    {
        [SerializeField] private SerializedDictionary<K, string> _entries = null;

        protected override IDictionary<K, string> Dictionary => _entries;
    }
}
