/*
 * Connects a reference slot to a selectable UI. On enable it subscribes to the reference and
 * pushes the current value straight away; on disable it unsubscribes with the same cached
 * delegate.
 */
using System;
using Rentetor.Tools.References;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rentetor.Tools.GUI
{
    // While enabled, shows the reference's object in the UI and follows its changes.
    public class SelectableUIBridge<T, TRef, TElement, TUI> : MonoBehaviour
        where T : Object, IUpdateable
        where TRef : Reference<T>
        where TElement : SelectableUiElement<T>
        where TUI : SelectableUI<T, TRef, TElement>
    {
        [SerializeField] private TRef _reference = null;
        [SerializeField] private TUI _ui = null;

        /// <summary>
        /// Created on first enable and reused, so registering and unregistering pass the same
        /// delegate.
        /// </summary>
        private Action _onReferenceChange;

        private void OnEnable()
        {
            _reference.Listen(this, _onReferenceChange ??= Show, true);
            Show();
        }

        private void OnDisable() => _reference.Listen(this, _onReferenceChange, false);

        private void Show() => _ui.SetInstance(_reference.GetValue);
    }
}
