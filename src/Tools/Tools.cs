/*
 * Small shared types: a serializable min/max integer pair, a unique-id contract, and callback
 * registration toggled on or off.
 */
using System;

namespace Rentetor.Tools
{
    [Serializable]
    public struct IntRange
    {
        public int min;
        public int max;
    }

    public interface IUniqueId
    {
        string UniqueId { get; }
    }

    public interface IUpdateable<T>
    {
        void RegisterUpdateCallback(T callback, bool toggle);
    }

    public interface IUpdateable : IUpdateable<Action>
    {
    }
}
