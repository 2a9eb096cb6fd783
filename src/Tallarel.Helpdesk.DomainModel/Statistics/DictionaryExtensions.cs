/*
 * Adds a key or overwrites its value; for example {'a': 1} with AddOrSetValue('a', 5) becomes
 * {'a': 5}, and a null key throws ArgumentNullException.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.Statistics
{
    public static class DictionaryExtensions
    {
        public static void AddOrSetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (dict.ContainsKey(key))
            {
                dict[key] = value;
                return;
            }
            dict.Add(key, value);
        }
    }
}
