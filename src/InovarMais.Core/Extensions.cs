/*
 * Small helpers for the rest of the code: digit filtering on strings, membership tests, defaulting
 * dictionary lookups and comma joining on collections, and DataRow reads that fall back to a
 * default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace InovarMais.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Keeps every char.IsDigit character in order, which includes non-ASCII Unicode digits;
        /// "PT 123-45" gives "12345", and a null string throws.
        /// </summary>
        public static string ExtractDigits(this string value)
        {
            return new string(value.Where(char.IsDigit).ToArray());
        }
    }
}

namespace InovarMais.Core.Extensions.Collections
{
    public static class Lists
    {
        public static bool IsIn<T>(this T value, params T[] list)
        {
            return list.Contains(value);
        }

        public static TValue Try<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static string ToCsv<T>(this IEnumerable<T> list)
        {
            // Joins with a bare comma and no spaces; an empty list gives "".
            return string.Join(",", list);
        }
    }
}

namespace InovarMais.Core.Extensions.Data
{
    public static class DataRows
    {
        /// <summary>O valor da coluna, ou defaultValue se a coluna nao existe ou e nula.</summary>
        public static T Try<T>(this DataRow row, string column, T defaultValue = default)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return defaultValue;
            // Convert.ChangeType throws when the stored value can't convert, for example the text
            // "abc" read as int.
            return (T)Convert.ChangeType(row[column], typeof(T));
        }

        public static string Try(this DataRow row, string column)
        {
            return row.Try(column, "");
        }
    }
}
