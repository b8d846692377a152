/*
 * Extension methods read typed fields from a string-keyed object dictionary and bulk-add key/value
 * pairs into one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections;

namespace MsmsImportExport
{
    public static class DictionaryExtensions
    {
        public static T Get<T>(this IDictionary<string, object> hit, string name)
        {
            object value; 
            if (!hit.TryGetValue(name, out value))
            {
                throw new InvalidOperationException(
                    String.Format(CultureInfo.CurrentCulture, "Element: {0} not found", name));
            }

            // A stored value of another type throws InvalidCastException, and a stored null
            // unboxed to a value type throws NullReferenceException.
            return (T)value;
        }

        public static T Get<T>(this IDictionary<string, object> hit, string name, T defaultValue)
        {
            object value;
            if (!hit.TryGetValue(name, out value))
            {
                // Only an absent key yields the default; a key that is present with a null value
                // still goes through the cast.
                return defaultValue;
            }

            return (T)value;
        }

        internal static void AddRange(this IDictionary<string, object> hit, IEnumerable<KeyValuePair<string,object>> items)  
        {
            foreach (var i in items)
            {
                // On a standard Dictionary, a duplicate key throws here and leaves the earlier
                // items already added.
                hit.Add(i);
            }
        }
    }
}
