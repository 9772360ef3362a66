/*
 * Resizes a caller's list of pooled components to a target count. Surplus items are taken from the
 * end, deactivated and kept in _free; missing items come back from _free newest-first, or are
 * cloned from _prefab under _root when _free is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rentetor.Tools
{
    [Serializable]
    public class Pooler<T> where T : Component
    {
        [SerializeField] private T _prefab = null;
        [SerializeField] private Transform _root = null;
        [SerializeField] private int _initialCount = 0;

        private List<T> _free;

        public Pooler(int initialCount) => _initialCount = initialCount;

        public T Prefab => _prefab;
        public Transform Root => _root;

        // Keeps items at count: extra items are deactivated and kept, missing ones reused or instantiated under the root.
        public void FreeOrGetCount(List<T> items, int count)
        {
            // Created on first use here rather than on construction.
            _free ??= new List<T>();
            while (items.Count > count)
            {
                T item = items.Last();
                items.RemoveAt(items.Count - 1);
                item.gameObject.SetActive(false);
                _free.Add(item);
            }
            while (items.Count < count)
            {
                // Last gives null on an empty list, which leads to a new instance. Example: with
                // items [i0..i4] and a count of 2, i4 then i3 are freed; a later count of 4 reuses
                // i3 and then i4.
                T item = _free.Last() ?? Object.Instantiate(_prefab, _root);
                _free.Remove(item);
                item.gameObject.SetActive(true);
                items.Add(item);
            }
        }
    }

    [Serializable]
    public class BehaviourPooler<T> : Pooler<T> where T : Behaviour
    {
        public BehaviourPooler(int initialCount) : base(initialCount) { }
    }

    [Serializable]
    public class TransformPooler : Pooler<PoolableTransform>
    {
        public TransformPooler(int initialCount) : base(initialCount) { }
    }
}
