/*
 * Notifies listeners on every SetValue, even when the value is unchanged, and each listener is
 * keyed by an (owner, callback) pair.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Values
{
    // A value asset that tells its listeners when it is set.
    public abstract class Value<T> : ScriptableObject
    {
        [SerializeField] private T _value = default;

        private readonly List<(object owner, Action callback)> _listeners = new List<(object, Action)>();

        public T GetValue => _value;

        public void SetValue(T value)
        {
            _value = value;
            // Iterating a snapshot lets callbacks add or remove listeners during notification
            // without breaking the loop.
            foreach (var (_, callback) in _listeners.ToArray())
                callback();
        }

        public void Listen(object owner, Action callback, bool toggle)
        {
            // Adding the same pair twice calls it twice; each removal takes out one matching pair.
            if (toggle)
                _listeners.Add((owner, callback));
            else
                _listeners.Remove((owner, callback));
        }
    }

    public abstract class ListValue<T> : Value<List<T>>
    {
    }

    public static class ValueExtensions
    {
        /// <summary>
        /// A null or destroyed asset gives default.
        /// </summary>
        public static T SafeGetValue<T>(this Value<T> value) => value ? value.GetValue : default;
    }
}
