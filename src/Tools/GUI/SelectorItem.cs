/*
 * Holds one entry and the selected reference shared by its selector. SetItem must run before
 * Select, which writes the entry into that reference.
 */
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.Tools.GUI
{
    public abstract class SelectorItem<T> : MonoBehaviour where T : Object
    {
        protected T _item;
        private Reference<T> _selected;

        internal void SetItem(T item, Reference<T> selected)
        {
            _item = item;
            _selected = selected;
            OnUpdated();
        }

        protected virtual void OnUpdated() { }

        // A click on the item.
        public void Select() => _selected.SetValue(_item);
    }
}
