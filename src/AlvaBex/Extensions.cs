/*
 * Small LINQ and string-parsing helpers shared across the assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvaBex
{
    static class Extensions
    {
        /// <summary>
        /// Lazily yields the first element for each key, in source order; keys 1, 1, 2 from a, b, c
        /// yield a and c.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var knownKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (knownKeys.Add(keySelector(element)))
                    yield return element;
            }
        }

        public static bool IsIn<T>(this T value, IEnumerable<T> list)
        {
            return list.Contains(value);
        }

        public static int ToInt32(this string value, int cantConvertResult)
        {
            int i = cantConvertResult;

            // TryParse writes 0 to i when it fails, so the fallback must be restored: "12x" with
            // fallback -1 returns -1, while null or "" skip parsing and keep the fallback.
            if (!string.IsNullOrEmpty(value) && !Int32.TryParse(value, out i))
                i = cantConvertResult;

            return i;
        }

        public static int ToInt32(this string value)
        {
            return value.ToInt32(0);
        }

        public static bool ToBoolean(this string value, bool cantConvertResult)
        {
            bool i = cantConvertResult;

            // Boolean.TryParse accepts only "true" or "false", ignoring case and surrounding
            // whitespace, so "1" or "yes" return the fallback.
            if (!string.IsNullOrEmpty(value) && !Boolean.TryParse(value, out i))
                i = cantConvertResult;

            return i;
        }

        public static bool ToBoolean(this string value)
        {
            return value.ToBoolean(false);
        }


    }
}
