/*
 * While enabled, Refresh listens to the data source and resizes the pooled items, and separators
 * when used, to the entry count. It then orders them under their shared root and gives each item
 * its entry along with the shared selected reference.
 */
using System;
using System.Collections.Generic;
using Rentetor.Tools.References;
using UnityEngine;
using Values;
using Object = UnityEngine.Object;

namespace Rentetor.Tools.GUI
{
    // While enabled, shows one pooled item per entry of its data source, with separators between them when used.
    public abstract class Selector<T, TItem> : MonoBehaviour where T : Object where TItem : SelectorItem<T>
    {
        private readonly List<TItem> _items = new List<TItem>();
        private readonly List<PoolableTransform> _separators = new List<PoolableTransform>();
        private Action _onDataSourceChange;

        protected abstract ListValue<T> DataSource { get; }
        protected abstract Reference<T> SelectedItem { get; }
        protected abstract Pooler<TItem> Pooler { get; }
        protected abstract Pooler<PoolableTransform> PoolerSeparator { get; }
        protected abstract bool UseSeparator { get; }

        private void OnEnable()
        {
            // The delegate is cached so OnDisable removes the same (owner, callback) pair that was
            // added here.
            DataSource.Listen(this, _onDataSourceChange ??= Refresh, true);
            Refresh();
        }

        private void OnDisable() => DataSource.Listen(this, _onDataSourceChange, false);

        private void Refresh()
        {
            List<T> entries = DataSource.GetValue;
            // A null list counts as zero entries, which frees every item and separator.
            int count = entries.SafeCount();
            Pooler.FreeOrGetCount(_items, count);
            if (UseSeparator)
                PoolerSeparator.FreeOrGetCount(_separators, Math.Max(count - 1, 0));

            for (int i = 0; i < count; i++)
            {
                // With separators, items go to even indices and separators to odd ones. For 3
                // entries that gives item0 at 0, sep0 at 1, item1 at 2, sep1 at 3 and item2 at 4.
                if (UseSeparator && i > 0)
                    _separators[i - 1].transform.SetSiblingIndex(2 * i - 1);
                _items[i].transform.SetSiblingIndex(UseSeparator ? 2 * i : i);
                _items[i].SetItem(entries[i], SelectedItem);
            }
        }
    }
}
