/*
 * SetValue stores the value in the serialized ValueRef and then applies it through UpdateTarget.
 * Each OnEnable reapplies the stored value before the subclass hook, so a target enabled later
 * still shows what was set while it was inactive.
 */
using UnityEngine;
using Values;

namespace Rentetor.Tools.ValueTarget
{
    // Holds a value for a view and applies it to its target.
    public abstract class ValueTarget<T> : MonoBehaviour
    {
        [SerializeField] internal ValueRef<T> _valueRef = null;

        public T GetValue => _valueRef.GetValue;

        public void SetValue(T value)
        {
            _valueRef.SetValue(value);
            UpdateTarget(value);
        }

        protected void OnValueChanged() => UpdateTarget(GetValue);

        protected virtual void UpdateTarget(T value) { }

        protected virtual void OnAfterOnEnable() { }

        protected virtual void OnBeforeOnDisable() { }

        private void OnEnable()
        {
            OnValueChanged();
            OnAfterOnEnable();
        }

        private void OnDisable() => OnBeforeOnDisable();
    }

    public static class ValueTargetExtensions
    {
        /// <summary>
        /// Skips a null or destroyed target instead of throwing.
        /// </summary>
        public static void SafeSetValue<T>(this ValueTarget<T> target, T value)
        {
            if (target)
                target.SetValue(value);
        }
    }
}
