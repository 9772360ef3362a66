/*
 * The stack is static per element type, so every caller shares it. A list must not be touched
 * after Dispose, since the next Pool call hands it out again.
 */
using System;
using System.Collections.Generic;

namespace Rentetor.Tools
{
    // A list taken from a shared pool and given back, cleared, on Dispose.
    public class PoolableList<T> : IDisposable
    {
        private static readonly Stack<PoolableList<T>> _pool = new Stack<PoolableList<T>>();

        public List<T> List { get; } = new List<T>();

        public static PoolableList<T> Pool() => _pool.Count > 0 ? _pool.Pop() : new PoolableList<T>();

        public static PoolableList<T> Pool(out List<T> list)
        {
            PoolableList<T> poolable = Pool();
            list = poolable.List;
            return poolable;
        }

        public void Dispose()
        {
            List.Clear();
            _pool.Push(this);
        }
    }
}
