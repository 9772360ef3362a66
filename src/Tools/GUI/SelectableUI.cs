/*
 * Collects every matching element below this object, including its own, and pushes one instance
 * into each.
 */
using System.Collections.Generic;
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.Tools.GUI
{
    // Hands an instance to every element below it.
    public class SelectableUI<T, TRef, TElement> : MonoBehaviour
        where T : Object, IUpdateable
        where TRef : Reference<T>
        where TElement : SelectableUiElement<T>
    {
        private readonly List<TElement> _elements = new List<TElement>();

        public void SetInstance(T instance)
        {
            // Passing true also reaches elements on inactive objects, so hidden parts are set up
            // too. The list is cleared and refilled on each call, so it picks up elements added
            // since the last call.
            GetComponentsInChildren(true, _elements);
            foreach (TElement element in _elements)
                element.SetInstance(instance);
        }
    }
}
