/*
 * Swaps the shown instance and keeps SetUp running on each of its updates. The old instance is
 * unregistered before the field changes, and the new one is registered afterwards.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rentetor.Tools.GUI
{
    // A part of a SelectableUI that shows one instance and follows its updates.
    public abstract class SelectableUiElement<T> : MonoBehaviour where T : Object, IUpdateable
    {
        private T _instance;
        private Action _onInstanceUpdated;

        public void SetInstance(T instance)
        {
            Register(false);
            _instance = instance;
            Register(true);
            SetUp(instance);
        }

        /// <summary>
        /// A null or destroyed instance is skipped, yet SetUp still receives it, so subclasses must
        /// handle null. The delegate is made once and reads the field, so the same callback is
        /// added and removed and always targets the current instance.
        /// </summary>
        private void Register(bool toggle)
        {
            if (_instance.IsNull())
                return;
            _instance.RegisterUpdateCallback(_onInstanceUpdated ??= () => SetUp(_instance), toggle);
            AdditionnalRegister(toggle);
        }

        protected abstract void SetUp(T instance);

        protected virtual void AdditionnalRegister(bool toggle) { }
    }
}
