/*
 * A serializable box around one value; a null reference reads as default through the implicit
 * conversion.
 */
using System;
using UnityEngine;

namespace Values
{
    [Serializable]
    public class ValueRef<T>
    {
        [SerializeField] private T _value = default;

        public ValueRef() { }

        public ValueRef(T value) => _value = value;

        public T GetValue => _value;

        public void SetValue(T value) => _value = value;

        public static implicit operator T(ValueRef<T> valueRef) => valueRef == null ? default : valueRef._value;
    }

    /// <summary>
    /// Only the int version has a value constructor; the float and bool versions start at default.
    /// </summary>
    [Serializable]
    public class IntValueRef : ValueRef<int>
    {
        public IntValueRef(int value) : base(value) { }
    }

    [Serializable]
    public class FloatValueRef : ValueRef<float>
    {
    }

    [Serializable]
    public class BoolValueRef : ValueRef<bool>
    {
    }
}
