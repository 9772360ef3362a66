/*
 * A target object and a property name, convertible from a (target, name) tuple. In a HashSet, two
 * entries count as the same when both fields are equal.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.Tools.PropertyDriver
{
    // A property of an object that a driver sets.
    public struct SDrivenProperty
    {
        public Object Target;
        public string PropertyName;

        public static implicit operator SDrivenProperty((Object target, string propertyName) property) =>
            new SDrivenProperty { Target = property.target, PropertyName = property.propertyName };
    }

    public interface IPropertyDriverObject
    {
        void FillDrivenProperty(HashSet<SDrivenProperty> tracked);
    }
}
