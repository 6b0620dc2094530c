/*
 * Merges one dictionary into another in place. Only keys the target lacks are added, so existing
 * entries keep their values, and a null collection throws rather than being skipped.
 */
using System;
using System.Collections.Generic;

namespace ExtensionMethods
{
    public static class DictionaryExtensions
    {
        public static void AddRange<T, S>(this Dictionary<T, S> source, Dictionary<T, S> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("Collection is null");
            }

            foreach (var item in collection)
            {
                if (!source.ContainsKey(item.Key))
                {
                    source.Add(item.Key, item.Value);
                }
            }
        }
    }
}
