/*
 * Null and bounds checks for Unity objects, collections and value assets, along with pooled list
 * copies and a position tween. Null and empty collections are treated alike by every count-based
 * helper.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.References;
using UnityEngine;
using Values;
using Object = UnityEngine.Object;

namespace Rentetor
{
    // Null means null or destroyed, as for Unity's objects.
    public static class RentetorExtensions
    {
        public static bool IsNull(this Object obj) => !obj;

        public static bool IsNotNull(this Object obj) => obj;

        /// <summary>
        /// Turns a destroyed object into real null, so C# ?. and ?? operators treat it as missing.
        /// </summary>
        public static T Safe<T>(this T obj) where T : Object => obj ? obj : null;

        public static int SafeCount<T>(this ICollection<T> collection) => collection?.Count ?? 0;

        public static bool IsNullOrEmpty<T>(this ICollection<T> collection) => collection.SafeCount() == 0;

        public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);

        /// <summary>
        /// A negative, too large or null-list index gives default instead of throwing; index 3 on a
        /// three-element list gives default.
        /// </summary>
        public static T SafeGet<T>(this IList<T> list, int index) => index >= 0 && index < list.SafeCount() ? list[index] : default;

        public static T SafeGetWithDefault<T>(this IList<T> list, int index) => list.SafeGet(index);

        /// <summary>
        /// On an empty or null list this asks for index -1 and so gives default.
        /// </summary>
        public static T Last<T>(this IList<T> list) => list.SafeGet(list.SafeCount() - 1);

        public static void AddNotNullNoDuplicate<T>(this List<T> list, T item) where T : Object
        {
            if (item && !list.Contains(item))
                list.Add(item);
        }

        public static void AddRangeNotNullNoDuplicate<T>(this List<T> list, IEnumerable<T> items) where T : Object
        {
            foreach (T item in items)
                list.AddNotNullNoDuplicate(item);
        }

        public static PoolableList<T> Pool<T>(this List<T> list) => list.Pool(out _);

        /// <summary>
        /// The copy comes from the shared pool and must be disposed to return there; a null source
        /// leaves the copy empty.
        /// </summary>
        public static PoolableList<T> Pool<T>(this List<T> list, out List<T> copy)
        {
            PoolableList<T> poolable = PoolableList<T>.Pool(out copy);
            if (list != null)
                copy.AddRange(list);
            return poolable;
        }

        /// <summary>
        /// A null dictionary or a missing key both give default.
        /// </summary>
        public static V SafeGetValue<K, V>(this IDictionary<K, V> dictionary, K key) =>
            dictionary != null && dictionary.TryGetValue(key, out V value) ? value : default;

        public static void SafeRemove<K, V>(this IDictionary<K, V> dictionary, K key) => dictionary?.Remove(key);

        /// <summary>
        /// A null dictionary and an empty one compare as identical, because both count 0. Otherwise
        /// each key must exist in the other dictionary with an equal value.
        /// </summary>
        public static bool Identical<K, V>(this IDictionary<K, V> dictionary, IDictionary<K, V> other)
        {
            if (dictionary.SafeCount() != other.SafeCount())
                return false;
            if (dictionary.IsNullOrEmpty())
                return true;
            foreach (var (key, value) in dictionary)
            {
                if (!other.TryGetValue(key, out V otherValue) || !EqualityComparer<V>.Default.Equals(value, otherValue))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// As with Identical, null and empty lists match; otherwise elements are compared position
        /// by position.
        /// </summary>
        public static bool IdenticalInOrder<T>(this IList<T> list, IList<T> other)
        {
            if (list.SafeCount() != other.SafeCount())
                return false;
            for (int i = 0; i < list.SafeCount(); i++)
            {
                if (!EqualityComparer<T>.Default.Equals(list[i], other[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A null source returns null and leaves the list untouched. Otherwise the list, created
        /// when null, is refilled from the source, so callers must keep the returned list.
        /// </summary>
        public static List<T> Synchronize<T>(this List<T> list, List<T> source)
        {
            if (source == null)
                return null;
            list ??= new List<T>();
            if (list != source)
            {
                list.Clear();
                list.AddRange(source);
            }
            return list;
        }

        /// <summary>
        /// Goes through ValueRef's implicit conversion, which gives default for a null ValueRef.
        /// </summary>
        public static T SafeGetOrDefault<T>(this ValueRef<T> valueRef) => valueRef;

        public static T SafeGetObject<T>(this Reference<T> reference) where T : Object => reference ? reference.GetValue : null;

        // A coroutine: one step a frame of Time.deltaTime, from where the transform is to the target.
        public static IEnumerator LerpPosition(this Transform transform, float duration, Vector3 target)
        {
            // If duration is 0 or less the loop never runs, and the transform jumps to the target
            // without waiting a frame. With duration 1 and a deltaTime of 0.25, the steps are 0,
            // 0.25, 0.5 and 0.75, then the target is set exactly.
            Vector3 start = transform.position;
            for (float time = 0f; time < duration; time += Time.deltaTime)
            {
                transform.position = Vector3.Lerp(start, target, time / duration);
                yield return null;
            }
            transform.position = target;
        }
    }
}
