// Stand-in for Odin's utility extensions the game calls: ForEach over any sequence, AddRange into a hash set, a safe array read.
using System;
using System.Collections.Generic;

namespace Sirenix.Utilities
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }

        public static void AddRange<T>(this HashSet<T> hashSet, IEnumerable<T> range)
        {
            foreach (var item in range) hashSet.Add(item);
        }

        // An index outside the array (or a null array) gives the default value instead of an exception.
        public static T GetValueFromArray<T>(this T[] array, int index)
            => array != null && index >= 0 && index < array.Length ? array[index] : default;
    }
}
